using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using System.Resources;
using System.Drawing.Design ;
using System.ComponentModel.Design ;
#pragma warning disable 1591
using CYMENEX.Utils.Diagnostics;

namespace CYMENEX.Utils {
	/// <summary>
	/// Returns images taken from an ImageList and marks them, so that they can
	/// later be recognised as ImageList images and disposed.
	/// 
	/// Notes
	/// -----
	/// The image is returned directly from ImageList.Images.
	/// </summary>
  internal static class ImageListGuard {

    /// <summary>
    /// Overwrites any Tag already set on the returned image, so callers cannot keep their own Tag
    /// on it. The counter records each marked image handed out.
    /// </summary>
    static internal Image GetImage( this ImageList imageList, string id ) {
	  Image image = imageList.Images[id];
      if ( image != null ) {
        GUIResources.ImageListImageNew++;
	    image.Tag = clonedFromImageListMarker ;
      }
	  return image ;
	}

    static internal Image GetImage( this ImageList imageList, int index ) {
	  Image image = imageList.Images[index];
      if ( image != null ) {
        GUIResources.ImageListImageNew++;
	    image.Tag = clonedFromImageListMarker ;
      }
      return image;
    }

    /// <summary>
    /// Only images carrying the marker are counted and disposed; any other image is left untouched.
    /// A null image throws NullReferenceException.
    /// </summary>
    static internal void DestroyImageListImage( Image image ) {
      if ( image.Tag == clonedFromImageListMarker ) {
        GUIResources.ImageListImageDisposed ++;
        image.Dispose();
      }
    }

    static internal bool IsImageListImage( Image image ) {
	  return image.Tag == clonedFromImageListMarker ;
    }
    
    /// <summary>
    /// A private object compared by reference, so no outside code can produce a matching Tag.
    /// </summary>
    static readonly object clonedFromImageListMarker = new object() ;
  }
}
