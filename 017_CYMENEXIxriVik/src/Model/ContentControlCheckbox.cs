/*
 * Checkbox content control with a checked flag and a character-and-font style for each state; the
 * constructor sets both styles to box characters in one default font.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	#region ContentControlCheckbox

	/// <summary>
	/// Character and font shown for one checkbox state.
	/// </summary>
	public class CheckBoxStateStyle {
		public char Character;
		public string FontName;

		public CheckBoxStateStyle(char symbol, string font) {
			this.Character = symbol;
			this.FontName = font;
		}
	}
	public class ContentControlCheckbox : ContentControlBase {
		const string DefaultFont = "MS Gothic";
		internal static char DefaultCheckedChar = '☒'; //2612
		internal static char DefaultUncheckedChar = '☐'; //2610
		public ContentControlCheckbox(PieceTable pieceTable) : base(pieceTable) {
			CreateDefaultStyles();
		}

		void CreateDefaultStyles() {
			CheckedStyle = new CheckBoxStateStyle(DefaultCheckedChar, DefaultFont);
			UncheckedStyle = new CheckBoxStateStyle(DefaultUncheckedChar, DefaultFont);
		}

		bool isChecked = false;
		public bool Checked {
			get {
				return isChecked;
			}
			set {
				isChecked = value;
			}
		}
		public override ContentControlType Type {
			get {
				return ContentControlType.Checkbox;
			}
		}
		public CheckBoxStateStyle CheckedStyle { get; set; }
		public CheckBoxStateStyle UncheckedStyle { get; set; }

		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}


		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var checkBox = new ContentControlCheckbox(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(checkBox);
			CopyCore(checkBox);
			return checkBox;
		}
		/// <summary>
		/// Style objects are assigned by reference, so source and copy share them, and changing a
		/// style field on one shows on the other.
		/// </summary>
		protected override void CopyCore(ContentControlBase contentControlBase) {
			base.CopyCore(contentControlBase);
			var checkbox = (ContentControlCheckbox)contentControlBase;
			checkbox.Checked = this.Checked;
			checkbox.CheckedStyle = this.CheckedStyle;
			checkbox.UncheckedStyle = this.UncheckedStyle;
		}
	}
	#endregion
}
