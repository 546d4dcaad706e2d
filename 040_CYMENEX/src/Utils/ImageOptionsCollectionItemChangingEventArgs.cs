/*
 * Event data for the collection's ItemChanging and ItemChanged events: the item that reported the
 * change and the property name it passed, both set once in the constructor.
 */
using System;

namespace CYMENEX.Utils {
	public class ImageOptionsCollectionItemChangingEventArgs : EventArgs {
		readonly ImageOptions imageOptions;
		readonly string propertyName;
		public ImageOptionsCollectionItemChangingEventArgs(ImageOptions imageOptions, string propertyName) {
			this.imageOptions = imageOptions;
			this.propertyName = propertyName;
		}
		public string PropertyName => propertyName;
		public ImageOptions ImageOptions => imageOptions;
	}
	/// <summary>
	/// Same shape as the changing arguments, used when the item reports its Changed event.
	/// </summary>
	public class ImageOptionsCollectionItemChangedEventArgs : EventArgs {
		readonly ImageOptions imageOptions;
		readonly string propertyName;
		public ImageOptionsCollectionItemChangedEventArgs(ImageOptions imageOptions, string propertyName) {
			this.imageOptions = imageOptions;
			this.propertyName = propertyName;
		}
		public string PropertyName => propertyName;
		public ImageOptions ImageOptions => imageOptions;
	}
}
