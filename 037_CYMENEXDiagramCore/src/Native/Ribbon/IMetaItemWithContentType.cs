/*
 * Ribbon meta item that carries a settable content Type.
 */
using System;

namespace CYMENEX.Diagram.Core.Native.Ribbon {
	public interface IMetaItemWithContentType {
		Type ContentType { get; set; }
	}
}
