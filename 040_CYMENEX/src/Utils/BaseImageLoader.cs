/*
 * Abstract base for image loaders. Subclasses must implement LoadImage; the other virtual hooks do
 * nothing by default, and GetImage passes only the row handle on to GetImageCore, which returns
 * null unless overridden.
 */
using System;
using System.Windows.Forms;
using System.Security.Policy;
using System.Security;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Imaging;

namespace CYMENEX.Utils {
	public abstract class BaseImageLoader : IDisposable {
		/// <summary>
		/// Backing field for AllowAsyncEvents, which stays true until it is set.
		/// </summary>
		bool allowAsyncEvents = true;
		public BaseImageLoader() {
		}
		public virtual void Clear() {
		}
		public virtual void RemoveImageFromCache(ImageInfoKeyBase key) {
		}
		protected virtual Image GetImageCore(int rowHandle) { return null; }
		protected virtual Image GetImage(ImageLoadInfo info, int rowHandle) {
			return GetImageCore(rowHandle);
        }
        public abstract Image LoadImage(ImageLoadInfo info);
        public virtual bool AllowAsyncEvents { get { return allowAsyncEvents; } set { allowAsyncEvents = value; } }
		public virtual void Dispose() {
		}
	}
}
