/*
 * Presents a sequence of string chunks as a TextReader and pulls a chunk only when more characters
 * are needed. When a chunk is only partly consumed, its unread tail goes into a cache. Every read
 * method drains that cache before ReadNext supplies the next non-empty chunk. A null chunk or the
 * end of the enumerator means end of text.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CYMENEX.Utils;
using System.Diagnostics;
#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region LazyTextReader
	public class LazyTextReader : TextReader {
		readonly IEnumerator<string> textProvider;
		/// <summary>
		/// Holds the unread tail of the last chunk: cacheIndex is the next character and cacheCount
		/// how many remain.
		/// </summary>
		char[] cache = new char[4096];
		int cacheIndex;
		int cacheCount;
		public LazyTextReader(IEnumerator<string> textProvider) {
			Guard.ArgumentNotNull(textProvider, "textProvider");
			this.textProvider = textProvider;
		}
		public override int Peek() {
			if (cacheCount > 0)
				return cache[cacheIndex];
			Debug.Assert(cacheCount <= 0);
			string currentText = ReadNext();
			if (currentText == null)
				return -1;
			// Peek must not consume, so the whole chunk is cached from index 0 and the next Read
			// returns the same character.
			CopyTextToCache(currentText, 0);
			return currentText[0];
		}
		public override int Read() {
			if (cacheCount > 0) {
				cacheCount--;
				return cache[cacheIndex++];
			}
			Debug.Assert(cacheCount <= 0);
			string currentText = ReadNext();
			if (currentText == null)
				return -1;
			// For example, a "\r\n" chunk returns '\r' and caches "\n" with cacheCount 1; a
			// one-character chunk leaves nothing to cache.
			if (currentText.Length > 1) {
				CopyTextToCache(currentText, 1);
			}
			return currentText[0];
		}
		public override int Read(char[] buffer, int index, int count) {
			int readCount = 0;
			if (cacheCount > 0) {
				int actualCount = Math.Min(cacheCount, count);
				Array.Copy(cache, cacheIndex, buffer, index, actualCount);
				count -= actualCount;
				index += actualCount;
				readCount += actualCount;
				cacheCount -= actualCount;
				cacheIndex += actualCount;
				if (count <= 0)
					return readCount;
			}
			Debug.Assert(cacheCount <= 0);
			while (count > 0) {
				string currentText = ReadNext();
				if (currentText == null)
					return readCount;
				// For example, with count 3 and chunk "hello", "hel" is copied, "lo" is cached and
				// the loop ends because count reaches 0.
				int actualCount = Math.Min(currentText.Length, count);
				currentText.CopyTo(0, buffer, index, actualCount);
				count -= actualCount;
				index += actualCount;
				readCount += actualCount;
				if (actualCount < currentText.Length) {
					CopyTextToCache(currentText, actualCount);
				}
			}
			return readCount;
		}
		void CopyTextToCache(string text, int from) {
			Debug.Assert(cacheCount <= 0);
			cacheCount = text.Length - from;
			// The buffer grows to fit a long tail and is never shrunk afterwards.
			if (cacheCount > cache.Length)
				cache = new char[cacheCount];
			cacheIndex = 0;
			text.CopyTo(from, cache, 0, cacheCount);
		}
		public override string ReadToEnd() {
			StringBuilder result = new StringBuilder(4096);
			if (cacheCount > 0) {
				result.Append(cache, cacheIndex, cacheCount);
				cacheCount = 0;
			}
			while (true) {
				string currentText = ReadNext();
				if (currentText == null)
					return result.ToString();
				result.Append(currentText);
			}
		}
		string ReadNext() {
			while (textProvider.MoveNext()) {
				string currentText = textProvider.Current;
				// A null item stops reading even if the enumerator could still move on; empty
				// strings are skipped.
				if (currentText == null)
					return null;
				if (currentText.Length > 0)
					return currentText;
			}
			return null;
		}
		protected override void Dispose(bool disposing) {
			// The text provider is disposed with the reader, so an enumeration stopped early
			// still releases what it holds.
			if (disposing)
				textProvider.Dispose();
			base.Dispose(disposing);
		}
	}
	#endregion
}
