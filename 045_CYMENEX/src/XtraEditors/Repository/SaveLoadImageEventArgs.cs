/*
 * Event data for a file name, where handlers may supply an Image or SvgImage and set Handled.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Svg;
namespace CYMENEX.XtraEditors.Repository
{
	public class SaveLoadImageEventArgs : EventArgs
	{
		public string FileName
		{
			get;
			internal set;
		}
		public Image Image
		{
			get;
			set;
		}
		public SvgImage SvgImage
		{
			get;
			set;
		}
		public bool Handled
		{
			get;
			set;
		}
	}
}
