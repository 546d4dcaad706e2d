/*
 * Supplies a tree list cell editor whose hosted control is a PdfCommentEdit, with constructor
 * flags that decide whether its comment and reply panels are shown. PdfAnyControlViewInfo passes
 * the cell's selected and focused states to that control and asks it for the row height at a given
 * width. Clones begin with both panels hidden and get the flags back through Assign.
 */
using System;
using CYMENEX.Accessibility;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.CustomEditor;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraPdfViewer.Native;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Nodes;
namespace CYMENEX.XtraPdfViewer.Controls {
	[DXToolboxItem(false)]
	class PdfRepositoryItemAnyControl : RepositoryItemAnyControl {

		/// <summary>
		/// Both panels start hidden. CreateRepositoryItem uses this constructor, so the flags are
		/// restored afterwards by Assign.
		/// </summary>
		public PdfRepositoryItemAnyControl() : this(false, false) { }
		public PdfRepositoryItemAnyControl(bool reply = false, bool comment = false) {
			PdfCommentEdit pdfCommentEdit = new PdfCommentEdit();
			pdfCommentEdit.ShowCommentPanel = comment;
			pdfCommentEdit.ShowReplyPanel = reply;
			// The inner comment edit inherits this item's look and feel.
			pdfCommentEdit.LookAndFeel.ParentLookAndFeel = this.LookAndFeel;
			this.Control = pdfCommentEdit;
		}
		public PdfCommentEdit PdfCommentEdit {
			// The cast throws if Control has been replaced by something that is not a
			// PdfCommentEdit.
			get { return (PdfCommentEdit)Control; }
		}
		public CustomTreeList TreeList { get; set; }
		protected PdfAnyControl OwnerEdit { get { return base.OwnerEdit as PdfAnyControl; } }

		public sealed override string EditorTypeName { get { return "PdfAnyControl"; } }
		public sealed override Type GetEditorType() { return typeof(PdfAnyControl); }
		public sealed override BaseEdit CreateEditor() { return new PdfAnyControl(); }
		/// <summary>
		/// The new item starts with both panels off. Assign then copies the panel flags from the
		/// source item.
		/// </summary>
		protected sealed override RepositoryItem CreateRepositoryItem() { return new PdfRepositoryItemAnyControl(); }
		public sealed override BaseEditPainter CreatePainter() { return new AnyControlEditPainter(); }
		protected internal override BaseAccessible CreateAccessibleInstance() { return new BaseEditAccessible(this); }
		public override BaseEditViewInfo CreateViewInfo() { return new PdfAnyControlViewInfo(this); }
		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			// The cast throws InvalidCastException if item is a different repository item type.
			PdfRepositoryItemAnyControl pdfRepositoryItemAnyControl = (PdfRepositoryItemAnyControl)item;
			PdfCommentEdit.ShowReplyPanel = pdfRepositoryItemAnyControl.PdfCommentEdit.ShowReplyPanel;
			PdfCommentEdit.ShowCommentPanel = pdfRepositoryItemAnyControl.PdfCommentEdit.ShowCommentPanel;
		}
		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			// DestroyCache runs after the base handler has processed the look-and-feel change.
			DestroyCache();
		}
	}

	class PdfAnyControlViewInfo : AnyControlEditViewInfo, IHeightAdaptable {

		public PdfAnyControlViewInfo(RepositoryItem item) : base(item) { }

		/// <summary>
		/// The value goes to the drawn comment edit before the base property, so the control
		/// renders with the cell's selection state.
		/// </summary>
		public override bool IsCellSelected {
			get { return base.IsCellSelected; }
			set {
				DrawControlInstance.IsCellSelected = value;
				base.IsCellSelected = value;
			}
		}
		public override bool IsGridFocused {
			get { return base.IsGridFocused; }
			set {
				DrawControlInstance.IsGridFocused = value;
				base.IsGridFocused = value;
			}
		}
		/// <summary>
		/// Hides the base property with a typed view of the same instance.
		/// </summary>
		public new PdfCommentEdit DrawControlInstance {
			get { return (PdfCommentEdit)base.DrawControlInstance; }
		}
		/// <summary>
		/// Meets IHeightAdaptable by letting the comment edit measure itself. The row height is
		/// whatever that edit computes for the given width.
		/// </summary>
		public int CalcHeight(GraphicsCache cache, int width) {
			return DrawControlInstance.CalcHeight(cache, width);
		}
	}
}
