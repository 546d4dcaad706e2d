/*
 * Declares an attribute type that carries no data or behaviour of its own.
 */
using System;

namespace CYMENEX.RichEdit.Export.Infrastructure {
	class UseCopierAttribute : Attribute {
	}
}
