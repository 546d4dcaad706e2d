/*
 * Implements commands that set how a selected floating drawing object wraps text: square, tight or
 * through wrapping, or no wrapping with the object placed behind or in front of the text. The base
 * class enables a command only when floating objects are allowed, a drawing object is selected,
 * the selected characters are not protected and the active piece table can hold composite content.
 * Each change builds a property modifier and applies it to the one selected drawing-object run.
 * For the square, tight and through commands, an inline object's on-page corner is captured from
 * the layout first and committed after the change. The behind and in-front commands skip that
 * step. Each command reports itself as checked only when the selected, non-inline object already
 * has its setting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using CYMENEX.Localization.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Mouse;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Localization;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils;
using System.ComponentModel;
using CYMENEX.Drawing;
using Point = System.Drawing.Point;


namespace CYMENEX.IxriVik.Commands {
	public class FloatingObjectZOrderComparer : IComparer<IZOrderedObject> {
		/// <summary>
		/// Orders objects by ascending ZOrder, so sorting with this comparer puts lower values
		/// first.
		/// </summary>
		public int Compare(IZOrderedObject first, IZOrderedObject second) {
			return Comparer<int>.Default.Compare(first.ZOrder, second.ZOrder);
		}
	}
	#region FloatingObjectCommandBase
	public abstract class FloatingObjectCommandBase : SelectionBasedPropertyChangeCommandBase {
		protected FloatingObjectCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected virtual DocumentCapability Capability { get { return DocumentModel.DocumentCapabilities.FloatingObjects; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// The drawing-object-selected flag is passed as an extra condition, so the command is
			// restricted unless the selection is a drawing object.
			ApplyCommandRestrictionOnEditableControl(state, Capability, DocumentModel.Selection.IsDrawingObjectSelected());
			ApplyDocumentProtectionToSelectedCharacters(state);
			// Runs after the restriction checks and can only turn the command off, never back on.
			if (!ActivePieceTable.CanContainCompositeContent())
				state.Enabled = false;
		}
		protected DocumentModelChangeActions ChangeFloatingObjectProperty(FloatingObjectRunPropertyModifierBase modifier, DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			// The selection must cover exactly one position, the single character of the object
			// run. For example, start 10 and end 11 proceeds, while a caret at 10 or a range from
			// 10 to 12 returns without change.
			if (end.LogPosition - start.LogPosition != 1)
				return DocumentModelChangeActions.None;
			// The run at the start position is the object itself; any other run type is left
			// alone.
			DrawingObjectContainerRun run = ActivePieceTable.Runs[start.RunIndex] as DrawingObjectContainerRun;
			if (run == null)
				return DocumentModelChangeActions.None;
			modifier.ModifyFloatingObjectRun(run, start.RunIndex);
			// Returns None whether or not the modifier was applied, so callers get no extra change
			// actions from this path.
			return DocumentModelChangeActions.None;
		}
		protected DrawingObjectContainerRun GetDrawingObjectRun() {
			// Uses the normalized start, so the result does not depend on the direction of the
			// selection; it is null when that run is not a drawing-object container.
			return ActivePieceTable.Runs[DocumentModel.Selection.Interval.NormalizedStart.RunIndex] as DrawingObjectContainerRun;
		}
	}
	#endregion
	#region ChangeFloatingObjectPropertyCommandBase<T>
	public abstract class ChangeFloatingObjectPropertyCommandBase<T> : FloatingObjectCommandBase {
		protected ChangeFloatingObjectPropertyCommandBase(IRichEditControl control)
			: base(control) {
		}
		#region ChangeProperty
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			// Built before the property changes, because it must read the object's current layout
			// box while the old layout still exists.
			FloatingObjectLayoutModifier keepPositionModifier = CreateKeepPositionModifier(start);
			FloatingObjectRunPropertyModifier<T> modifier = CreateModifier(state);
			DocumentModelChangeActions result = ChangeFloatingObjectProperty(modifier, start, end, state);
			// Only inline objects get a keep-position modifier; for all others this step is
			// skipped.
			if (keepPositionModifier != null)
				keepPositionModifier.CommitCore(start.LogPosition);
			return result; ;
		}
		/// <summary>
		/// Returns null unless the run is an inline drawing object whose layout position resolves
		/// to box detail and whose box is a DrawingObjectBox. The old corner is set to Point.Empty
		/// and the current corner to the box's location on the page. MinAffectedRunIndex is set to
		/// zero.
		/// </summary>
		FloatingObjectLayoutModifier CreateKeepPositionModifier(DocumentModelPosition start) {
			DrawingObjectContainerRun run = ActivePieceTable.Runs[start.RunIndex] as DrawingObjectContainerRun;
			if (run == null || !run.Inline)
				return null;
			DocumentLayoutPosition position = ActiveView.SelectionLayout.CreateDocumentLayoutPosition(start.LogPosition);
			// Update fails when the position cannot be found in the current page layout; the
			// object then gets no position handling.
			if (!position.Update(ActiveView.DocumentLayout.Pages, DocumentLayoutDetailsLevel.Box))
				return null;
			DrawingObjectBox drawingObjectBox = position.Box as DrawingObjectBox;
			if (drawingObjectBox == null)
				return null;
			FloatingObjectLayoutModifier result = new FloatingObjectLayoutModifier(Control, run, start.RunIndex);
			result.OldTopLeftCorner = Point.Empty;
			result.CurrentTopLeftCorner = drawingObjectBox.Bounds.Location;
			result.MinAffectedRunIndex = RunIndex.Zero;
			return result;
		}
		#endregion
		protected internal abstract FloatingObjectRunPropertyModifier<T> CreateModifier(ICommandUIState state);
		/// <summary>
		/// Builds a modifier from a default UI state only to read the value back, using the run at
		/// the selection's normalized start. Returns false with default(T) when that run is not a
		/// drawing object.
		/// </summary>
		protected internal virtual bool GetCurrentPropertyValue(out T value) {
			FloatingObjectRunPropertyModifier<T> modifier = CreateModifier(CreateDefaultCommandUIState());
			DrawingObjectContainerRun run = ActivePieceTable.Runs[DocumentModel.Selection.Interval.NormalizedStart.RunIndex] as DrawingObjectContainerRun;
			if (run != null) {
				value = modifier.GetFloatingObjectValue(run);
				return true;
			}
			else {
				value = default(T);
				return false;
			}
		}
	}
	#endregion
	#region ChangeFloatingObjectTextWrapTypeCommandBase
	public abstract class ChangeFloatingObjectTextWrapTypeCommandBase : ChangeFloatingObjectPropertyCommandBase<DrawingObjectTextWrapType> {
		protected ChangeFloatingObjectTextWrapTypeCommandBase(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// Each concrete wrap command supplies the one wrap type that its modifier applies and that
		/// IsChecked compares against.
		/// </summary>
		protected internal abstract DrawingObjectTextWrapType TextWrapType { get; }
		protected internal override FloatingObjectRunPropertyModifier<DrawingObjectTextWrapType> CreateModifier(ICommandUIState state) {
			return new FloatingObjectRunTextWrapTypeModifier(TextWrapType);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Checked is computed after the base has set Enabled, because IsChecked reads that
			// flag.
			state.Checked = IsChecked(state);
		}
		/// <summary>
		/// True only when the command is enabled, the run at the selection start is a drawing
		/// object, its wrap type equals this command's type and it is not inline. An inline object
		/// never shows any wrap command as checked.
		/// </summary>
		protected virtual bool IsChecked(ICommandUIState state) {
			if (!state.Enabled)
				return false;
			FloatingObjectRunPropertyModifier<DrawingObjectTextWrapType> modifier = CreateModifier(state);
			DrawingObjectContainerRun run = GetDrawingObjectRun();
			if (run == null)
				return false;
			return modifier.GetFloatingObjectValue(run) == TextWrapType && !run.Inline;
		}
	}
	#endregion
	#region SetFloatingObjectSquareTextWrapTypeCommand
	public class SetFloatingObjectSquareTextWrapTypeCommand : ChangeFloatingObjectTextWrapTypeCommandBase {
		public SetFloatingObjectSquareTextWrapTypeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetFloatingObjectSquareTextWrapTypeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectSquareTextWrapType; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectSquareTextWrapTypeCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectSquareTextWrapType; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectSquareTextWrapTypeDescription; } }
		[Description("Gets the name of the resource image corresponding to SetFloatingObjectSquareTextWrapTypeCommand.")]
		public override string ImageName { get { return "TextWrapSquare"; } }
		#endregion
		/// <summary>
		/// Square is the value passed to the modifier and compared in IsChecked.
		/// </summary>
		protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
	}
	#endregion
	#region SetFloatingObjectBehindTextWrapTypeCommand
	public class SetFloatingObjectBehindTextWrapTypeCommand : ChangeFloatingObjectPropertyCommandBase<bool> {
		public SetFloatingObjectBehindTextWrapTypeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetFloatingObjectBehindTextWrapTypeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectBehindTextWrapType; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectBehindTextWrapTypeCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBehindTextWrapType; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBehindTextWrapTypeDescription; } }
		[Description("Gets the name of the resource image corresponding to SetFloatingObjectBehindTextWrapTypeCommand.")]
		public override string ImageName { get { return "TextWrapBehind"; } }
		#endregion
		/// <summary>
		/// True is handed to the modifier, which marks the object as lying behind the text.
		/// </summary>
		protected internal bool IsBehindDoc { get { return true; } }
		/// <summary>
		/// Overrides the base ChangeProperty and applies the modifier directly, so no keep-position
		/// step runs for inline objects.
		/// </summary>
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			FloatingObjectRunPropertyModifier<bool> modifier = CreateModifier(state);
			return ChangeFloatingObjectProperty(modifier, start, end, state);
		}
		protected internal override FloatingObjectRunPropertyModifier<bool> CreateModifier(ICommandUIState state) {
			return new FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier(IsBehindDoc);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			state.Checked = IsChecked(state);
		}
		protected virtual bool IsChecked(ICommandUIState state) {
			if (!state.Enabled)
				return false;
			FloatingObjectRunPropertyModifier<bool> modifier = CreateModifier(state);
			DrawingObjectContainerRun run = GetDrawingObjectRun();
			if (run == null)
				return false;
			// Behind-text means the behind flag is set, the wrap type is None and the object is
			// not inline. The in-front command checks the same wrap type with the flag cleared, so
			// at most one of the two is checked.
			return modifier.GetFloatingObjectValue(run) && run.TextWrap.Type == DrawingObjectTextWrapType.None && !run.Inline;
		}
	}
	#endregion
	#region SetFloatingObjectInFrontOfTextWrapTypeCommand
	public class SetFloatingObjectInFrontOfTextWrapTypeCommand : ChangeFloatingObjectPropertyCommandBase<bool> {
		public SetFloatingObjectInFrontOfTextWrapTypeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetFloatingObjectInFrontOfTextWrapTypeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectInFrontOfTextWrapType; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectInFrontOfTextWrapTypeCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectInFrontOfTextWrapType; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectInFrontOfTextWrapTypeDescription; } }
		[Description("Gets the name of the resource image corresponding to SetFloatingObjectInFrontOfTextWrapTypeCommand.")]
		public override string ImageName { get { return "TextWrapInFrontOfText"; } }
		#endregion
		/// <summary>
		/// False is handed to the same modifier type the behind command uses. The flag is the only
		/// difference between the two commands.
		/// </summary>
		protected internal bool IsBehindDoc { get { return false; } }
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			FloatingObjectRunPropertyModifier<bool> modifier = CreateModifier(state);
			// As with the behind command, the keep-position step of the base ChangeProperty is
			// bypassed.
			DocumentModelChangeActions result = ChangeFloatingObjectProperty(modifier, start, end, state);
			return result;
		}
		protected internal override FloatingObjectRunPropertyModifier<bool> CreateModifier(ICommandUIState state) {
			return new FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier(IsBehindDoc);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			state.Checked = IsChecked(state);
		}
		protected virtual bool IsChecked(ICommandUIState state) {
			if (!state.Enabled)
				return false;
			FloatingObjectRunPropertyModifier<bool> modifier = CreateModifier(state);
			DrawingObjectContainerRun run = GetDrawingObjectRun();
			if (run == null)
				return false;
			// The exact inverse of the behind-text test on the flag, with the same None wrap type
			// and non-inline conditions.
			return !modifier.GetFloatingObjectValue(run) && run.TextWrap.Type == DrawingObjectTextWrapType.None && !run.Inline;
		}
	}
	#endregion
	#region SetFloatingObjectThroughTextWrapTypeCommand
	public class SetFloatingObjectThroughTextWrapTypeCommand : ChangeFloatingObjectTextWrapTypeCommandBase {
		public SetFloatingObjectThroughTextWrapTypeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetFloatingObjectThroughTextWrapTypeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectThroughTextWrapType; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectThroughTextWrapTypeCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectThroughTextWrapType; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectThroughTextWrapTypeDescription; } }
		[Description("Gets the name of the resource image corresponding to SetFloatingObjectThroughTextWrapTypeCommand.")]
		public override string ImageName { get { return "TextWrapThrough"; } }
		#endregion
		/// <summary>
		/// Through is the value passed to the modifier and compared in IsChecked.
		/// </summary>
		protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Through; } }
	}
	#endregion
	#region SetFloatingObjectTightTextWrapTypeCommand
	public class SetFloatingObjectTightTextWrapTypeCommand : ChangeFloatingObjectTextWrapTypeCommandBase {
		public SetFloatingObjectTightTextWrapTypeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetFloatingObjectTightTextWrapTypeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectTightTextWrapType; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectTightTextWrapTypeCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTightTextWrapType; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTightTextWrapTypeDescription; } }
		[Description("Gets the name of the resource image corresponding to SetFloatingObjectTightTextWrapTypeCommand.")]
		public override string ImageName { get { return "TextWrapTight"; } }
		#endregion
		/// <summary>
		/// Tight is the value passed to the modifier and compared in IsChecked.
		/// </summary>
		protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Tight; } }
	}
	#endregion
}
