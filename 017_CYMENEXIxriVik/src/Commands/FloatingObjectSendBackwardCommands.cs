/*
 * These commands move the selected floating object down the stacking order, either one step or to
 * the bottom, and one more command places it behind the document text. The two z-order commands
 * share a base class. That base captures the drawing object's container properties when the
 * command is constructed. On execution it locates them in the active piece table's floating object
 * list and passes the list and index to a subclass, which calls ZOrderManager. The behind-text
 * command instead sets a bool through a modifier from ChangeFloatingObjectPropertyCommandBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.Printing.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Commands {
	#region FloatingObjectSendBackwardCommandBase
	public abstract class FloatingObjectSendBackwardCommandBase : FloatingObjectCommandBase {
		#region Fields
		/// <summary>
		/// Set only in the constructor and left null when GetDrawingObjectRun returns null, so the
		/// command remembers the object selected at creation time, not at execution time.
		/// </summary>
		readonly DrawingObjectContainerProperties containerProperties;
		#endregion
		protected FloatingObjectSendBackwardCommandBase(IRichEditControl control)
			: base(control) {
			DrawingObjectContainerRun containerRun = GetDrawingObjectRun();
			if (containerRun != null)
				this.containerProperties = containerRun.ContainerProperties;
		}
		protected DrawingObjectContainerProperties ContainerPropoerties { get { return containerProperties; } }
		/// <summary>
		/// Dereferences the field directly, so it needs a command constructed while a drawing
		/// object run was available.
		/// </summary>
		protected internal int ZOrder { get { return containerProperties.ZOrder; } }
		/// <summary>
		/// Returns early when nothing was captured. The floating object list is re-read on every
		/// call. An object missing from it gives index -1, which goes on to ChangeZOrderCore
		/// unchanged.
		/// </summary>
		protected void ChangeZOrder() {
			if (ContainerPropoerties == null)
				return;
			List<IZOrderedObject> zOrderedObjects = ActivePieceTable.GetFloatingObjectList();
			int objectIndex = zOrderedObjects.IndexOf(ContainerPropoerties);
			ChangeZOrderCore(zOrderedObjects, objectIndex);
		}
		/// <summary>
		/// Subclasses reorder the given list in place through ZOrderManager, using the index
		/// computed in ChangeZOrder.
		/// </summary>
		protected abstract void ChangeZOrderCore(IList<IZOrderedObject> objects, int objectIndex);
	}
	#endregion
	#region FloatingObjectSendBackwardCommand
	public class FloatingObjectSendBackwardCommand : FloatingObjectSendBackwardCommandBase {
		public FloatingObjectSendBackwardCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FloatingObjectSendBackwardCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectSendBackward; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectSendBackwardDescription; } }
		[Description("Gets the ID of the FloatingObjectSendBackwardCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FloatingObjectSendBackward; } }
		[Description("Gets the name of the resource image corresponding to FloatingObjectSendBackwardCommand.")]
		public override string ImageName { get { return "FloatingObjectSendBackward"; } }
		/// <summary>
		/// The range and state arguments play no part; the captured object is reordered and None is
		/// returned, so no change actions are reported.
		/// </summary>
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
            ChangeZOrder();
			return DocumentModelChangeActions.None;
		}
		protected override void ChangeZOrderCore(IList<IZOrderedObject> objects, int objectIndex) {
			// A fresh manager per execution, holding no state across calls.
			ZOrderManager zOrderManager = new ZOrderManager();
			zOrderManager.SendBackward(objects, objectIndex);
		}
	}
	#endregion
	#region FloatingObjectSendToBackCommand
	public class FloatingObjectSendToBackCommand : FloatingObjectSendBackwardCommandBase {
		public FloatingObjectSendToBackCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FloatingObjectSendToBackCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectSendToBack; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectSendToBackDescription; } }
		[Description("Gets the ID of the FloatingObjectSendToBackCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FloatingObjectSendToBack; } }
		[Description("Gets the name of the resource image corresponding to FloatingObjectSendToBackCommand.")]
		public override string ImageName { get { return "FloatingObjectSendToBack"; } }
		protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
            ChangeZOrder();
			return DocumentModelChangeActions.None;
		}
		protected override void ChangeZOrderCore(IList<IZOrderedObject> objects, int objectIndex) {
			// Same shape as SendBackward, but calls SendToBack with the same list and index.
			ZOrderManager zOrderManager = new ZOrderManager();
			zOrderManager.SendToBack(objects, objectIndex);
		}
	}
	#endregion
	#region FloatingObjectSendBehindTextCommand
	/// <summary>
	/// Uses a modifier rather than the z-order list. IsBehindDoc is fixed at true and handed to the
	/// same modifier type the in-front-of-text command uses, which there receives false.
	/// </summary>
	public class FloatingObjectSendBehindTextCommand : ChangeFloatingObjectPropertyCommandBase<bool> {
		public FloatingObjectSendBehindTextCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal bool IsBehindDoc { get { return true; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FloatingObjectSendBehindTextCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectSendBehindText; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FloatingObjectSendBehindTextDescription; } }
		[Description("Gets the ID of the FloatingObjectSendBehindTextCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FloatingObjectSendBehindText; } }
		[Description("Gets the name of the resource image corresponding to FloatingObjectSendBehindTextCommand.")]
		public override string ImageName { get { return "FloatingObjectSendBehindText"; } }
		protected internal override FloatingObjectRunPropertyModifier<bool> CreateModifier(ICommandUIState state) {
			return new FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier(IsBehindDoc);
		}
	}
	#endregion
}
