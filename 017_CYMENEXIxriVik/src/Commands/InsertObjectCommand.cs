/*
 * Inserts an OLE object that is either linked to a file or embedded from it, and shown either as
 * content or as an icon. The outer command copies its settings and icon onto the core step just
 * before the transaction runs. The core step builds an EmbeddedObject around an OleObject and
 * inserts it at the selection start. Instead of deleting the selection, the command collapses it
 * to its start.
 */
using System.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.Drawing;
using CYMENEX.Drawing.GdiPlus.Internal;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	public class InsertObjectCommand : TransactedInsertObjectCommand {
		public InsertObjectCommand(IRichEditControl control)
			: base(control) {
		}
		public string FileName { get; set; }
		public bool LinkToFile { get; set; }
		public bool DisplayAsIcon { get; set; }
		public string ProgId { get; set; }
		public Image IconImage { get; set; }
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertObject; } }
		protected internal override Command CreateDeleteCommand() {
			return new ShrinkSelectionToStartCommand(Control);
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertObjectCoreCommand(Control);
		}
		protected internal override void ForceExecuteCore(ICommandUIState state) {
			// Settings are copied at execution time onto the core step found at index 1 of
			// Commands, because that step builds the object from them.
			InsertObjectCoreCommand command = (InsertObjectCoreCommand)Commands[1];
			command.FileName = FileName;
			command.LinkToFile = LinkToFile;
			command.DisplayAsIcon = DisplayAsIcon;
			command.ProgId = ProgId;
			// IconImage is wrapped and becomes the core step's InnerImage, which must be non-null
			// for EnsureImageLoaded to succeed.
			command.InnerImage = DocumentModel.CreateImage(GdiPlusImage.Wrap(IconImage));
			base.ForceExecuteCore(state);
		}
	}
	public class InsertObjectCoreCommand : InsertFloatingObjectPictureCoreCommand {
		public InsertObjectCoreCommand(IRichEditControl control)
			: base(control) {
		}
		public string FileName { get; set; }
		public bool LinkToFile { get; set; }
		public bool DisplayAsIcon { get; set; }
		public string ProgId { get; set; }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		protected override DrawingObjectContainerRun InsertRunCore(ModelPicture picture, bool inline) {
			// The run goes in at the selection's normalized start, the point the selection was
			// collapsed to. It is then sized to its drawing object and made inline or floating
			// according to the flag.
			var container = ActivePieceTable.InsertEmbeddedObjectRun(DocumentModel.Selection.NormalizedStart, (EmbeddedObject)picture, false);
			container.SyncSizeWithDrawingObject();
			container.SetInline(inline);
			return container;
		}
		protected override ModelPicture CreateDrawingObject() {
			OleObject oleObject = new OleObject();
			// LinkToFile chooses between a link and an embedded connection, DisplayAsIcon chooses
			// between the icon and content aspects, and ProgId becomes the object type.
			oleObject.ConnectionType = LinkToFile ? OleConnectionType.Link : OleConnectionType.Embedded;
			oleObject.DrawAspect = DisplayAsIcon ? OleObjectDrawAspect.Icon : OleObjectDrawAspect.Content;
			oleObject.Type = ProgId;
			OleObjectContent content = CreateContent();
			oleObject.Content = content;
			EmbeddedObject result = new EmbeddedObject(ActivePieceTable, oleObject);
			// One fresh ID from the document's manager serves both as the object's ID and as input
			// to its generated name, so the two always match.
			int id = DocumentModel.DrawingObjectIdManager.GetId();
			result.NonVisualDrawingProperties.Id = id;
			result.NonVisualDrawingProperties.Name = DrawingObjectNameGenerator.Generate(result, id);
			return result;
		}
		/// <summary>
		/// Nothing is loaded from a file here: the step is ready only once the outer command has
		/// supplied InnerImage.
		/// </summary>
		protected internal override bool EnsureImageLoaded() {
			return InnerImage != null;
		}
		OleObjectContent CreateContent() {
			// A linked object keeps only the file name. An embedded one reads the file and passes
			// the stream together with the file name without its directory.
			if(LinkToFile)
				return new ExternalOleObjectContent(FileName);
			else {
				// A missing or unreadable file makes FileStream throw, which stops creation of the
				// object. The stream is closed when the block ends, so its content must be read
				// before then.
				using(System.IO.FileStream fileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
					return new EmbeddedOleObjectContent(System.IO.Path.GetFileName(FileName), fileStream, false);
				}
			}
		}
	}
}
