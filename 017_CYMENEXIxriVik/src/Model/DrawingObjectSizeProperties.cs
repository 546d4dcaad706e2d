/*
 * Exposes a drawing object's size through two indexes, one into the document model's size info
 * cache and one into its size options cache, which the base class resolves as Info and Options.
 * Each setter returns early when the value already matches and its Use flag is set. Otherwise it
 * hands SetPropertyValue a setter for the info field and a setter for the matching Use flag. Clone
 * shares the same indexes and piece table, while CopyFrom passes the source's info and options to
 * the base CopyFromCore.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectSizeProperties
	public class DrawingObjectSizeProperties : IndexBasedObjectB<DrawingObjectSizeInfo, DrawingObjectSizeOptions>, ICloneable<DrawingObjectSizeProperties>, ISupportsCopyFrom<DrawingObjectSizeProperties> {
		public DrawingObjectSizeProperties(PieceTable pieceTable, int infoIndex, int optionsIndex) 
			: base(pieceTable, pieceTable.DocumentModel, infoIndex, optionsIndex) {
		}
		#region Properties
		protected override UniqueItemsCache<DrawingObjectSizeInfo> InfoCache {
			get {
#pragma warning disable 612, 618
				return DocumentModel.Cache.DrawingObjectSizeInfoCache;
#pragma warning restore 612, 618
			}
		}
		protected override UniqueItemsCache<DrawingObjectSizeOptions> OptionsCache {
			get {
#pragma warning disable 612, 618
				return DocumentModel.Cache.DrawingObjectSizeOptionsCache;
#pragma warning restore 612, 618
			}
		}
		public int ExtentWidth {
			get { return Info.ExtentWidth; }
			set {
				// The Use flag is part of this check: a value equal to the stored one but not yet
				// marked as used still goes through, so its flag gets set.
				if (Info.ExtentWidth == value && Options.UseExtentWidth)
					return;
				SetPropertyValue(SetExtentWidthCore, value, SetUseExtentWidthCore);
			}
		}
		void SetExtentWidthCore(DrawingObjectSizeInfo info, int value) {
			info.ExtentWidth = value;
		}
		void SetUseExtentWidthCore(DrawingObjectSizeOptions options, bool value) {
			options.UseExtentWidth = value;
		 }
		public int ExtentHeight {
			get { return Info.ExtentHeight; }
			set {
				if (Info.ExtentHeight == value && Options.UseExtentHeight)
					return;
				SetPropertyValue(SetExtentHeightCore, value, SetUseExtentHeightCore);
			}
		}
		void SetExtentHeightCore(DrawingObjectSizeInfo info, int value) {
			info.ExtentHeight = value;
		}
		void SetUseExtentHeightCore(DrawingObjectSizeOptions options, bool value) {
			options.UseExtentHeight = value;
		}
		public DrawingObjectEffectExtent EffectExtent {
			get { return Info.EffectExtent; }
			set {
				// Same early exit as the other setters, comparing effect extents with the ==
				// operator.
				if (Info.EffectExtent == value && Options.UseEffectExtent)
					return;
				SetPropertyValue(SetEffectExtentCore, value, SetUseEffectExtentCore);
			}
		}
		void SetEffectExtentCore(DrawingObjectSizeInfo info, DrawingObjectEffectExtent value) {
			info.EffectExtent = value;
		}
		void SetUseEffectExtentCore(DrawingObjectSizeOptions options, bool value) {
			options.UseEffectExtent = value;
		}
		#endregion
		#region ICloneable<DrawingObjectSizeProperties> Members
		protected override bool PropertyEquals(IndexBasedObject<DrawingObjectSizeInfo, DrawingObjectSizeOptions> other) {
			Guard.ArgumentNotNull(other, "other");
			// Compares the option masks directly and the infos by value, not the cache indexes.
			return Options.Value == other.Options.Value && Info.Equals(other.Info);
		}
		public DrawingObjectSizeProperties Clone() {
			// The clone points at the same cached info and options entries rather than copying
			// them.
			return new DrawingObjectSizeProperties(PieceTable, InfoIndex, OptionsIndex);
		}
		#endregion
		#region ISupportsCopyFrom<DrawingObjectSizeProperties> Members
		public void CopyFrom(DrawingObjectSizeProperties value) {
			CopyFrom(value.Info, value.Options);
		}
		public void CopyFrom(DrawingObjectSizeInfo info, DrawingObjectSizeOptions options) {
			CopyFromCore(info, options);
		}
		#endregion
		public override int GetHashCode() {
			// Example: an InfoIndex of 3 and an OptionsIndex of 5 give 0x30000 ^ 5, which is
			// 0x30005.
			return (InfoIndex << 16) ^ OptionsIndex;
		}
	}
	#endregion
}
