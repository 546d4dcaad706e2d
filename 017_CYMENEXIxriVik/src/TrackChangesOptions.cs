/*
 * Holds how tracked revisions are displayed: the review mode, colors for inserted, deleted, moved
 * and reformatted content, colors for inserted, deleted, merged and split table cells, the markup
 * styles and the position of changed-line markup. Every public setter follows one pattern: an
 * equal value returns at once; otherwise the field is replaced and OnChanged receives the name,
 * old value and new value. ResetCore and CopyFrom both assign through those setters in the same
 * order, so each setting that differs raises one notification.
 */
using System.ComponentModel;
using CYMENEX.Drawing;
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik {
	#region TrackChangesOptions
	/// <summary>
	/// ComVisible(false) keeps this type hidden from COM, unlike the other option classes here,
	/// which opt in.
	/// </summary>
	[
	 ComVisible(false),
	]
	public class TrackChangesOptions : RichEditAnnotationOptionsBase {
		#region Fields
		/// <summary>
		/// An internal flag that starts true. Its setter raises no notification, and neither
		/// ResetCore nor CopyFrom touches it.
		/// </summary>
		bool useWordMergingRules = true;
		/// <summary>
		/// The color fields are initialized inline with the same values as the default constants
		/// below, so a new instance already matches its DefaultValue attributes.
		/// </summary>
		RevisionColor insertionColor = RevisionColor.ByAuthor;
		RevisionColor deletionColor = RevisionColor.ByAuthor;
		RevisionColor movedFromColor = RevisionColor.Green;
		RevisionColor movedToColor = RevisionColor.Green;
		RevisionColor formattingColor = RevisionColor.ByAuthor;
		/// <summary>
		/// The cell colors default to four distinct values, LightBlue, Pink, LightYellow and
		/// LightOrange, one for each kind of cell revision.
		/// </summary>
		TableCellRevisionColor insertedCellColor = TableCellRevisionColor.LightBlue;
		TableCellRevisionColor deletedCellColor = TableCellRevisionColor.Pink;
		TableCellRevisionColor mergedCellColor = TableCellRevisionColor.LightYellow;
		TableCellRevisionColor splitCellColor = TableCellRevisionColor.LightOrange;
		/// <summary>
		/// Defaults for the display styles. The field initializers below read these constants,
		/// while ResetCore and the DefaultValue attributes spell out the same literals, so a
		/// changed default must be edited in all three places.
		/// </summary>
		const DisplayForReviewMode defaultDisplayForReviewMode = IxriVik.DisplayForReviewMode.SimpleMarkup;
		const DisplayInsertionStyle defaultDisplayInsertionStyle = IxriVik.DisplayInsertionStyle.Underline;
		const DisplayDeletionStyle defaultDisplayDeletionStyle = IxriVik.DisplayDeletionStyle.Strikethrough;
		const ChangedLinesMarkupPosition defaultChangedLinesMarkupPostion = IxriVik.ChangedLinesMarkupPosition.OutsideBorder;
		/// <summary>
		/// Moved-to and moved-from text default to the double forms of the underline and
		/// strikethrough used for plain insertion and deletion.
		/// </summary>
		const DisplayInsertionStyle defaultDisplayMovedToStyle = IxriVik.DisplayInsertionStyle.DoubleUnderline;
		const DisplayDeletionStyle defaultDisplayMovedFromStyle = IxriVik.DisplayDeletionStyle.DoubleStrikethrough;
		const DisplayFormatting defaultDisplayFormatting = IxriVik.DisplayFormatting.None;
		/// <summary>
		/// These color constants mirror the field initializers above, but ResetCore and the
		/// DefaultValue attributes use the literals directly rather than these names.
		/// </summary>
		const RevisionColor defaultInsertionColor = RevisionColor.ByAuthor;
		const RevisionColor defaultDeletionColor = RevisionColor.ByAuthor;
		const RevisionColor defaultMovedFromColor = RevisionColor.Green;
		const RevisionColor defaultMovedToColor = RevisionColor.Green;
		const RevisionColor defaultFormattingColor = RevisionColor.ByAuthor;
		const TableCellRevisionColor defaultInsertedCellColor = TableCellRevisionColor.LightBlue;
		const TableCellRevisionColor defaultDeletedCellColor = TableCellRevisionColor.Pink;
		const TableCellRevisionColor defaultMergedCellColor = TableCellRevisionColor.LightYellow;
		const TableCellRevisionColor defaultSplitCellColor = TableCellRevisionColor.LightOrange;
		/// <summary>
		/// The style fields are initialized from the constants above, whereas the color fields
		/// repeat the literal values.
		/// </summary>
		DisplayForReviewMode displayForReviewMode = defaultDisplayForReviewMode;
		DisplayInsertionStyle displayInsertionStyle = defaultDisplayInsertionStyle;
		DisplayDeletionStyle displayDeletionStyle = defaultDisplayDeletionStyle;
		DisplayDeletionStyle displayMovedFromStyle = defaultDisplayMovedFromStyle;
		DisplayInsertionStyle displayMovedToStyle = defaultDisplayMovedToStyle;
		DisplayFormatting displayFormatting = defaultDisplayFormatting;
		ChangedLinesMarkupPosition changedLinesMarkupPosition = defaultChangedLinesMarkupPostion;
		#endregion
		#region Properties
		/// <summary>
		/// DefaultValue lets designers and serializers tell whether InsertionColor differs from
		/// ByAuthor, so keep it equal to the reset value.
		/// </summary>
		[DefaultValue(RevisionColor.ByAuthor)]
		[Description("Specifies a color used to indicate inserted content.")]
		[NotifyParentProperty(true)]
		public RevisionColor InsertionColor {
			get { return insertionColor; }
			set {
				// The early return keeps OnChanged from firing on assignments that change nothing,
				// which makes ResetCore and CopyFrom report only real differences.
				if (insertionColor == value)
					return;
				// The old value is captured before the field is overwritten, because OnChanged
				// needs both values.
				RevisionColor oldvalue = insertionColor;
				insertionColor = value;
				OnChanged("InsertionColor", oldvalue, value);
			}
		}
		[DefaultValue(RevisionColor.ByAuthor)]
		[Description("Specifies a color to indicate deletions.")]
		[NotifyParentProperty(true)]
		public RevisionColor DeletionColor {
			get { return deletionColor; }
			set {
				if (deletionColor == value)
					return;
				RevisionColor oldvalue = deletionColor;
				deletionColor = value;
				OnChanged("DeletionColor", oldvalue, value);
			}
		}
		[DefaultValue(RevisionColor.Green)]
		[Description("Specifies a color used to indicate the content moved from the target position.")]
		[NotifyParentProperty(true)]
		public RevisionColor MovedFromColor {
			get { return movedFromColor; }
			set {
				if (movedFromColor == value)
					return;
				RevisionColor oldvalue = movedFromColor;
				movedFromColor = value;
				OnChanged("MovedFromColor", oldvalue, value);
			}
		}
		[DefaultValue(RevisionColor.Green)]
		[Description("Specifies a color used to indicate the content moved to the target position.")]
		[NotifyParentProperty(true)]
		public RevisionColor MovedToColor {
			get { return movedToColor; }
			set {
				if (movedToColor == value)
					return;
				RevisionColor oldvalue = movedToColor;
				movedToColor = value;
				OnChanged("MovedToColor", oldvalue, value);
			}
		}
		[DefaultValue(RevisionColor.ByAuthor)]
		[Description("Specifies a color used to indicate changed format options.")]
		[NotifyParentProperty(true)]
		public RevisionColor FormattingColor {
			get { return formattingColor; }
			set {
				if (formattingColor == value)
					return;
				RevisionColor oldValue = formattingColor;
				formattingColor = value;
				OnChanged("FormattingColor", oldValue, value);
			}
		}
		/// <summary>
		/// Cell colors use TableCellRevisionColor, a different type from the RevisionColor used by
		/// the text colors above.
		/// </summary>
		[DefaultValue(TableCellRevisionColor.LightBlue)]
		[Description("Specifies the color used to indicate inserted table cells.")]
		[NotifyParentProperty(true)]
		public TableCellRevisionColor InsertedCellColor {
			get { return insertedCellColor; }
			set {
				if (insertedCellColor == value)
					return;
				TableCellRevisionColor oldvalue = insertedCellColor;
				insertedCellColor = value;
				OnChanged("InsertedCellColor", oldvalue, value);
			}
		}
		[DefaultValue(TableCellRevisionColor.Pink)]
		[Description("Specifies a color to indicate a deleted table cell.")]
		[NotifyParentProperty(true)]
		public TableCellRevisionColor DeletedCellColor {
			get { return deletedCellColor; }
			set {
				if (deletedCellColor == value)
					return;
				TableCellRevisionColor oldvalue = deletedCellColor;
				deletedCellColor = value;
				OnChanged("DeletedCellColor", oldvalue, value);
			}
		}
		[DefaultValue(TableCellRevisionColor.LightYellow)]
		[Description("Specifies a color used to indicate merged cells.")]
		[NotifyParentProperty(true)]
		public TableCellRevisionColor MergedCellColor {
			get { return mergedCellColor; }
			set {
				if (mergedCellColor == value)
					return;
				TableCellRevisionColor oldvalue = mergedCellColor;
				mergedCellColor = value;
				OnChanged("MergedCellColor", oldvalue, value);
			}
		}
		[DefaultValue(TableCellRevisionColor.LightOrange)]
		[Description("Specifies a color used to indicate split cells.")]
		[NotifyParentProperty(true)]
		public TableCellRevisionColor SplitCellColor {
			get { return splitCellColor; }
			set {
				if (splitCellColor == value)
					return;
				TableCellRevisionColor oldvalue = splitCellColor;
				splitCellColor = value;
				OnChanged("SplitCellColor", oldvalue, value);
			}
		}
		/// <summary>
		/// The property and its enum type share the name DisplayForReviewMode; the IxriVik prefix
		/// used in the defaults and in ResetCore names the type explicitly.
		/// </summary>
		[DefaultValue(IxriVik.DisplayForReviewMode.SimpleMarkup)]
		[Description("Specifies how to display document changes.")]
		[NotifyParentProperty(true)]
		public DisplayForReviewMode DisplayForReviewMode {
			get { return displayForReviewMode; }
			set {
				if (displayForReviewMode == value)
					return;
				DisplayForReviewMode oldvalue = displayForReviewMode;
				displayForReviewMode = value;
				// Changing the mode also changes UseChangedLinesMarkup, which has no notification
				// of its own, so listeners see only this one.
				OnChanged("DisplayForReviewMode", oldvalue, value);
			}
		}
		/// <summary>
		/// Applies to plain insertions; moved-to text has its own DisplayMovedToStyle of the same
		/// enum type.
		/// </summary>
		[DefaultValue(IxriVik.DisplayInsertionStyle.Underline)]
		[Description("Specifies the style of the markup used to indicate inserted content.")]
		[NotifyParentProperty(true)]
		public DisplayInsertionStyle DisplayInsertionStyle {
			get { return displayInsertionStyle; }
			set {
				if (displayInsertionStyle == value)
					return;
				DisplayInsertionStyle oldvalue = displayInsertionStyle;
				displayInsertionStyle = value;
				OnChanged("DisplayInsertionStyle", oldvalue, value);
			}
		}
		/// <summary>
		/// Applies to plain deletions; moved-from text is styled by DisplayMovedFromStyle.
		/// </summary>
		[DefaultValue(IxriVik.DisplayDeletionStyle.Strikethrough)]
		[Description("Specifies the style of the markup used to indicate deleted content.")]
		[NotifyParentProperty(true)]
		public DisplayDeletionStyle DisplayDeletionStyle {
			get { return displayDeletionStyle; }
			set {
				if (displayDeletionStyle == value)
					return;
				DisplayDeletionStyle oldvalue = displayDeletionStyle;
				displayDeletionStyle = value;
				OnChanged("DisplayDeletionStyle", oldvalue, value);
			}
		}
		[DefaultValue(IxriVik.ChangedLinesMarkupPosition.OutsideBorder)]
		[Description("Specifies the position of changed lines’ indicators.")]
		[NotifyParentProperty(true)]
		public ChangedLinesMarkupPosition ChangedLinesMarkupPosition {
			get { return changedLinesMarkupPosition; }
			set {
				if (changedLinesMarkupPosition == value)
					return;
				ChangedLinesMarkupPosition oldvalue = changedLinesMarkupPosition;
				changedLinesMarkupPosition = value;
				OnChanged("ChangedLinesMarkupPosition", oldvalue, value);
			}
		}
		/// <summary>
		/// Moved-from uses the deletion-style enum and moved-to uses the insertion-style enum,
		/// matching the types of their fields.
		/// </summary>
		[DefaultValue(IxriVik.DisplayDeletionStyle.DoubleStrikethrough)]
		[Description("Specifies the style of the markup used to indicate the content moved from this position.")]
		[NotifyParentProperty(true)]
		public DisplayDeletionStyle DisplayMovedFromStyle {
			get { return displayMovedFromStyle; }
			set {
				if (displayMovedFromStyle == value)
					return;
				DisplayDeletionStyle oldvalue = displayMovedFromStyle;
				displayMovedFromStyle = value;
				OnChanged("DisplayMovedFromStyle", oldvalue, value);
			}
		}
		[DefaultValue(IxriVik.DisplayInsertionStyle.DoubleUnderline)]
		[Description("Specifies the style of the markup used to indicate the content moved to this position.")]
		[NotifyParentProperty(true)]
		public DisplayInsertionStyle DisplayMovedToStyle {
			get { return displayMovedToStyle; }
			set {
				if (displayMovedToStyle == value)
					return;
				DisplayInsertionStyle oldvalue = displayMovedToStyle;
				displayMovedToStyle = value;
				OnChanged("DisplayMovedToStyle", oldvalue, value);
			}
		}
		/// <summary>
		/// Defaults to None, while FormattingColor still defaults to ByAuthor.
		/// </summary>
		[DefaultValue(IxriVik.DisplayFormatting.None)]
		[Description("Specifies the markup used to indicate changed format options.")]
		[NotifyParentProperty(true)]
		public DisplayFormatting DisplayFormatting {
			get { return displayFormatting; }
			set {
				if (displayFormatting == value)
					return;
				DisplayFormatting oldvalue = displayFormatting;
				displayFormatting = value;
				OnChanged("DisplayFormatting", oldvalue, value);
			}
		}
		internal bool UseWordMergingRules {
			get { return useWordMergingRules; }
			set {
				useWordMergingRules = value;
			}
		}
		/// <summary>
		/// Derived on every read from the review mode: true for AllMarkup and SimpleMarkup, false
		/// for any other mode, so the default SimpleMarkup gives true.
		/// </summary>
		internal bool UseChangedLinesMarkup {
			get {
				return displayForReviewMode == DisplayForReviewMode.AllMarkup || displayForReviewMode == DisplayForReviewMode.SimpleMarkup;
			}
		}
		#endregion
		/// <summary>
		/// Each setting goes through its setter, so a reset where only DeletionColor had been set
		/// to Green raises a single OnChanged("DeletionColor", Green, ByAuthor).
		/// </summary>
		protected internal override void ResetCore() {
			// Notifications arrive in this order, so a listener that reacts to the review mode
			// still sees the old colors and styles in place.
			this.DisplayForReviewMode = IxriVik.DisplayForReviewMode.SimpleMarkup;
			InsertionColor = RevisionColor.ByAuthor;
			DeletionColor = RevisionColor.ByAuthor;
			MovedFromColor = RevisionColor.Green;
			MovedToColor = RevisionColor.Green;
			FormattingColor = RevisionColor.ByAuthor;
			InsertedCellColor = TableCellRevisionColor.LightBlue;
			// Merged is restored before deleted here; that order differs from the field list but
			// matches CopyFrom.
			MergedCellColor = TableCellRevisionColor.LightYellow;
			DeletedCellColor = TableCellRevisionColor.Pink;
			SplitCellColor = TableCellRevisionColor.LightOrange;
			this.DisplayInsertionStyle = IxriVik.DisplayInsertionStyle.Underline;
			this.DisplayDeletionStyle = IxriVik.DisplayDeletionStyle.Strikethrough;
			this.ChangedLinesMarkupPosition = IxriVik.ChangedLinesMarkupPosition.OutsideBorder;
			this.DisplayFormatting = IxriVik.DisplayFormatting.None;
			DisplayMovedFromStyle = IxriVik.DisplayDeletionStyle.DoubleStrikethrough;
			DisplayMovedToStyle = IxriVik.DisplayInsertionStyle.DoubleUnderline;
		}
		/// <summary>
		/// Copies every public display setting from options through the setters, so only values
		/// that differ raise OnChanged. UseWordMergingRules is left as it is, and a null options
		/// throws NullReferenceException at the first read.
		/// </summary>
		protected internal void CopyFrom(TrackChangesOptions options) {
			// Uses the same order as ResetCore, so listeners see the same sequence of
			// notifications for a reset and for a copy.
			this.DisplayForReviewMode = options.DisplayForReviewMode;
			InsertionColor = options.InsertionColor;
			DeletionColor = options.DeletionColor;
			MovedFromColor = options.MovedFromColor;
			MovedToColor = options.MovedToColor;
			FormattingColor = options.FormattingColor;
			InsertedCellColor = options.InsertedCellColor;
			MergedCellColor = options.MergedCellColor;
			DeletedCellColor = options.DeletedCellColor;
			SplitCellColor = options.SplitCellColor;
			this.DisplayInsertionStyle = options.DisplayInsertionStyle;
			this.DisplayDeletionStyle = options.DisplayDeletionStyle;
			this.ChangedLinesMarkupPosition = options.ChangedLinesMarkupPosition;
			this.DisplayFormatting = options.DisplayFormatting;
			DisplayMovedFromStyle = options.DisplayMovedFromStyle;
			DisplayMovedToStyle = options.DisplayMovedToStyle;
		}
	}
	#endregion
}
