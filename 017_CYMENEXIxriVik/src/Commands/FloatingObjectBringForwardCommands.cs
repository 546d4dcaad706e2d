/*
 * These commands move the selected floating object up the stacking order, either one step or to
 * the top, and one more command places it in front of the document text. The two z-order commands
 * share a base class. That base looks up the drawing object's container properties once, in the
 * constructor. On execution it finds that object's index in the active piece table's floating
 * object list and hands the list and index to a subclass, which calls ZOrderManager. The
 * in-front-of-text command instead goes through the property-modifier route of
 * ChangeFloatingObjectPropertyCommandBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Printing.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Commands {
	#region FloatingObjectBringForwardCommandBase
	public abstract class FloatingObjectBringForwardCommandBase : FloatingObjectCommandBase {
		/// <summary>
		/// Captured in the constructor and never refreshed, so a command instance keeps acting on
		/// the object that was current when it was created. It stays null if no drawing object run
		/// was found then.
		/// </summary>
		readonly DrawingObjectContainerProperties containerProperties;
		protected FloatingObjectBringForwardCommandBase(IRichEditControl control)
			: base(control) {
			DrawingObjectContainerRun containerRun = GetDrawingObjectRun();
			if (containerRun != null)
				this.containerProperties = containerRun.ContainerProperties;
		}
		protected DrawingObjectContainerProperties ContainerProperties { get { return containerProperties; } }
		/// <summary>
		/// Reads the field without a null check, so it can only be used on a command built while a
		/// drawing object run existed.
		/// </summary>
		protected internal int ZOrder { get { return containerProperties.ZOrder; } }
		/// <summary>
		/// Does nothing when no container properties were captured. Otherwise the list is fetched
		/// fresh on each call. IndexOf returns -1 if the properties are not in it, and that -1 is
		/// passed to ChangeZOrderCore as is.
		/// </summary>
		protected void ChangeZOrder() {
			if (containerProperties == null)
				return;
			List<IZOrderedObject> zOrderedObjects = ActivePieceTable.GetFloatingObjectList();
			int objectIndex = zOrderedObjects.IndexOf(ContainerProperties);
			ChangeZOrderCore(zOrderedObjects, objectIndex);
		}
		/// <summary>
		/// Receives the live list and the object's index; each subclass chooses which ZOrderManager
		/// move to make.
		/// </summary>
		protected abstract void ChangeZOrderCore(IList<IZOrderedObject> objects, int objectIndex);
	}
	#endregion
	#region FloatingObjectBringForwardCommand
	public class FloatingObjectBringForwardCommand : FloatingObjectBringForwardCommandBase {
		public FloatingObjectBringForwardCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FloatingObjectBringForwardCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectBringForward; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectBringForwardDescription; } }
		[Description("Gets the ID of the FloatingObjectBringForwardCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FloatingObjectBringForward; } }
		[Description("Gets the name of the resource image corresponding to FloatingObjectBringForwardCommand.")]
		public override string ImageName { get { return "FloatingObjectBringForward"; } }
		/// <summary>
		/// Ignores the positions and the UI state, since only the captured object is reordered, and
		/// returns None so no change actions are reported for the range.
		/// </summary>
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			ChangeZOrder();
			return DocumentModelChangeActions.None;
		}
		protected override void ChangeZOrderCore(IList<IZOrderedObject> objects, int objectIndex) {
			// Creates a new manager on each call, so nothing is kept between executions.
			ZOrderManager zOrderManager = new ZOrderManager();
			zOrderManager.BringForward(objects, objectIndex);
		}
	}
	#endregion
	#region FloatingObjectBringToFrontCommand
	public class FloatingObjectBringToFrontCommand : FloatingObjectBringForwardCommandBase {
		public FloatingObjectBringToFrontCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FloatingObjectBringToFrontCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectBringToFront; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectBringToFrontDescription; } }
		[Description("Gets the ID of the FloatingObjectBringToFrontCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FloatingObjectBringToFront; } }
		[Description("Gets the name of the resource image corresponding to FloatingObjectBringToFrontCommand.")]
		public override string ImageName { get { return "FloatingObjectBringToFront"; } }
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			ChangeZOrder();
			return DocumentModelChangeActions.None;
		}
		protected override void ChangeZOrderCore(IList<IZOrderedObject> objects, int objectIndex) {
			ZOrderManager zOrderManager = new ZOrderManager();
			zOrderManager.BringToFront(objects, objectIndex);
		}
	}
	#endregion
	#region FloatingObjectBringInFrontOfTextCommand
	/// <summary>
	/// Unlike the two z-order commands, this one applies a bool through a modifier. IsBehindDoc is
	/// fixed at false, and the UI state is not read.
	/// </summary>
	public class FloatingObjectBringInFrontOfTextCommand : ChangeFloatingObjectPropertyCommandBase<bool> {
		public FloatingObjectBringInFrontOfTextCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal bool IsBehindDoc { get { return false; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FloatingObjectBringInFrontOfTextCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectBringInFrontOfText; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectBringInFrontOfTextDescription; } }
		[Description("Gets the ID of the FloatingObjectBringInFrontOfTextCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FloatingObjectBringInFrontOfText; } }
		[Description("Gets the name of the resource image corresponding to FloatingObjectBringInFrontOfTextCommand.")]
		public override string ImageName { get { return "FloatingObjectBringToFrontOfText"; } }
		protected internal override FloatingObjectRunPropertyModifier<bool> CreateModifier(ICommandUIState state) {
			return new FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier(IsBehindDoc);
		}
	}
	#endregion
}
