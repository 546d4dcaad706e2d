/*
 * Holds a look-up column's saved width, maximum width and sort order. It also defines a marker
 * attribute and a type converter. From the constructors it is given, the converter keeps only
 * those that carry the marker attribute. It also reports binary type as not allowed.
 */
using System;
using System.ComponentModel;
using CYMENEX.Data.Filtering;
using CYMENEX.Data;

using CYMENEX.Utils;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraEditors.Controls {
	public class LookUpColumnPopupSaveInfo {
		internal LookUpColumnPopupSaveInfo(int width, int maxWidth, ColumnSortOrder sortOrder) {
			Width = width;
			MaxWidth = maxWidth;
			SortOrder = sortOrder;
		}
		public int Width { get; set; }
		public int MaxWidth { get; set; }
		public ColumnSortOrder SortOrder { get; set; }
	}
	[AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class LookUpColumnInfoPreferredConstructorAttribute : Attribute {
		public LookUpColumnInfoPreferredConstructorAttribute() {
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class LookUpColumnInfoTypeConverter : UniversalTypeConverter {
		protected sealed override bool AllowBinaryType {
			get {
				return false;
			}
		}
		protected override System.Reflection.ConstructorInfo[] FilterConstructors(System.Reflection.ConstructorInfo[] ctors) {
			return System.Array.FindAll<System.Reflection.ConstructorInfo>(ctors, IsConstructorAllowed);
		}
		static bool IsConstructorAllowed(System.Reflection.ConstructorInfo cInfo) {
			object[] attrs = cInfo.GetCustomAttributes(typeof(LookUpColumnInfoPreferredConstructorAttribute), false);
			// The attribute is declared with AllowMultiple = false, so this length test amounts to
			// checking whether the marker is present.
			return attrs != null && attrs.Length == 1;
		}
	}
}
