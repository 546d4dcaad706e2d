/*
 * Lazily loads the popup-menu SVG images from embedded resources in the assembly that contains
 * PictureMenu, caching one collection per thread.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using System;

namespace CYMENEX.XtraEditors {
	static class SvgEditorImagesForPopupMenu {
		[ThreadStatic]
		static SvgImageCollection imagesCore;
		public static SvgImageCollection Images {
			get {
				if(imagesCore == null)
					imagesCore = SvgImageCollection.FromResources("CYMENEX.XtraEditors.Images.SVG.EditorsMenu", typeof(PictureMenu).Assembly);
				return imagesCore;
			}
		}
	}
}
