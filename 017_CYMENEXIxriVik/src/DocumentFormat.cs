/*
 * Represents a document format as a small value type over an int, with named static instances for
 * the known formats. Equality, hashing and ToString all use that int, and IConvertToInt converts
 * to and from it. The constructor accepts any value, so formats other than the named ones can
 * exist and are compared by number like the rest.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using CYMENEX.IxriVik.Design;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik {
	[Serializable]
	[TypeConverter(typeof(DocumentFormatTypeConverter))]
	[ComVisible(true)]
	[SuppressMessage("Microsoft.Interoperability", "CA1413")]
	public struct DocumentFormat : IConvertToInt<DocumentFormat>, IEquatable<DocumentFormat> {
		/// <summary>
		/// default(DocumentFormat) has m_value 0, so it equals Undefined.
		/// </summary>
		readonly int m_value;
		public static readonly DocumentFormat Undefined = new DocumentFormat(0);
		public static readonly DocumentFormat PlainText = new DocumentFormat(1);
		public static readonly DocumentFormat Rtf = new DocumentFormat(2);
		public static readonly DocumentFormat Html = new DocumentFormat(3);
		public static readonly DocumentFormat OpenXml = new DocumentFormat(4);
		public static readonly DocumentFormat Mht = new DocumentFormat(5);
		public static readonly DocumentFormat WordML = new DocumentFormat(6);
		public static readonly DocumentFormat OpenDocument = new DocumentFormat(7);
		internal static readonly DocumentFormat Xaml = new DocumentFormat(8);
		public static readonly DocumentFormat ePub = new DocumentFormat(9);
		public static readonly DocumentFormat Doc = new DocumentFormat(10);
		internal static readonly DocumentFormat Pdf = new DocumentFormat(11);
		public static readonly DocumentFormat Docm = new DocumentFormat(12);
		public static readonly DocumentFormat Dotx = new DocumentFormat(13);
		public static readonly DocumentFormat Dotm = new DocumentFormat(14);
		public static readonly DocumentFormat Dot = new DocumentFormat(15);
		public static readonly DocumentFormat FlatOpc = new DocumentFormat(16);
		public static readonly DocumentFormat FlatOpcTemplate = new DocumentFormat(17);
		public static readonly DocumentFormat FlatOpcMacroEnabled = new DocumentFormat(18);
		public static readonly DocumentFormat FlatOpcMacroEnabledTemplate = new DocumentFormat(19);
		/// <summary>
		/// Holds 19, the same value as FlatOpcMacroEnabledTemplate, so the two compare equal; 19 is
		/// the highest value in the list.
		/// </summary>
		internal static readonly DocumentFormat Last = new DocumentFormat(19);
		/// <summary>
		/// No range check: a value such as 25 makes a distinct format that equals only other
		/// instances holding 25.
		/// </summary>
		public DocumentFormat(int value) {
			this.m_value = value;
		}
		public override bool Equals(object obj) {
			// Anything that is not a DocumentFormat, including null or a boxed int 2, compares
			// unequal even when the numbers match.
			if(!(obj is DocumentFormat))
				return false;
			return Equals((DocumentFormat)obj);
		}
		public bool Equals(DocumentFormat other) {
			return m_value == other.m_value;
		}
		public override int GetHashCode() {
			return m_value.GetHashCode();
		}
		public override string ToString() {
			// Returns the number, not a name: Rtf gives "2".
			return m_value.ToString();
		}
		public static bool operator ==(DocumentFormat id1, DocumentFormat id2) { 
			return id1.m_value == id2.m_value;
		}
		public static bool operator !=(DocumentFormat id1, DocumentFormat id2) {
			return id1.m_value != id2.m_value;
		}
		int IConvertToInt<DocumentFormat>.ToInt() {
			return m_value;
		}
		/// <summary>
		/// Ignores the instance it is called on and builds a new value from the argument alone.
		/// </summary>
		DocumentFormat IConvertToInt<DocumentFormat>.FromInt(int value) {
			return new DocumentFormat(value);
		}
	}
}
