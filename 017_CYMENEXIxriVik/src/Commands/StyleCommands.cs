/*
 * Implements commands that open the table style form for the selected table's style or for a newly
 * named style, and delete the selected table style after the user confirms. The shared base holds
 * the target style. It enables a command only when table styles are permitted and the target is
 * set and is not the default table style. The modify and delete commands look up the selection's
 * style once, in their constructors, so the target reflects the selection at that moment. The
 * new-style command ignores the selection and builds a fresh style with the first unused numbered
 * name.
 */
using System;
using System.Text;
using CYMENEX.IxriVik.API.Native;
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.Portable;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	#region ShowTableStyleFormCommandCore
	public abstract class ShowTableStyleFormCommandCore : RichEditMenuItemSimpleCommand {
		/// <summary>
		/// Target style for the form or deletion; null disables the command through
		/// UpdateUIStateCore.
		/// </summary>
		IStyle style;
		public ShowTableStyleFormCommandCore(IRichEditControl control)
			: base(control) {
		}
		public ShowTableStyleFormCommandCore(IRichEditControl control, IStyle style)
			: base(control) {
			this.style = style;
		}
		public override bool ShowsModalDialog { get { return true; } }
		public IStyle Style { get { return style; } set { style = value; } }
		internal virtual DocumentCapability StyleCapability { get { return DocumentModel.DocumentCapabilities.TableStyle; } }
		#region UpdateUIState
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandRestrictionOnEditableControl(state, StyleCapability);
			// Keeps any restriction already applied, then also requires a target that is not the
			// document's default table style.
			state.Enabled = state.Enabled && Style != null && Style != DocumentModel.TableStyles.DefaultItem;
		}
		#endregion
		/// <summary>
		/// Returns a style only when every run from the normalized start to the normalized end,
		/// inclusive, sits in a table cell whose table has the same style object. For example, a
		/// selection across two tables sharing one style returns that style, but one reaching into
		/// text outside a table returns null.
		/// </summary>
		internal TableStyle GetSelectedTableStyle(IRichEditControl control) {
			DocumentModel documentModel = control.InnerControl.DocumentModel;
			RunIndex start = documentModel.Selection.Interval.NormalizedStart.RunIndex;
			RunIndex end = documentModel.Selection.Interval.NormalizedEnd.RunIndex;
			TextRunBase startRun = documentModel.ActivePieceTable.Runs[start];
			Paragraph paragraph = startRun.Paragraph;
			ParagraphIndex paragraphIndex = paragraph.Index;
			TableCell cell = paragraph.GetCell();
			// A start run outside any table means there is no table style to offer.
			if (cell == null)
				return null;
			TableStyle style = cell.Table.TableStyle;
			for (RunIndex i = start; i <= end; i++) {
				TableCell cellFromSelection = documentModel.ActivePieceTable.Runs[i].Paragraph.GetCell();
				// The object casts force a reference comparison, so only the very same style
				// instance counts as a match.
				if (cellFromSelection == null || (object)cellFromSelection.Table.TableStyle != (object)style)
					return null; 
			}
			return style;
	   }
	}
	#endregion
	#region ShowTableStyleFormCommand
	public class ShowTableStyleFormCommand : ShowTableStyleFormCommandCore {
		public ShowTableStyleFormCommand(IRichEditControl control)
			: base(control) {
			// Resolved once at construction; later selection changes do not update Style.
			Style = GetSelectedTableStyle(Control);
		}
		public ShowTableStyleFormCommand(IRichEditControl control, TableStyle style)
			: base(control, style) {
		}
		#region Properties
		[Description("Gets the ID of the ShowTableStyleFormCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ModifyTableStyle; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ShowTableStyleFormCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ModifyTableStyle; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		[Description("Gets the name of the resource image assigned to the command.")]
		public override string ImageName { get { return "ModifyTableStyle"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public new TableStyle Style { get { return (TableStyle)base.Style; } set { base.Style = value; } }
		#endregion
		protected internal override void ExecuteCore() {
			if (Style != null)
				Control.ShowTableStyleForm(Style);
		}
	}
	#endregion
	#region NewTableStyleCommand
	public class NewTableStyleCommand : ShowTableStyleFormCommandCore {
		public NewTableStyleCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.NewTableStyle; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_NewTableStyle; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		[Description("")]
		public override string ImageName { get { return "NewTableStyle"; } }
		#endregion
		/// <summary>
		/// Tries the names Style1, Style2 and so on, up to the current style count, and takes the
		/// first name not found. For example, with three styles where Style1 exists, the new style
		/// is named Style2. Its parent is the default table style.
		/// </summary>
		TableStyle CreateNewTableStyle(IRichEditControl control) {
			TableStyle result = new TableStyle(DocumentModel);
			string baseName = "Style";
			TableStyleCollection styles = DocumentModel.TableStyles;
			for (int i = 1; i <= styles.Count; i++) {
				string name = baseName + i.ToString();
				TableStyle style = styles.GetStyleByName(name);
				if (style == null) {
					result.SetStyleNameCore(name);
					break;
				}
			}
			result.SetParentStyleCore(styles.DefaultItem);
			return result;
		}
		#region UpdateUIState
		/// <summary>
		/// Replaces the base check, so this command needs no selected style and only read-only
		/// restrictions apply.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandRestrictionOnReadOnlyControl(state);
		}
		#endregion
		protected internal override void ExecuteCore() {
			Control.ShowTableStyleForm(CreateNewTableStyle(Control));
		}
	}
	#endregion
	#region DeleteTableStyleCommand
	public class DeleteTableStyleCommand : ShowTableStyleFormCommandCore {
		public DeleteTableStyleCommand(IRichEditControl control)
			: base(control) {
			Style = GetSelectedTableStyle(Control);
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.DeleteTableStyle; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_DeleteTableStyle; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
		[Description("")]
		public override string ImageName { get { return "ClearTableStyle"; } }
		#endregion
		protected internal override void ExecuteCore() {
			// No target style, such as a selection outside a table, makes execution a no-op.
			if (Style == null) return;
			string styleName = Style.StyleName;
			string question = String.Format(IxriVikLocalizer.GetString(IxriVikStringId.Msg_DeleteTableStyleQuestion), styleName);
			// The style is deleted only when the user answers Yes. The question text has the style
			// name inserted into the localized format string.
			if (Control.ShowQuestionMessage(question) == PortableDialogResult.Yes) {
				DocumentModel.TableStyles.Delete((TableStyle)Style);
			}
		}
	}
	#endregion
}
