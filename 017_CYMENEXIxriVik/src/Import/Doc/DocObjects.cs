using System.Collections.Generic;
using CYMENEX.IxriVik.Utils;
using System.Text;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Model;
using System.Linq;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocObjectCollection : List<IDocObject> {
	}
	public class DocObjectInfo {
		int position;
		readonly string text;
		public DocObjectInfo(int position, string text) {
			this.position = position;
			this.text = text;
		}
		/// <summary>
		/// Writable, unlike Text, so a caller can shift where the piece sits without rebuilding it.
		/// </summary>
		public int Position {
			get { return position; }
			set { position = value; }
		}
		public string Text {
			get { return text; }
		}
		/// <summary>
		/// Always splits on hyphens first. The note pass is skipped unless a footnote or endnote
		/// uses a custom symbol, because only then can a note mark lie inside the text.
		/// </summary>
		public IList<DocObjectInfo> Split(DocContentIterator contentIterator) {
			if (!contentIterator.NotesIterator.ContainsFootNoteWithCustomSymbol && !contentIterator.NotesIterator.ContainsEndNoteWithCustomSymbol)
				return SplitByUnsupportedCharacters();
			else
				return SplitByUnsupportedCharacters().SelectMany(objectInfo => SplitByNotesPosition(contentIterator, objectInfo)).ToList();
		}
		/// <summary>
		/// Starts a new piece at each note position inside the range. For example, position 100
		/// with 10 characters and inner positions 103 and 107 yields (100, chars 0-2), (103, chars
		/// 3-6) and (107, chars 7-9). With no inner positions the object is returned unchanged.
		/// </summary>
		IEnumerable<DocObjectInfo> SplitByNotesPosition(DocContentIterator contentIterator, DocObjectInfo objectInfo) {
			IEnumerable<int> innerNotesPosition = contentIterator.NotesIterator.GetInnerNoteObjectsPosition(objectInfo.Position, objectInfo.Position + objectInfo.Text.Length);
			int currentPosition = 0;
			foreach (int innerPosition in innerNotesPosition) {
				// The inner position is absolute, so both the object start and the offset already
				// consumed are subtracted to get this piece's length.
				int length = innerPosition - objectInfo.Position - currentPosition;
				string text = objectInfo.Text.Substring(currentPosition, length);
				yield return new DocObjectInfo(objectInfo.Position + currentPosition, text);
				currentPosition += length;
			}
			if (currentPosition == 0)
				yield return objectInfo;
			else
				yield return new DocObjectInfo(objectInfo.Position + currentPosition, objectInfo.Text.Substring(currentPosition));
		}
		/// <summary>
		/// For example, position 10 with text a, b, optional hyphen, c gives (10,"ab"), (12,
		/// hyphen) and (13,"c"). Positions stay source offsets even when a line-break pair shrinks
		/// the text.
		/// </summary>
		IList<DocObjectInfo> SplitByUnsupportedCharacters() {
			List<DocObjectInfo> result = new List<DocObjectInfo>();
			StringBuilder part = new StringBuilder();
			int currentPosition = position;
			int count = text.Length;
			for (int i = 0; i < count; i++) {
				char c = text[i];
				switch (c) {
					case TextCodes.OptionalHyphen:
						if (part.Length > 0)
							result.Add(new DocObjectInfo(currentPosition, part.ToString()));
						part.Length = 0;
						// The next piece begins just after the hyphen in source terms.
						currentPosition = position + i + 1;
						result.Add(new DocObjectInfo(position + i, TextCodes.OptionalHyphen.ToString()));
						break;
					case '\n':
					case '\r':
						part.Append('\u000b');
						if (i != count - 1) {
							char next = text[i + 1];
							if ((next == '\n' || next == '\r') && next != c)
								i++; ;
						}
						break;
					// Handled like the optional hyphen: the pending text is flushed and the hyphen
					// is kept alone.
					case TextCodes.NonBreakingHyphen:
						if (part.Length > 0)
							result.Add(new DocObjectInfo(currentPosition, part.ToString()));
						part.Length = 0;
						currentPosition = position + i + 1;
						result.Add(new DocObjectInfo(position + i, TextCodes.NonBreakingHyphen.ToString()));
						break;
						default:
							part.Append(c);
							break;
				}
			}
			// Flushes text after the last hyphen. Empty input gives an empty list.
			if (part.Length > 0)
				result.Add(new DocObjectInfo(currentPosition, part.ToString()));
			return result;
		}
	}
	/// <summary>
	/// Base for all content objects. The position is copied from the info when the object is built,
	/// so later changes to the info do not move it.
	/// </summary>
	public abstract class DocObjectBase : IDocObject {
		readonly int position;
		readonly DocPropertyContainer propertyContainer;
		protected DocObjectBase(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) {
			position = objectInfo.Position;
			this.propertyContainer = propertyContainer;
		}
		public DocPropertyContainer PropertyContainer { get { return propertyContainer; } }
		public int Position { get { return position; } }
		/// <summary>
		/// Non-text objects occupy one character; text objects override this with their text
		/// length.
		/// </summary>
		public virtual int Length { get { return 1; } }
		public abstract DocObjectType DocObjectType { get; }
		/// <summary>
		/// Calls the hook common to every object before the type-specific Visit.
		/// </summary>
		public void Accept(IDocObjectVisitor visitor) {
			visitor.BeforeVisit(this);
			AcceptCore(visitor);
		}
		protected abstract void AcceptCore(IDocObjectVisitor visitor);
	}
	public abstract class DocTextObjectBase : DocObjectBase {
		readonly string text;
		protected DocTextObjectBase(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
			this.text = objectInfo.Text;
		}
		public override int Length { get { return text.Length; } }
		public string Text { get { return text; } }
		/// <summary>
		/// Auto-properties that start as false until something sets them.
		/// </summary>
		public bool CanMergeWithNext { get; set; }
		public bool CanMergeWithPrevious { get; set; }
	}
	public class DocTextRun : DocTextObjectBase {
		public DocTextRun(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.TextRun; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class DocNoteNumber : DocObjectBase {
		public DocNoteNumber(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.NoteNumber; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class DocAutoNumberedFootnoteReference : DocObjectBase {
		public DocAutoNumberedFootnoteReference(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.AutoNumberedFootnoteReference; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class DocAutoNumberedEndnoteReference : DocObjectBase {
		public DocAutoNumberedEndnoteReference(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.AutoNumberedEndnoteReference; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class DocAnnotationReference : DocObjectBase {
		public DocAnnotationReference(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.AnnotationReference; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class DocParagraph : DocObjectBase {
		public DocParagraph(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.Paragraph; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class DocSection : DocObjectBase {
		public DocSection(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer)
			: base(objectInfo, propertyContainer) {
		}
		public override DocObjectType DocObjectType { get { return DocObjectType.Section; } }
		protected override void AcceptCore(IDocObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
	/// <summary>
	/// Image has a protected setter, so only subclasses can assign it.
	/// </summary>
	public abstract class DocImageBase : DocObjectBase {
		protected DocImageBase(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer) : base(objectInfo, propertyContainer) {
		}
		public CYMENEX.Office.Utils.OfficeImage Image { get; protected set; }
	}
}
