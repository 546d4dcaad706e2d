/*
 * Marks the constructor that SvgImageItemTypeConverter uses to describe an item for design-time
 * code.
 */
using System;

namespace CYMENEX.XtraEditors {
	internal class SvgImageItemSerializableConstructorAttribute : Attribute {
		public SvgImageItemSerializableConstructorAttribute() { }
	}
}
