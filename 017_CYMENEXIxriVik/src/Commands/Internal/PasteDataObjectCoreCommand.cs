/*
 * Builds the ordered list of paste commands for a portable data object, which the constructor
 * wraps in a paste source for the base class. The order depends on PasteFromIE(), and format
 * options gate each format-specific command.
 */
namespace CYMENEX.IxriVik.Commands.Internal {
	using CYMENEX.Office.Commands.Internal;
	using CYMENEX.Office.Internal;
	using CYMENEX.Office.Localization.Internal;
	using CYMENEX.Portable.Input;

	#region PasteDataObjectCoreCommand
	public class PasteDataObjectCoreCommand : PasteSelectionCoreCommand {
		public PasteDataObjectCoreCommand(IRichEditControl control, IPortableDataObject dataObject)
			: base(control, new PortableDataObjectPasteSource(dataObject)) {
		}
		/// <summary>
		/// The casts hold because the constructor supplies a PortableDataObjectPasteSource.
		/// </summary>
		public IPortableDataObject DataObject {
			get { return ((PortableDataObjectPasteSource)PasteSource).DataObject; }
			set { ((PortableDataObjectPasteSource)PasteSource).DataObject = value; }
		}
		protected internal override void CreateCommands() {
			// Added first and unconditionally, before any format option is checked.
			AddCommand(new PasteLoadDocumentFromFileCommand(Control));
			DataFormatOptions formatOptions = DocumentModel.ClipboardFormatOptions;
			// When true, HTML precedes RTF and no rich-edit content command is added; otherwise
			// the order is rich-edit content, RTF, then HTML.
			if (PasteFromIE()) {
				if (formatOptions.CanPasteHtml)
					AddCommand(new PasteHtmlTextFromDragDropCommand(Control));
				if (formatOptions.CanPasteRtf)
					AddCommand(new PasteRtfTextCommand(Control));
			} else {
				AddCommand(new PasteRichEditContentCommand(Control));
				if (formatOptions.CanPasteRtf)
					AddCommand(new PasteRtfTextCommand(Control));
				if (formatOptions.CanPasteHtml)
					AddCommand(new PasteHtmlTextFromDragDropCommand(Control));
			}
			if (formatOptions.CanPastePlainText)
				AddCommand(new PastePlainTextCommand(Control));
			// Both image commands depend only on AllowImage.
			if (formatOptions.AllowImage)
				AddCommand(new PasteImageCommand(Control));
			if (formatOptions.AllowImage)
				AddCommand(new PasteImagesFromFilesCommand(Control));
		}
	}
	#endregion
}
