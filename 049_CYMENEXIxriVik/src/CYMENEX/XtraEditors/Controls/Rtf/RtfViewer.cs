/*
 * Keeps an off-screen document model for a rich-text repository item and loads it lazily from an
 * edit value, formatting it through a VirtualDocumentPrinter for measuring and painting. Setting
 * EditValue only stores the value and clears IsReady, which also clears the printer's
 * IsFormatPerformed flag. Loading waits until CheckReady runs. CheckReady reinitializes the model,
 * rebuilds the importer and printer, converts the value with a converter chosen by the repository
 * item, reapplies the stored appearance and marks the viewer ready.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Import.Rtf;
using AppearanceObject = CYMENEX.Utils.AppearanceObject;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraEditors.Controls.Rtf
{
	public class RtfViewer : IDisposable
	{
		private AppearanceObject appearance;
		private DocumentModel documentModel;
		private RtfImporter importer;
		private VirtualDocumentPrinter printer;
		private bool isReady;
		private object editValue;
		private readonly RepositoryItemRichTextEdit repositoryItem;
		public RtfViewer(RepositoryItemRichTextEdit repositoryItem)
		{
			Guard.ArgumentNotNull(repositoryItem, "repositoryItem");
			this.repositoryItem = repositoryItem;
			this.documentModel = repositoryItem.CreateDocumentModel();
			CreateSubsidiaryElements();
		}
		#region Properties
		public bool IsReady
		{
			get { return this.isReady; }
			set
			{
				this.isReady = value;
				if (!this.isReady)
					this.printer.IsFormatPerformed = false;
			}
		}
		public DocumentModel DocumentModel { get { return this.documentModel; } }
		public VirtualDocumentPrinter Printer { get { return this.printer; } }
		public object EditValue
		{
			get { return this.editValue; }
			set
			{
				// DBNull is mapped to null, so database nulls and plain nulls both leave the
				// document empty.
				if (value == System.DBNull.Value)
					value = null;
				// == on object compares references, so a different string instance with the same
				// text still counts as a change and causes a reload.
				if (this.EditValue == value)
					return;
				this.editValue = value;
				this.IsReady = false;
			}
		}
		protected internal RepositoryItemRichTextEdit RepositoryItem { get { return this.repositoryItem; } }
		#endregion
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (printer != null)
				{
					printer.Dispose();
					printer = null;
				}
				if (importer != null)
				{
					importer.Dispose();
					importer = null;
				}
				if (documentModel != null)
				{
					documentModel.Dispose();
					documentModel = null;
				}
			}
		}
		public void Dispose()
		{
			Dispose(true);
		}
		/// <summary>
		/// The printer and importer are disposed before the model is reinitialized, and new ones
		/// are then built against that same model. This relies on them existing, so Clear is not
		/// meant to run after Dispose.
		/// </summary>
		public void Clear()
		{
			this.IsReady = false;
			this.printer.Dispose();
			this.importer.Dispose();
			this.DocumentModel.Reinitialize();
			CreateSubsidiaryElements();
		}
		private void CreateSubsidiaryElements()
		{
			this.importer = new RtfImporter(this.DocumentModel, new RtfDocumentImporterOptions());
			this.printer = new VirtualDocumentPrinter(this.DocumentModel);
		}
		/// <summary>
		/// For a null EditValue the viewer stays not ready after clearing, so each later call
		/// clears again.
		/// </summary>
		public void CheckReady()
		{
			if (this.IsReady)
				return;
			Clear();
			if (this.EditValue == null)
				return;
			LoadContent(this.EditValue);
		}
		/// <summary>
		/// The content is loaded first so the printer measures the current value, not stale
		/// content.
		/// </summary>
		public int GetEditorHeight(Graphics graphics, int width, int maxHeight, float scaleFactor)
		{
			CheckReady();
			return Printer.GetEditorHeight(graphics, width, maxHeight, scaleFactor);
		}
		#region Load
		protected void LoadContent(object value)
		{
			LoadContentCore(value);
			// Uses the last appearance passed to ApplyAppearance; while none has been given it is
			// null and nothing is applied.
			ApplyAppearance(this.appearance);
			IsReady = true;
		}
		protected void LoadContentCore(object content)
		{
			EditValueToDocumentModelConverter converter = RepositoryItem.CreateEditValueToDocumentModelConverter(content);
			converter.ConvertToDocumentModel(DocumentModel, content);
		}
		#endregion
		/// <summary>
		/// Stores the appearance for later reloads and writes the font and fore color into the
		/// character properties of character style 0.
		/// </summary>
		protected internal void ApplyAppearance(AppearanceObject appearance)
		{
			if (appearance == null)
				return;
			this.appearance = appearance;
			CharacterProperties cp = DocumentModel.CharacterStyles[0].CharacterProperties;
			if (ShouldApplyFont())
				CharacterPropertiesFontAssignmentHelper.AssignFont(DocumentModel, cp, SystemDrawingConverter.CreateDXFont(appearance.Font), true);
			if (ShouldApplyForeColor())
				cp.ForeColorIndex = ColorModelInfo.GetColorIndex(DocumentModel.Cache.ColorModelInfoCache, appearance.ForeColor);
		}
		#region ShouldApply
		/// <summary>
		/// Auto, Control and any unlisted value apply the control's color; only Document keeps the
		/// document's own color.
		/// </summary>
		protected internal virtual bool ShouldApplyForeColor()
		{
			switch (RepositoryItem.OptionsBehavior.ForeColorSource)
			{
				default:
				case RichEditBaseValueSource.Auto:
				case RichEditBaseValueSource.Control:
					return true;
				case RichEditBaseValueSource.Document:
					return false;
			}
		}
		/// <summary>
		/// Follows the same rule as ShouldApplyForeColor: only Document leaves the document's font
		/// in place.
		/// </summary>
		protected internal virtual bool ShouldApplyFont()
		{
			switch (RepositoryItem.OptionsBehavior.FontSource)
			{
				default:
				case RichEditBaseValueSource.Auto:
				case RichEditBaseValueSource.Control:
					return true;
				case RichEditBaseValueSource.Document:
					return false;
			}
		}
		#endregion
	}
}
