/*
 * Lazily loads the editor's SVG icon collection from the assembly's embedded resources and reuses
 * it on later reads.
 */
namespace CYMENEX.XtraEditors.ImageEditor {
	using CYMENEX.Utils;
	using System;

	using System.Resources;
	using System.Windows.Forms;

	internal static class EditorToolImages {
		/// <summary>
		/// ThreadStatic gives each thread its own copy, so every thread loads the collection on its
		/// first read without locking.
		/// </summary>
		[ThreadStatic]
		private static SvgImageCollection imagesCore;

		public static SvgImageCollection Images {
			get {
				if(imagesCore == null) {
					imagesCore = SvgImageCollection.FromResources(
						"CYMENEX.XtraEditors.ImageEditing.ImageEditDialog.Images",
						 typeof(ImageEditorControl).Assembly);
				}
				return imagesCore;
			}
		}
	}
}
