/*
 * Provides vertical scroll commands that differ only in how they supply the scroll distance
 * through AbsolutePhysicalVerticalOffset. The distance is either a layout-unit offset, a pixel
 * offset converted to layout units, or a model-unit offset converted to layout units and scaled by
 * the active view's zoom. One subclass generates pages before scrolling when the target would pass
 * the end of the generated height. The absolute-position command reuses that path with a delta of
 * zero and a fixed target.
 */
using System;
using System.Diagnostics;
using CYMENEX.Utils.Commands;
using CYMENEX.Office.Layout;
using CYMENEX.Pdf.Drawing;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Layout.Engine.Formatter;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik;

namespace CYMENEX.IxriVik.Commands {
	#region ScrollVerticallyByPhysicalOffsetCommand
	public class ScrollVerticallyByPhysicalOffsetCommand : ScrollVerticallyByPhysicalOffsetCommandBase {
		int physicalOffset;
		public ScrollVerticallyByPhysicalOffsetCommand(IRichEditControl control)
			: base(control) {
			// The default distance is 50 document units, converted once at construction, so later
			// changes to the converter do not alter it unless PhysicalOffset is set again.
			physicalOffset = DocumentModel.LayoutUnitConverter.DocumentsToLayoutUnits(50);
		}
		#region Properties
		[System.ComponentModel.DescriptionAttribute("Gets or sets the scroll distance of the current document view.")]
		public int PhysicalOffset {
			get { return physicalOffset; }
			set { physicalOffset = value; }
		}
		[System.ComponentModel.DescriptionAttribute("Gets the scroll distance applied to the current document view.")]
		public override int AbsolutePhysicalVerticalOffset { get { return PhysicalOffset; } }
		#endregion
	}
	#endregion

	#region ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand
	public class ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand : ScrollVerticallyByPhysicalOffsetCommand {
		public ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// Pages are regenerated only when the target top passes TotalHeight - VisibleHeight + 1.
		/// For example, with TotalHeight 1000 and VisibleHeight 300 the threshold is 701, so a top
		/// of 650 with delta 100 gives 750 and triggers regeneration, while delta 40 gives 690 and
		/// does not.
		/// </summary>
		protected internal override void GeneratePagesToEnsureScrollingSuccessfull(long delta) {
			long newTopInvisibleHeight = CalculateNewTopInvisibleHeight(delta);
			PageViewInfoGenerator generator = View.PageViewInfoGenerator;
			if (newTopInvisibleHeight > generator.TotalHeight - generator.VisibleHeight + 1) {
				// The order is reset, then set the new top, then generate, so the generator
				// already holds the target top when pages are produced.
				View.ResetPages(PageGenerationStrategyType.RunningHeight);
				generator.TopInvisibleHeight = newTopInvisibleHeight;
				View.GeneratePages();
				// This is a debug-only check that generation produced enough height to contain the
				// new top.
				Debug.Assert(newTopInvisibleHeight < generator.TotalHeight);
			}
		}
		/// <summary>
		/// By default the target is the current top plus delta. It is virtual so the absolute
		/// command can ignore delta.
		/// </summary>
		protected internal virtual long CalculateNewTopInvisibleHeight(long delta) {
			return View.PageViewInfoGenerator.TopInvisibleHeight + delta;
		}
	}
	#endregion

	#region ScrollToAbsoluteTopInvisibleHeightPositionCommand
	public class ScrollToAbsoluteTopInvisibleHeightPositionCommand : ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand {
		/// <summary>
		/// This is the absolute target top in the generator's height units. It defaults to 0 until
		/// set.
		/// </summary>
		long newTopInvisibleHeight;
		public ScrollToAbsoluteTopInvisibleHeightPositionCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public long NewTopInvisibleHeight { get { return newTopInvisibleHeight; } set { newTopInvisibleHeight = value; } }
		public long CurrentTopInvisibleHeight { get { return View.PageViewInfoGenerator.TopInvisibleHeight; } }
		#endregion
		protected internal override void ExecuteCore() {
			View.CheckExecutedAtUIThread();
			if (UpdateScrollBarBeforeExecution)
				View.VerticalScrollController.UpdateScrollBar();
			// Delta 0 is passed only to satisfy the signature. The override below returns
			// newTopInvisibleHeight regardless, so pages are generated for the absolute target
			// before the scroll controller moves there.
			GeneratePagesToEnsureScrollingSuccessfull(0);
			View.VerticalScrollController.ScrollToAbsolutePosition(CalculateNewTopInvisibleHeight(0));
			View.OnVerticalScroll();
		}
		protected internal override long CalculateNewTopInvisibleHeight(long delta) {
			return newTopInvisibleHeight;
		}
	}
	#endregion

	#region ScrollVerticallyByPixelOffsetCommand
	public class ScrollVerticallyByPixelOffsetCommand : ScrollVerticallyByPhysicalOffsetCommandBase {
		/// <summary>
		/// The default is a single pixel. It is converted to layout units on every read of
		/// AbsolutePhysicalVerticalOffset.
		/// </summary>
		int pixelOffset = 1;
		public ScrollVerticallyByPixelOffsetCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.DescriptionAttribute("Gets or sets the scroll distance applied to the current document view.")]
		public int PixelOffset {
			get { return pixelOffset; }
			set { pixelOffset = value; }
		}
		[System.ComponentModel.DescriptionAttribute("Gets the scroll distance applied to the current document view.")]
		public override int AbsolutePhysicalVerticalOffset { get { DocumentLayoutUnitConverter converter = DocumentModel.LayoutUnitConverter; return converter.PixelsToLayoutUnits(PixelOffset); } }
		#endregion
	}
	#endregion

	#region ScrollVerticallyByLogicalOffsetCommand
	public class ScrollVerticallyByLogicalOffsetCommand : ScrollVerticallyByPhysicalOffsetCommandBase {
		int logicalOffset;
		public ScrollVerticallyByLogicalOffsetCommand(IRichEditControl control)
			: base(control) {
			// The default is 150 document units expressed in model units. Unlike the other
			// commands it is later converted to layout units and zoomed.
			logicalOffset = DocumentModel.UnitConverter.DocumentsToModelUnits(150);
		}
		#region Properties
		[System.ComponentModel.DescriptionAttribute("Gets or sets the scroll distance for the document model.")]
		public int LogicalOffset {
			get { return logicalOffset; }
			set { logicalOffset = value; }
		}
		[System.ComponentModel.DescriptionAttribute("Gets the scroll distance applied to the current document view.")]
		public override int AbsolutePhysicalVerticalOffset { get { return (int)Math.Round((double)(DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(LogicalOffset) * ActiveView.ZoomFactor)); } }
		#endregion
	}
	#endregion
}
