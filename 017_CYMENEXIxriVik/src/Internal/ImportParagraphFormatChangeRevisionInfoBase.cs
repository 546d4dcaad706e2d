/*
 * Shared base for imported paragraph-level format-change revisions. It exposes the revision's
 * paragraph, numbering, tab and frame settings for the reader to fill. The concrete revision comes
 * from the abstract CreateRevision, called once in the constructor, and the same instance is kept
 * for the object's life.
 */
using System;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public abstract class ImportParagraphFormatChangeRevisionInfoBase : ImportParagraphRevisionInfo {
		private readonly ParagraphPropertiesChangeRevisionBase revision;

		protected abstract ParagraphPropertiesChangeRevisionBase CreateRevision();

		protected ImportParagraphFormatChangeRevisionInfoBase(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			// A virtual call made during construction, so overrides run before the derived
			// constructor bodies.
			revision = CreateRevision();
		}

		protected ParagraphPropertiesChangeRevisionBase Revision { get { return revision; } }
		public ParagraphProperties ParagraphProperties { get { return revision.Properties; } }
		public NumberingListIndex NumberingListIndex { get { return revision.NumberingListIndex; } set { revision.NumberingListIndex = value; } }
		public int ListLevelIndex { get { return revision.ListLevelIndex; } set { revision.ListLevelIndex = value; } }
		public TabProperties TabProperties { get { return revision.TabProperties; } }
		public ParagraphFrameFormattingBase FrameFormatting {
			get { return revision.FrameProperties?.Info; }
			// Null removes the frame properties. Otherwise a FrameProperties owned by the revision
			// is created on first use and the value is copied into it, so later sets overwrite
			// that same object.
			set {
				if(value == null) {
					revision.FrameProperties = null;
					return;
				}
				if(revision.FrameProperties == null)
					revision.FrameProperties = new FrameProperties(revision);
				revision.FrameProperties.CopyFrom(value);
			}
		}
	}
}
