/*
 * Wraps a StreamBuffer and decodes UTF-8 on each Read. It first skips stray continuation bytes,
 * then assembles a lead byte and its one to three following bytes into one int value.
 */
namespace CYMENEX.SyvoRia.Model {
	#region UTF8Buffer
	public class UTF8Buffer : StreamBuffer {
		public UTF8Buffer(StreamBuffer b)
			: base(b) {
		}
		public override int Read() {
			int c;
			do {
				c = base.Read();
			} while (c >= 128 && (c & 0xC0) != 0xC0 && c != EOF);
			// UTF8 -> UTF16
			if (c < 128 || c == EOF)
				return c;
			else if ((c & 0xF0) == 0xF0) {	// 11110000 4 bytes
				// Four-byte sequences yield a value above 0xFFFF as a single int, not a surrogate
				// pair; F0 9F 98 80 gives 0x1F600.
				int c1 = c & 0x07; c = base.Read();
				int c2 = c & 0x3F; c = base.Read();
				int c3 = c & 0x3F; c = base.Read();
				int c4 = c & 0x3F; c = ((((c1 << 6) | c2) << 6) | c3) << 6 | c4;
			}
			else if ((c & 0xE0) == 0xE0) {	// 11100000 3 bytes
				int c1 = c & 0x0F; c = base.Read();
				int c2 = c & 0x3F; c = base.Read();
				int c3 = c & 0x3F; c = (((c1 << 6) | c2) << 6) | c3;
			}
			else if ((c & 0xC0) == 0xC0) { // 11000000 2 bytes
				int c1 = c & 0x1F; c = base.Read();
				int c2 = c & 0x3F; c = (c1 << 6) | c2;
			}
			return c;
		}
	}
	#endregion
}
