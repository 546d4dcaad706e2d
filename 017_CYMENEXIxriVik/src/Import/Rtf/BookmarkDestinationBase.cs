/*
 * Bookmark start and end destinations collect a bookmark name as text and act when their RTF group
 * closes. AfterPopRtfState trims the name, finds or creates the matching record in the importer's
 * Bookmarks dictionary, and passes it to the subclass, which stamps the current log position as
 * start or end. Because the record is keyed by name, a start group and an end group with the same
 * name fill the same entry, whichever comes first.
 */
using CYMENEX.Utils;
using System;

#region IxriVikImportRtfBookmarkDestinations

namespace CYMENEX.IxriVik.Import.Rtf
{
    public abstract class BookmarkDestinationBase : UnicodeStringValueDestination
    {
        protected BookmarkDestinationBase(RtfImporter rtfImporter)
            : base(rtfImporter)
        { }

        public override void AfterPopRtfState()
        {
            // An empty or whitespace-only name is ignored, so no bookmark record is created for
            // it.
            string name = Value.Trim();
            if (!String.IsNullOrEmpty(name))
            {
                CYMENEX.IxriVik.Internal.ImportBookmarkInfo lastImportedBookmark;
                // The first group seen for a name creates the record; SkipNameValidation is set
                // only at that point.
                if (!Importer.Bookmarks.TryGetValue(name, out lastImportedBookmark))
                {
                    lastImportedBookmark = new CYMENEX.IxriVik.Internal.ImportBookmarkInfo();
                    lastImportedBookmark.Name = name;
                    lastImportedBookmark.SkipNameValidation = true;
                    Importer.Bookmarks.Add(name, lastImportedBookmark);
                }
                AssignBookmarkPosition(lastImportedBookmark);
            }
        }
        protected internal abstract void AssignBookmarkPosition(CYMENEX.IxriVik.Internal.ImportBookmarkInfo bookmark);
    }
}

namespace CYMENEX.IxriVik.Import.Rtf
{
	public class BookmarkStartDestination : BookmarkDestinationBase
	{
		public BookmarkStartDestination(RtfImporter rtfImporter)
			: base(rtfImporter)
		{
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone()
		{
			return new BookmarkStartDestination(Importer);
		}

		/// <summary>
		/// Int32.MinValue marks a column bound that was never given; it is copied into the bookmark
		/// as is when the keyword is absent.
		/// </summary>
		int columnFirst = Int32.MinValue;
		int columnLast = Int32.MinValue;

		protected override bool ProcessKeywordCore(string keyword, int parameterValue, bool hasParameter)
		{
			// Both column keywords need a parameter; without one, no keyword is handled here.
			if (!hasParameter)
				return false;
			switch (keyword)
			{
				case "bkmkcolf":
					columnFirst = parameterValue;
					return true;
				case "bkmkcoll":
					// The last column is stored one lower than the parameter, so \bkmkcoll3 gives
					// columnLast 2.
					columnLast = parameterValue - 1;
					return true;
			}
			return base.ProcessKeywordCore(keyword, parameterValue, hasParameter);
		}

		protected internal override void AssignBookmarkPosition(CYMENEX.IxriVik.Internal.ImportBookmarkInfo bookmark)
		{
			// The position is the one current when the group closes, after the name text has been
			// read.
			bookmark.Start = Importer.Position.LogPosition;
			bookmark.ColumnFirst = columnFirst;
			bookmark.ColumnLast = columnLast;
		}
	}
}

namespace CYMENEX.IxriVik.Import.Rtf
{
	public class BookmarkEndDestination : BookmarkDestinationBase
	{
		public BookmarkEndDestination(RtfImporter rtfImporter)
			: base(rtfImporter)
		{
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone()
		{
			return new BookmarkEndDestination(Importer);
		}
		protected internal override void AssignBookmarkPosition(CYMENEX.IxriVik.Internal.ImportBookmarkInfo bookmark)
		{
			bookmark.End = Importer.Position.LogPosition;
		}
	}
}

#endregion IxriVikImportRtfBookmarkDestinations
