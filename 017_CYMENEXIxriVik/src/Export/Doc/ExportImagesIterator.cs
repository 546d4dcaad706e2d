/*
 * Numbers pictures as they are written and assigns each one a shape id and a client anchor for its
 * story. SetState switches between the main document and headers/footers. A change of state
 * restarts the picture index at 1, while the two anchor counters keep counting for the life of the
 * iterator. Each WritePictureDescriptor overload builds a descriptor from the current index, shape
 * id and next anchor, writes it, and then advances the index.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Export.Doc {
	public class ExportImagesIterator {
		int currentPictureIndex = 1;
		const uint mainDocumentClientAnchorPrefix = 0x80000000;
		const uint headerClientAnchorPrefix = 0x82000000;
		uint currentMainDocumentAnchor = 0;
		uint currentHeaderAnchor = 0;
		DocContentState state;
		protected int CurrentPictureIndex { get { return currentPictureIndex; } set { currentPictureIndex = value; } }
		/// <summary>
		/// Becomes true once at least one picture has been written since the last state change.
		/// </summary>
		public bool HasPictures { get { return currentPictureIndex > 1; } }
		public void WritePictureDescriptor(BinaryWriter writer, InlinePictureRun run) {
			// Both the shape id and the index are read before WritePictureDescriptorCore
			// increments the index.
			PictureDescriptor descriptor = new PictureDescriptor(run, CalculateCurrentShapeId(), CurrentPictureIndex, CalculateClientAnchor());
			WritePictureDescriptorCore(writer, descriptor);
		}
		public void WritePictureDescriptor(BinaryWriter writer, DrawingObjectContainerRun run, ModelPicture picture) {
			PictureDescriptor descriptor = new PictureDescriptor(run, picture, CalculateCurrentShapeId(), CurrentPictureIndex, CalculateClientAnchor());
			WritePictureDescriptorCore(writer, descriptor);
		}
		public void WritePictureDescriptor(BinaryWriter writer, DrawingObjectContainerRun run, ModelPicture picture, CYMENEX.Office.Utils.OfficeImage image) {
			PictureDescriptor descriptor = new PictureDescriptor(run, picture, image, CalculateCurrentShapeId(), CurrentPictureIndex, CalculateClientAnchor());
			WritePictureDescriptorCore(writer, descriptor);
		}
		void WritePictureDescriptorCore(BinaryWriter writer, PictureDescriptor descriptor) {
			descriptor.Write(writer);
			CurrentPictureIndex++;
		}
		public void SetState(DocContentState state) {
			// Setting the same state again keeps the current numbering.
			if (this.state == state)
				return;
			this.state = state;
			this.CurrentPictureIndex = 1;
		}
		private int CalculateCurrentShapeId() {
			// Example: the first main-document picture has index 1 and gets shape id 1026; the
			// first header/footer picture gets 2049.
			if (state == DocContentState.MainDocument)
				return 1025 + CurrentPictureIndex;
			else if (state == DocContentState.HeadersFootersStory)
				return 2048 + CurrentPictureIndex;
			// Any other content state is reported as an internal error.
			Office.Utils.Exceptions.ThrowInternalException();
			return 0;
		}
		public int CalculateClientAnchor() {
			if (state == DocContentState.MainDocument) {
				// Example: the third main-document anchor is 0x80000002, and the cast turns it
				// into a negative int.
				uint result = mainDocumentClientAnchorPrefix + currentMainDocumentAnchor;
				currentMainDocumentAnchor++;
				return (int)result;
			}
			else if (state == DocContentState.HeadersFootersStory) {
				uint result = headerClientAnchorPrefix + currentHeaderAnchor;
				currentHeaderAnchor++;
				return (int)result;
			}
			else
				return -1;
		}
	}
}
