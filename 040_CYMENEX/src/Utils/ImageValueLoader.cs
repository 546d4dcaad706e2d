using CYMENEX.Data.Utils;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.Security;
using System.Drawing.Imaging;

namespace CYMENEX.Utils {
	/// <summary>
	/// A value loader that loads an image from the specified assembly and path.
	/// </summary>
	public class ImageValueLoader : IValueLoader {
		string path;
		Assembly asm;
        public ImageValueLoader(Assembly asm, string path) {
			this.path = path;
			this.asm = asm;
		}
		/// <summary>
		/// Each call asks ImageCollectionUtils again, since nothing is cached here; the caller
		/// decides whether to reuse the result.
		/// </summary>
		public object Load() {
			return ImageCollectionUtils.GetImage(asm, path);
		}
    }
}
