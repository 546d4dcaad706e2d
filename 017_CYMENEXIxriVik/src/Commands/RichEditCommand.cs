/*
 * Base command classes for the rich edit control that bind localization and image lookup to this
 * assembly and add a menu-item execution wrapper. Image loaders first ask an external image loader
 * service from the inner control, and fall back to the base class resources under the image prefix
 * when that service yields nothing. The menu-item subclass wraps ExecuteCore in begin and end
 * notifications and offers helpers for forced visibility and for collecting selected table cells.
 */
using System.Drawing;
using System.Reflection;
using CYMENEX.Drawing;
using CYMENEX.Office.Core;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Svg;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands.Internal.MailMerge;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Printing;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.IxriVik.Bookmarks;
using CYMENEX.IxriVik.Model.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;

namespace CYMENEX.IxriVik.Commands {
	public abstract class RichEditCommand : RichEditCommandBase<IxriVikStringId> {
		static RichEditCommand() {
			// Runs once, when the type is first used, and discards the returned string.
			IxriVikLocalizer.GetString(IxriVikStringId.Msg_InternalError);
		}
		protected RichEditCommand(IRichEditControl control)
			: base(control) {
		}
		protected override XtraLocalizer<IxriVikStringId> Localizer { get { return IxriVikLocalizer.Active; } }
		protected override string ImageResourcePrefix { get { return "CYMENEX.IxriVik.Images"; } }
		protected override System.Reflection.Assembly ImageResourceAssembly { get { return typeof(RichEditCommand).Assembly; } }
		protected override System.Drawing.Image LoadImage() {
			IExternalResourceImageLoader imagesLoaderService = Control.InnerControl.GetService<IExternalResourceImageLoader>();
			if (imagesLoaderService != null) {
				// A service that reports images unavailable ends the lookup with null, skipping
				// the base class resources.
				if (!imagesLoaderService.ImagesIsAvailable)
					return null;
				System.Drawing.Image result = imagesLoaderService.LoadSmallImage(ImageName);
				if (result != null)
					return result;
			}
			// Reached when there is no service or the service returned no image.
			return base.LoadImage();
		}
		protected override System.Drawing.Image LoadLargeImage() {
			IExternalResourceImageLoader imagesLoaderService = Control.InnerControl.GetService<IExternalResourceImageLoader>();
			if (imagesLoaderService != null) {
				if (!imagesLoaderService.ImagesIsAvailable)
					return null;
				System.Drawing.Image result = imagesLoaderService.LoadLargeImage(ImageName);
				if (result != null)
					return result;
			}
			return base.LoadLargeImage();
		}
		/// <summary>
		/// Unlike the bitmap loaders, this never checks ImagesIsAvailable, so a null from the
		/// service always falls through to the base class resources.
		/// </summary>
		protected override SvgImage LoadSvgImage() {
			IExternalResourceImageLoader imagesLoaderService = Control.InnerControl.GetService<IExternalResourceImageLoader>();
			if (imagesLoaderService != null) {
				SvgImage result = imagesLoaderService.LoadSvgImage(ImageName);
				if (result != null)
					return result;
			}
			return base.LoadSvgImage();
		}
	}
	public abstract class RichEditMenuItemSimpleCommand : RichEditCommand {
		protected RichEditMenuItemSimpleCommand(IRichEditControl control)
			: base(control) {
		}
		public override void ForceExecute(ICommandUIState state) {
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				ExecuteCore();
			}
			finally {
				NotifyEndCommandExecution(state);
			}
		}
		protected internal abstract void ExecuteCore();
		protected internal bool GetForceVisible() {
			// Only menu, ribbon and context menu sources can force visibility, and then only while
			// hidden text is not shown.
			if (CommandSourceType == CommandSourceType.Menu || CommandSourceType == CommandSourceType.Ribbon || CommandSourceType == CommandSourceType.ContextMenu)
				return !DocumentModel.FormattingMarkVisibilityOptions.ShowHiddenText;
			else
				return false;
		}
		protected internal SelectedCellsCollection GetSelectedCellsCollection() {
			// With several selection items, each item is read as a run of cells within one row.
			if (DocumentModel.Selection.Items.Count > 1) {
				CYMENEX.IxriVik.Model.Selection selection = DocumentModel.Selection;
				PieceTable pieceTable = selection.PieceTable;
				SelectedCellsCollection cells = new SelectedCellsCollection();
				for (int i = 0; i < selection.Items.Count; i++) {
					DocumentModelPosition selStart = PositionConverter.ToDocumentModelPosition(pieceTable, selection.Items[i].NormalizedStart);
					TableCell cellStart = pieceTable.Paragraphs[selStart.ParagraphIndex].GetCell();
					// Uses the position just before NormalizedEnd, so the cell holding the item's
					// last character is found.
					DocumentModelPosition selEnd = PositionConverter.ToDocumentModelPosition(pieceTable, selection.Items[i].NormalizedEnd - 1);
					TableCell cellEnd = pieceTable.Paragraphs[selEnd.ParagraphIndex].GetCell();
					// If any item starts or ends outside a table, the whole result is null.
					if (cellStart == null || cellEnd == null)
						return null;
					// Climbs from the start cell through enclosing tables until it reaches the end
					// cell's row; if no enclosing cell lies in that row, the result is null.
					while (cellStart != null && cellStart.Row != cellEnd.Row)
						cellStart = cellStart.Table.ParentCell;
					if (cellStart == null)
						return null;
					// Adds the cells of that row from the start cell's index through the end
					// cell's index.
					cells.AddSelectedCells(cellStart.Row, cellStart.IndexInRow, cellEnd.IndexInRow);
				}
				return cells;
			}
			else {
				// A single item reuses the selection's own cell collection when it has this type,
				// and otherwise gives null.
				if (DocumentModel.Selection.SelectedCells is SelectedCellsCollection)
					return (SelectedCellsCollection)DocumentModel.Selection.SelectedCells;
				return null;
			}
		}
	}
}
