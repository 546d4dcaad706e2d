/*
 * Picks image index 0 for non-empty display text and 1 for null or empty text, falling back to 0
 * when the image list holds one image. The thread-safe function check passes only for this exact
 * type.
 */
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Skins;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class MemoExEditViewInfo : BlobBaseEditViewInfo {
		#region data editor
		public MemoExEditViewInfo(RepositoryItem item) : base(item) { }
		#endregion
		public override int ImageIndex {
			get {
				int imageOffset = (DisplayText != null && DisplayText.Length != 0 ? 0 : 1);
				if(ImageCollection.GetImageListImageCount(Images) == 1) imageOffset = 0;
				return imageOffset;
			}
		}
		protected override void CalcShowHint() {
			BaseCalcShowHint();
		}
		protected override bool IsTryGetThreadSafeFuncValid {
			get {
				return typeof(MemoExEditViewInfo) == this.GetType();
			}
		}
	}
}
