/*
 * Paints scheduler buttons from skin elements. Derived painters name the skin element for a
 * button, a default element used when that one is null, and how a glyph strip maps to a button's
 * images. Bounds come from the base calculation and are widened to the skin background's minimum
 * size. For DefaultSchedulerButton instances, glyphs are rebuilt on each call. The button's
 * previous ImageCollection and its images are disposed, and the element's glyph strip is cut into
 * frames and passed to GetSkinnedGlyphs. When the element has no glyph, images are loaded from
 * tab, common or editor skins according to the button type.
 */
using System;
using System.Drawing;
using CYMENEX;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Buttons;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerButtonSkinPainterBase
	public abstract class SchedulerButtonSkinPainterBase : BaseButtonSkinPainter {
		protected abstract SkinElement GetButtonSkinElement();
		protected abstract SkinElement GetButtonSkinElement(IBaseButton button);
		protected abstract SkinElement GetDefaultButtonSkinElement();
		protected abstract ImageCollection GetSkinnedGlyphs(ImageCollection images, IBaseButton button);
		protected SchedulerButtonSkinPainterBase(bool isRightToLeft, UserLookAndFeel provider)
			: base(provider) {
			this.LookAndFeel = provider;
			this.isRightToLeft = isRightToLeft;
		}
		/// <summary>
		/// Set once in the constructor and copied into each background SkinElementInfo, so the skin
		/// is drawn mirrored when true.
		/// </summary>
		bool isRightToLeft;
		internal bool IsRightToLeft { get { return isRightToLeft; } }
		protected UserLookAndFeel LookAndFeel { get; }
		/// <summary>
		/// Keeps the base location and only grows the size. For example, a base result of 10x12
		/// with a skin minimum of 16x16 becomes 16x16, while 20x20 stays 20x20.
		/// </summary>
		public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) {
			Rectangle result = base.CalcBoundsByClientRectangle(e, client);
			Size minSize = Size.Empty;
			SkinElement skinBackground = GetBackground(e);
			if (skinBackground != null)
				minSize = skinBackground.Size.MinSize;
			return CheckMinSize(result, minSize);
		}
		/// <summary>
		/// Wraps the button in a BaseButtonInfo so the element chosen for that specific button is
		/// used, then returns that element's horizontal offset.
		/// </summary>
		internal int GetButtonHorizontalOffset(IBaseButton button) {
			var info = new BaseButtonInfo(button, false);
			return GetBackground(info).Offset.Offset.X;
		}
		protected sealed override SkinElement GetBackground() {
			return GetButtonSkinElement() ?? GetDefaultButtonSkinElement();
		}
		/// <summary>
		/// Expects a BaseButtonInfo, because the per-button element is looked up from its Button.
		/// </summary>
		protected override SkinElement GetBackground(ObjectInfoArgs e) {
			var info = e as BaseButtonInfo;
			return GetButtonSkinElement(info.Button) ?? GetDefaultButtonSkinElement();
		}
		protected override ImageCollection GetGlyphs(IBaseButton button) {
			if (!(button is DefaultSchedulerButton))
				return base.GetGlyphs(button);
			if (button.Properties.Glyphs != null && button.Properties.Glyphs is ImageCollection) {
				ImageCollection ic = button.Properties.Glyphs as ImageCollection;
				foreach (Image img in ic.Images)
					img.Dispose();
				ic.Dispose();
			}
			// The source collection is disposed when this block exits, so GetSkinnedGlyphs builds
			// its own collection rather than returning the one it receives.
			using(ImageCollection source = GetSchedulerSkinButtonImages(button)) {
				if (source == null)
					return GetGlyphsFromDefaultImages(button);
				return GetSkinnedGlyphs(source, button);
			}			
		}		
		/// <summary>
		/// Turns off glyph drawing and clears the image index, so this pass draws only the skinned
		/// background in the button's current state.
		/// </summary>
		protected override void DrawStandartBackground(GraphicsCache cache, BaseButtonInfo info) {
			SkinElementInfo ei = new SkinElementInfo(GetBackground(info), info.Bounds);
			ei.RightToLeft = IsRightToLeft;
			ei.AllowDrawGlyph = false;
			ei.ImageIndex = -1;
			ei.State = info.State;
			if (info.State != ObjectState.Normal)
				ei.ImageIndex = -1;
			ObjectPainter.DrawObject(cache, GetBackgroundSkinElementPainter(), ei);
		}
		Rectangle CheckMinSize(Rectangle client, Size minSize) {
			var newSize = new Size(Math.Max(client.Size.Width, minSize.Width), Math.Max(client.Size.Height, minSize.Height));
			client.Size = newSize;
			return client;
		}
		/// <summary>
		/// Returns null when the button has no element or the glyph has no frames, which sends
		/// GetGlyphs to the default images. For example, a horizontal 64x16 strip with ImageCount 4
		/// gives an ImageSize of 16x16 and four frames. The element is read under ForcedScaleFactor
		/// for the duration of the block.
		/// </summary>
		ImageCollection GetSchedulerSkinButtonImages(IBaseButton button) {
			var skinBackground = GetButtonSkinElement(button);
			if (skinBackground == null)
				return null;
			using (SafeForcedSkinElementDpiChange.Create(skinBackground, ForcedScaleFactor, false)) {
				SkinImage skinGlyph = skinBackground.Glyph;
				if ((skinGlyph?.ImageCount ?? 0) == 0)
					return null;
				var result = new ImageCollection();
				if (skinGlyph.Layout == SkinImageLayout.Vertical) {
					result.ImageSize = new Size(skinGlyph.Image.Width, skinGlyph.Image.Height / skinGlyph.ImageCount);
					result.Images.AddImageStripVertical(skinGlyph.Image);
				}
				else {
					result.ImageSize = new Size(skinGlyph.Image.Width / skinGlyph.ImageCount, skinGlyph.Image.Height);
					result.Images.AddImageStrip(skinGlyph.Image);
				}
				return result;
			}
		}
		/// <summary>
		/// Uses the element's Glyph, or its Image when there is no Glyph, and appends frames
		/// startIndex through startIndex+imageCount-1 to targetImages. Returns false only when
		/// neither image exists. For example, a vertical 16x48 strip with ImageCount 3, startIndex
		/// 1 and imageCount 1 appends the 16x16 frame in row 1.
		/// </summary>
		bool LoadImages(ImageCollection targetImages, SkinElement skinElement, int startIndex, int imageCount) {
			using (SafeForcedSkinElementDpiChange.Create(skinElement, ForcedScaleFactor, false)) {
				var skinGlyph = skinElement?.Glyph ?? skinElement?.Image;
				if (skinGlyph == null)
					return false;
				bool imageStripVertical = skinGlyph.Layout == SkinImageLayout.Vertical;
				for (int i = startIndex; i < startIndex + imageCount; i++) {
					int itemWidth, itemHeight;
					Image img;
					if (imageStripVertical) {
						itemWidth = skinGlyph.Image.Width;
						itemHeight = skinGlyph.Image.Height / skinGlyph.ImageCount;
						img = targetImages.Images.GetImageFromCollection(skinGlyph.Image, itemWidth, itemHeight, 0, i);
					}
					else {
						itemWidth = skinGlyph.Image.Width / skinGlyph.ImageCount;
						itemHeight = skinGlyph.Image.Height;
						img = targetImages.Images.GetImageFromCollection(skinGlyph.Image, itemWidth, itemHeight, i, 0);
					}
					targetImages.ImageSize = new Size(itemWidth, itemHeight);
					targetImages.AddImage(img);
				}
			}
			return true;
		}
		/// <summary>
		/// A close button takes four frames from the tab page button. An add button takes frame 7
		/// of the common glyph, or frame 6 of the navigator, and then repeats that frame until
		/// there are four entries. Any other button gets an empty collection.
		/// </summary>
		ImageCollection GetGlyphsFromDefaultImages(IBaseButton button) {
			var result = new ImageCollection();
			if (button is CloseResourceSchedulerButton)
				LoadImages(result, TabSkins.GetSkin(this.SkinProvider)[TabSkins.SkinTabPageButton], 0, 4);
			if (button is AddResourceSchedulerButton) {
				if (!LoadImages(result, CommonSkins.GetSkin(this.SkinProvider)[CommonSkins.SkinGlyph], 7, 1))
					if (!LoadImages(result, CommonSkins.GetSkin(this.SkinProvider)[CommonSkins.SkinGlyph], 7, 1))
						if (!LoadImages(result, EditorsSkins.GetSkin(this.SkinProvider)[EditorsSkins.SkinNavigator], 6, 1))
							LoadImages(result, EditorsSkins.GetSkin(this.SkinProvider)[EditorsSkins.SkinNavigator], 6, 1);
				result.Images.Add(result.Images[0]);
				result.Images.Add(result.Images[0]);
				result.Images.Add(result.Images[0]);
			}
			return result;
		}
	}
	#endregion
}
