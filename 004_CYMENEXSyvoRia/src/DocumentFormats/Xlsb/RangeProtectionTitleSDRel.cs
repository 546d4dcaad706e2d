/*
 * Holds a title and an optional security-descriptor byte array, and moves them to and from the
 * binary stream. The layout is a wide string, a 4-byte signed size, then that many bytes. A size
 * of 0 stands for a missing descriptor. GetSize adds up the same three parts.
 */
using CYMENEX.Office.Utils;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb { 
	public class RangeProtectionTitleSDRel {
		public static RangeProtectionTitleSDRel FromStream(XlReader reader) {
			RangeProtectionTitleSDRel result = new RangeProtectionTitleSDRel();
			result.Read(reader);
			return result;
		}
		public RangeProtectionTitleSDRel() { }
		public RangeProtectionTitleSDRel(string title, byte[] securityDescriptor) {
			Title = new XLWideString(title);
			// A null descriptor is stored as size 0, which Read turns back into null, so null
			// survives a write and read.
			if(securityDescriptor == null) {
				SecurityDescriptor = null;
				DescriptorSize = 0;
			}
			else {
				// Copies the caller's array, so later edits to it do not change this record.
				SecurityDescriptor = new byte[securityDescriptor.Length];
				securityDescriptor.CopyTo(SecurityDescriptor, 0);
				DescriptorSize = securityDescriptor.Length;
			}
		}
		public XLWideString Title { get; set; }
		public int DescriptorSize { get; set; }
		public byte[] SecurityDescriptor { get; set; }
		public void Read(XlReader reader) {
			Title = XLWideString.FromStream(reader);
			DescriptorSize = reader.ReadInt32();
			if(DescriptorSize == 0)
				SecurityDescriptor = null;
			else
				SecurityDescriptor = reader.ReadBytes(DescriptorSize);
		}
		public void Write(BinaryWriter writer) {
			Title.Write(writer);
			writer.Write(DescriptorSize);
			// GetSize counts DescriptorSize bytes here, so the sizes agree only while
			// DescriptorSize equals the array length.
			if(DescriptorSize > 0)
				writer.Write(SecurityDescriptor);
		}
		public int GetSize() {
			return Title.Size + 4 + DescriptorSize;
		}
	}
} 
