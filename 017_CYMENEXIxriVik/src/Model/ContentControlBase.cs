/*
 * Base for a content control: a region of a piece table bounded by a start marker run and an end
 * marker run, whose run indexes the control keeps in StartRunIndex and EndRunIndex. Subclasses
 * supply Type, Copy and Visit. Each Copy builds a control on the target piece table and calls
 * CopyCore, and each subclass override calls the base before adding its own fields. The marker
 * indexes drive the selection test, the paragraph-or-run classification and the length check that
 * decides when a temporary control should be removed. The display color falls back to a grey
 * default and is softened for backgrounds.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	#region ContentControlBase
	using System.Drawing;
	using CYMENEX.Utils;


	public abstract class ContentControlBase {
		public static Color DefaultColor = Color.FromArgb(0xff, 0x93, 0x93, 0x93);

		public abstract ContentControlType Type { get; }
		readonly PieceTable pieceTable;
		ContentControlBase parent;
		int index = -1;
		RunIndex startRunIndex = RunIndex.DontCare;
		RunIndex endRunIndex = RunIndex.DontCare;
		Color color;
		/// <summary>
		/// Text length recorded when IsTemporary changes or UpdateTemporaryLength runs;
		/// ShouldBeDeleted compares it with the current length.
		/// </summary>
		int temporaryLength;
		bool isTemporary;

		protected ContentControlBase(PieceTable pieceTable) {
			this.pieceTable = pieceTable;
			Placeholder = new ContentControlPlaceholder();
		}

		public int ID { get; set; }
		public int Index { get { return index; } set { index = value; } }
		public ContentControlBase Parent { get { return parent; } set { parent = value; } }

		public string Alias { get; set; }
		public string Tag { get; set; }
		public ContentControlPlaceholder Placeholder { get; set; }
		public bool ControlCantBeDeleted { get; set; }
		public bool ContentIsReadonly { get; set; }
		/// <summary>
		/// Each real change records the current length again, so later edits are measured from that
		/// point; setting the same value keeps the old baseline.
		/// </summary>
		public bool IsTemporary { 
			get { return isTemporary; } 
			set {
				if (isTemporary == value) return;
				isTemporary = value;
				temporaryLength = GetCurrentLength();
			}
		}
		/// <summary>
		/// An unset (empty) color reads back as DefaultColor, so assigning Color.Empty restores the
		/// default.
		/// </summary>
		public Color Color {
			get { if (color.IsEmpty) return DefaultColor; else return color; }
			set { color = value; }
		}
		public ContentControlAppearanceType AppearanceType { get; set; }
		internal ControlContentType ContentControlTagType { get { return GetControlContentType(); } }

		public RunIndex StartRunIndex { get { return startRunIndex; } internal set { startRunIndex = value; } }
		public RunIndex EndRunIndex { get { return endRunIndex; } internal set { endRunIndex = value; } }

		public CharacterFormattingBase CharacterFormatting { get; set; }

		public PieceTable PieceTable { get { return pieceTable; } }

		/// <summary>
		/// True once a temporary control's content length differs from the recorded length, for
		/// example recorded 0 and 5 characters typed since.
		/// </summary>
		public bool ShouldBeDeleted { get { return isTemporary && !(temporaryLength == GetCurrentLength()); } }
		#region methods
		/// <summary>
		/// Only a single-range selection is tested. True when the selection start lies strictly
		/// between the two marker positions, or the end lies after the start marker and at or
		/// before the end marker; with markers at 10 and 20, a selection 15 to 25 gives true and 5
		/// to 10 gives false.
		/// </summary>
		public bool IsInsideSelection() {
			Selection selection = pieceTable.DocumentModel.Selection;
			if (selection.Items.Count > 1) return false;
			DocumentLogPosition start = selection.Start;
			DocumentLogPosition end = selection.End;
			DocumentLogPosition startControl = pieceTable.GetRunLogPosition(pieceTable.Runs[startRunIndex]);
			DocumentLogPosition endControl = pieceTable.GetRunLogPosition(pieceTable.Runs[endRunIndex]);
			if (startControl < start && start < endControl) return true;
			if (startControl < end && end <= endControl) return true;
			return false;
		}
		/// <summary>
		/// Halves the saturation of Color, then rescales the result to brightness 0.9 to give a
		/// lighter tint.
		/// </summary>
		public Color GetBackgroudColor() {
			return ChangeBrightness(ChangeSaturation(Color, Color.GetSaturation() / 2f), 0.9);
		}

		/// <summary>
		/// Applies a saturation matrix built from the weights 0.213, 0.715 and 0.072: a = 1 leaves
		/// the color unchanged, and a = 0 gives a grey of equal weighted luminance. Results are
		/// rounded and clamped to 0..255, and NaN becomes 0.
		/// </summary>
		Color ChangeSaturation(Color c, double saturation) {
			var a = saturation;
			Func<double, int> toByte = (i) => double.IsNaN(i) ? 0 : Math.Min(255, Math.Max(0, Convert.ToInt32(i)));
			return Color.FromArgb(c.A,
				toByte.Invoke((0.213 + 0.787 * a) * c.R + (0.715 - 0.715 * a) * c.G + (0.072 - 0.072 * a) * c.B),
				toByte.Invoke((0.213 - 0.213 * a) * c.R + (0.715 + 0.285 * a) * c.G + (0.072 - 0.072 * a) * c.B),
				toByte.Invoke((0.213 - 0.213 * a) * c.R + (0.715 - 0.715 * a) * c.G + (0.072 + 0.928 * a) * c.B)
				);
		}

		/// <summary>
		/// Scales every channel by target over current brightness, where GetBrightness is (max +
		/// min) / 2 on a 0..1 scale. Grey 128,128,128 has brightness about 0.502, so 0.9 gives
		/// about 230 per channel. Black gives 0 / 0 = NaN, which toByte turns into 0.
		/// </summary>
		Color ChangeBrightness(Color c, double brightness) {
			var b = c.GetBrightness();
			Func<double, int> toByte = (i) => double.IsNaN(i) ? 0 : Math.Min(255, Math.Max(0, Convert.ToInt32(i)));
			return Color.FromArgb(c.A,
				toByte.Invoke(c.R / b * brightness),
				toByte.Invoke(c.G / b * brightness),
				toByte.Invoke(c.B / b * brightness));
		}

		/// <summary>
		/// The start marker is excluded and the end marker included: with start 3 and end 7,
		/// indexes 4 to 7 give true and 3 gives false.
		/// </summary>
		public bool IsRunIndexInside(RunIndex runIndex) {
			if (startRunIndex < runIndex && endRunIndex >= runIndex) return true;
			return false;
		}

		/// <summary>
		/// Both indexes move by the same offset; if the start would drop below zero, neither
		/// changes.
		/// </summary>
		internal void ShiftRunIndexes(int offset) {
			if (startRunIndex + offset < RunIndex.Zero) return;
			startRunIndex = startRunIndex + offset;
			endRunIndex = endRunIndex + offset;
		}

		internal void UpdateTemporaryLength() {
			temporaryLength = GetCurrentLength();
		}

		/// <summary>
		/// Undefined when either marker index is below zero or both name the same run; otherwise
		/// ContentControlTypeIsParagraph chooses Paragraph or Run.
		/// </summary>
		ControlContentType GetControlContentType() {
			if (startRunIndex < RunIndex.Zero || endRunIndex < RunIndex.Zero) return ControlContentType.Undefined;
			TextRunBase startRun = this.PieceTable.Runs[startRunIndex];
			TextRunBase endRun = this.PieceTable.Runs[endRunIndex];
			if (startRun == endRun) return ControlContentType.Undefined;
			if (ContentControlTypeIsParagraph(startRun, endRun)) return ControlContentType.Paragraph;
			return ControlContentType.Run;
		}

		/// <summary>
		/// Paragraph when the markers sit in different paragraphs, or when the start marker is the
		/// paragraph's first run and the end marker is the run just before its last run.
		/// </summary>
		protected virtual bool ContentControlTypeIsParagraph(TextRunBase startRun, TextRunBase endRun) {
			Paragraph paragraph = startRun.Paragraph;
			if (paragraph != endRun.Paragraph) return true;
			if (paragraph.FirstRunIndex == startRunIndex && ((paragraph.LastRunIndex - 1) == endRunIndex)) return true;

			return false;
		}
		#endregion
		#region equals hash
		/// <summary>
		/// Reference equality returns early. Otherwise EqualsCore compares settings and marker
		/// indexes, but not Parent, Index or the text between the markers.
		/// </summary>
		public override bool Equals(object obj) {
			ContentControlBase control = obj as ContentControlBase;
			if (control == null) return false; else if (obj == this) return true; else return EqualsCore(control);
		}
		/// <summary>
		/// Sums the plain text between the markers and skips text inside nested controls. A nested
		/// start raises nestedCount after its own text is added, and the nested end is skipped
		/// before it lowers it. For the runs start, 'ab', nested start, 'cd', nested end, 'e', end,
		/// the text 'cd' is left out.
		/// </summary>
		int GetCurrentLength() {
			int length1 = 0;
			int nestedCount = 0;
			for (RunIndex i = this.StartRunIndex + 1; i < this.EndRunIndex; i++) {
				if (nestedCount == 0) length1 += this.PieceTable.GetRunPlainText(i).Length;
				var run = this.PieceTable.Runs[i];
				if (run.Type == RunType.ContentControlStartRun) nestedCount++;
				if (run.Type == RunType.ContentControlEndRun) nestedCount--;
			}
			return length1;
		}
		protected bool EqualsCore(ContentControlBase control) {
			return
				ID == control.ID &&
				Alias == control.Alias &&
				Tag == control.Tag &&
				Placeholder.Equals(control.Placeholder) &&
				ControlCantBeDeleted == control.ControlCantBeDeleted &&
				ContentIsReadonly == control.ContentIsReadonly &&
				IsTemporary == control.IsTemporary &&
				Color == control.Color &&
				AppearanceType == control.AppearanceType &&
				(CharacterFormatting == null ? control.CharacterFormatting == null : CharacterFormatting.Equals(control.CharacterFormatting)) &&
				StartRunIndex == control.StartRunIndex &&
				EndRunIndex == control.EndRunIndex;
		}
		/// <summary>
		/// Hashes the same members EqualsCore compares, so the two must change together.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric(
				ID,
				Alias,
				Tag,
				Placeholder,
				ControlCantBeDeleted,
				ContentIsReadonly,
				IsTemporary,
				Color,
				AppearanceType,
				CharacterFormatting,
				StartRunIndex,
				EndRunIndex
			)
;
		}
		#endregion
		/// <summary>
		/// Copies settings onto a control already built for the target piece table. The placeholder
		/// is cloned and the formatting is rebuilt on the target's piece table, so neither is
		/// shared with the source. Marker indexes, Parent and Index are not copied, and setting
		/// IsTemporary on the target records its length from the target's own markers.
		/// </summary>
		protected virtual void CopyCore(ContentControlBase contentControlBase) {
			contentControlBase.ID = ID;
			contentControlBase.Alias = Alias;
			contentControlBase.Tag = Tag;
			contentControlBase.Placeholder = Placeholder?.Clone();
			contentControlBase.ControlCantBeDeleted = ControlCantBeDeleted;
			contentControlBase.ContentIsReadonly = ContentIsReadonly;
			contentControlBase.IsTemporary = IsTemporary;
			contentControlBase.Color = Color;
			contentControlBase.AppearanceType = AppearanceType;
			if (CharacterFormatting != null) {
				contentControlBase.CharacterFormatting = new CharacterFormattingBase(contentControlBase.PieceTable);
				contentControlBase.CharacterFormatting.CopyFrom(CharacterFormatting);
			}
		}

		public abstract ContentControlBase Copy(DocumentModelCopyManager copyManager);

		public abstract void Visit(IContentControlExporterVisitor visitor);
	}
	#endregion
}
