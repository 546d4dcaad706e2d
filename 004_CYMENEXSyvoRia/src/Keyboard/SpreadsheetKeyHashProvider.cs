/*
 * Returns the key data unchanged as its hash, so equal key values always give equal hashes.
 */
using CYMENEX.Utils.KeyboardHandler;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Keyboard {
	#region SpreadsheetKeyHashProvider
	public class SpreadsheetKeyHashProvider : IKeyHashProvider {
		public SpreadsheetKeyHashProvider() {
		}
		public long CreateHash(long keyData) {
			long hashData = keyData;
			return hashData;
		}
	}
	#endregion
}
