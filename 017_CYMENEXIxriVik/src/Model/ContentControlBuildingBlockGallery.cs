/*
 * Content control for a building block gallery that carries gallery, category and uniqueness
 * settings plus a separate end formatting. Copy creates the control on the target piece table,
 * registers it with the copy manager, then copies the settings.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	#region ContentControlBuildingBlockGallery

	public class ContentControlBuildingBlockGallery : ContentControlBase {

		public ContentControlBuildingBlockGallery(PieceTable pieceTable) : base(pieceTable) { }

		public string DocPartGallery { get; set; }
		public string DocPartCategory { get; set; }
		public bool DocPartUnique { get; set; }
		public CharacterFormattingBase CharacterEndFormatting { get; set; }

		public override ContentControlType Type {
			get { return ContentControlType.BuildingBlockGallery; }
		}

		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}
		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControlBuildingBlockGallery = new ContentControlBuildingBlockGallery(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(contentControlBuildingBlockGallery);
			CopyCore(contentControlBuildingBlockGallery);
			return contentControlBuildingBlockGallery;
		}
		/// <summary>
		/// End formatting is rebuilt on the clone's piece table, not shared; when the source has
		/// none, the clone's stays unset.
		/// </summary>
		protected override void CopyCore(ContentControlBase contentControlBase) {
			base.CopyCore(contentControlBase);
			var clone = (ContentControlBuildingBlockGallery)contentControlBase;
			clone.DocPartGallery = DocPartGallery;
			clone.DocPartCategory = DocPartCategory;
			clone.DocPartUnique = DocPartUnique;
			if (CharacterEndFormatting != null) {
				clone.CharacterEndFormatting = new CharacterFormattingBase(clone.PieceTable);
				clone.CharacterEndFormatting.CopyFrom(CharacterEndFormatting);
			}

		}
	}
	#endregion
}
