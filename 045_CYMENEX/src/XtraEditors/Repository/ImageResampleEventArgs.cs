/*
 * Carries an original image and a size, settable only within the assembly, plus a ResultImage that
 * handlers may set.
 */
using System;
using System.Drawing;
namespace CYMENEX.XtraEditors.Repository
{
	public class ImageResampleEventArgs : EventArgs
	{
		public Image OriginalImage
		{
			get;
			internal set;
		}
		public Image ResultImage
		{
			get;
			set;
		}
		public Size Size
		{
			get;
			internal set;
		}
	}
}
