/*
 * Two abstract bases collect binary data written to an RTF destination, one into a byte list and
 * one into a memory stream. Each casts a character to a byte, and a clone made by CreateClone
 * shares the buffer of the instance it came from.
 */
using System.IO;
using System.Collections.Generic;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Rtf.Utils;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Import.Rtf.Iwmf;
using CYMENEX.IxriVik.Import.Rtf.Wmf;
namespace CYMENEX.IxriVik.Import.Rtf {
	public abstract class HexByteArrayDestination : HexContentDestination {
		List<byte> value = new List<byte>();
		protected HexByteArrayDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public List<byte> Value { get { return this.value; } }
		protected override DestinationBase CreateClone() {
			HexByteArrayDestination result = CreateEmptyClone();
			// Sharing the list means bytes written through the clone and through the original end
			// up in one buffer.
			result.value = value;
			return result;
		}
		protected override void ProcessBinCharCore(char ch) {
			value.Add((byte)ch);
		}
		protected internal abstract HexByteArrayDestination CreateEmptyClone();
	}
	public abstract class HexStreamDestination : HexContentDestination {
		MemoryStream value = new MemoryStream();
		protected HexStreamDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public MemoryStream Value { get { return this.value; } }
		protected override DestinationBase CreateClone() {
			HexStreamDestination result = CreateEmptyClone();
			result.value = value;
			return result;
		}
		protected override void ProcessBinCharCore(char ch) {
			value.WriteByte((byte)ch);
		}
		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					if (this.value != null) {
						this.value.Dispose();
						// Set to null after disposal, so a second Dispose call skips it.
						this.value = null;
					}
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		protected internal abstract HexStreamDestination CreateEmptyClone();
	}
}
