/*
 * Turns the text of a move bookmark group into a named revision bookmark. The text holds a name
 * and an optional hexadecimal metadata token: its first 4 digits give the author index and its
 * next 8 a packed date, and each is read with its byte order reversed on little-endian hosts.
 * Start and end groups share one entry per name in RevisionBookmarks, so whichever arrives first
 * creates the entry with the author and date. The concrete subclass then records the current
 * position as the start or end and updates the importer's bookmark stack.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region MoveBookmarkDestinationBase (abstract class)
	public abstract class MoveBookmarkDestinationBase : UnicodeStringValueDestination {
		#region Properties
		protected abstract OrderedDictionary RevisionBookmarks { get; }
		#endregion
		protected MoveBookmarkDestinationBase(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected abstract ImportRevisionBookmarkInfo CreateRevisionBookmark();
		protected abstract void AssignBookmarkPosition(ImportRevisionBookmarkInfo bookmark);
		#region Methods
		public override void AfterPopRtfState() {
			string fullString = Value.Trim();
			if (string.IsNullOrEmpty(fullString))
				return;
			string[] tokens = fullString.Split(' ');
			string name = tokens[0];
			string metaData = tokens.Length > 1 ? tokens[1] : null;
			if (metaData != null) {
				// Padding with '0' to 12 characters keeps the span reads below in range; for
				// example "0100" becomes "010000000000".
				int delta = 12 - metaData.Length;
				if (delta > 0)
					metaData += new string('0', delta);
			}
			string author = null;
			DateTime? date = null;
			if (metaData != null) {
				author = GetAuthor(metaData);
				date = GetDateTime(metaData);
			}
			// OrderedDictionary returns null for a missing key, so an existing bookmark is reused
			// and keeps the author and date it was created with.
			ImportRevisionBookmarkInfo bookmark = (ImportRevisionBookmarkInfo)RevisionBookmarks[name];
			if (bookmark == null) {
				bookmark = CreateRevisionBookmark();
				bookmark.Name = name;
				bookmark.Author = author;
				bookmark.DateTime = date;
				RevisionBookmarks.Add(name, bookmark);
			}
			AssignBookmarkPosition(bookmark);
		}
		string GetAuthor(string data) {
			short authorIndex;
			if (!short.TryParse(data.AsSpan(0, 4), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out authorIndex))
				return null;
			int index = ConvertFromLittleEnding(authorIndex);
			return Importer.RevisionAuthors.GetAuthor(index);
		}
		DateTime? GetDateTime(string data) {
			int dateTime;
			if (!int.TryParse(data.AsSpan(4, 8), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out dateTime))
				return null;
			// A zero date after the swap yields null, as it does for the padded "00000000".
			int value = ConvertFromLittleEnding(dateTime);
			if (value == 0)
				return null;
			return DateTimeUtils.FromDateTimeDTTM(value);
		}
		int ConvertFromLittleEnding(int value) {
			byte[] bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return BitConverter.ToInt32(bytes, 0);
		}
		/// <summary>
		/// Example: "0100" parses to 0x0100 (256); on a little-endian host its bytes 00 01 are
		/// reversed to 01 00, giving author index 1.
		/// </summary>
		int ConvertFromLittleEnding(short value) {
			byte[] bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return BitConverter.ToInt16(bytes, 0);
		}
		#endregion
	}
	#endregion
	#region MoveBookmarkStartDestination (abstract class)
	public abstract class MoveBookmarkStartDestination : MoveBookmarkDestinationBase {
		protected MoveBookmarkStartDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override void AssignBookmarkPosition(ImportRevisionBookmarkInfo bookmark) {
			bookmark.Start = Importer.Position.LogPosition;
			Importer.RevisionBookmarks.Push(bookmark);
		}
	}
	#endregion
	#region MoveBookmarkEndDestination (abstract class)
	public abstract class MoveBookmarkEndDestination : MoveBookmarkDestinationBase {
		protected MoveBookmarkEndDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override void AssignBookmarkPosition(ImportRevisionBookmarkInfo bookmark) {
			bookmark.End = Importer.Position.LogPosition;
			// Pops the top of the importer's bookmark stack, which the start destination pushes
			// onto.
			Importer.RevisionBookmarks.Pop();
		}
	}
	#endregion
}
