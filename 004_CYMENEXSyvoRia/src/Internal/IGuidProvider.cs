/*
 * Guid source that returns a Guid value or an uppercase string, optionally with a format.
 */
using System;

namespace CYMENEX.SyvoRia.Internal {
	public interface IGuidProvider {
		Guid GetBinary();
		string GetUppercaseString();
		string GetUppercaseString(string format);
	}
}
