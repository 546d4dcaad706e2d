/*
 * Event data giving the image index before and after an image slider's current image changes. Both
 * values are fixed by the constructor.
 */
using System;

namespace CYMENEX.XtraEditors.Controls {
	public class ImageSliderCurrentImageIndexChangedEventArgs : EventArgs {
		int prevIndex;
		int currentIndex;
		public ImageSliderCurrentImageIndexChangedEventArgs(int prevIndex, int currentIndex) {
			this.prevIndex = prevIndex;
			this.currentIndex = currentIndex;
		}
		public int PrevIndex { get { return prevIndex; } }
		public int CurrentIndex { get { return currentIndex; } }
	}
}
