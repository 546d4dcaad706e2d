using System;
using System.Linq;
using System.Drawing;

namespace CYMENEX.RichEdit.Export {
	/// <summary>
	/// Represents options for a picture sizing.
	/// </summary>
	public class PictureSize : IEquatable<PictureSize> {
		readonly float scaleX;
		readonly float scaleY;
		readonly int width;
		readonly int height;
		readonly SizeMode sizeMode;
		/// <summary>
		/// NoScale leaves the scale and size fields at zero. Only the mode carries meaning here.
		/// </summary>
		public static readonly PictureSize NoScale = new PictureSize();
		/// <summary>
		/// Creates new instance of the PictureSize from the desired width and the desired height.
		/// </summary>
		public static PictureSize FromDesiredSize(Size desiredSize) {
			return new PictureSize(desiredSize);
		}
		/// <summary>
		/// Creates new instance of the PictureSize from the desired width and the desired height.
		/// </summary>
		public static PictureSize FromDesiredSize(int desiredWidth, int desiredHeight) {
			return new PictureSize(desiredWidth, desiredHeight);
		}
		/// <summary>
		/// Creates new instance of the PictureSize from the horizontal and the vertical scaling.
		/// </summary>
		public static PictureSize FromScale(float scaleX, float scaleY) {
			return new PictureSize(scaleX, scaleY);
		}
		PictureSize() {
			this.sizeMode = SizeMode.NoScale;
		}
		PictureSize(float scaleX, float scaleY) {
			this.sizeMode = SizeMode.Scale;
			this.scaleX = scaleX;
			this.scaleY = scaleY;
		}
		PictureSize(Size desiredSize)
			: this(desiredSize.Width, desiredSize.Height) {
		}
		/// <summary>
		/// Width and height are stored as given, with no range check. Zero and negative values are
		/// kept.
		/// </summary>
		PictureSize(int desiredWidth, int desiredHeight) {
			this.sizeMode = SizeMode.DesiredSize;
			this.width = desiredWidth;
			this.height = desiredHeight;
		}
		/// <summary>
		/// Gets the size mode of the PictureSize.
		/// </summary>
		public SizeMode Mode { get { return sizeMode; } }
		/// <summary>
		/// Gets the desired width of the picture.
		/// </summary>
		public int DesiredWidth { get { return width; } }
		/// <summary>
		/// Gets the desired height of the picture.
		/// </summary>
		public int DesiredHeight { get { return height; } }
		/// <summary>
		/// Gets the horizontal scaling of the picture.
		/// </summary>
		public float ScaleX { get { return scaleX; } }
		/// <summary>
		/// Gets the vertical scaling of the picture.
		/// </summary>
		public float ScaleY { get { return scaleY; } }
		public override bool Equals(object obj) {
			return Equals(obj as PictureSize);
		}
		/// <summary>
		/// The hash uses only the fields that matter for the current mode, matching Equals. NoScale
		/// always hashes to 0.
		/// </summary>
		public override int GetHashCode() {
			switch(Mode) {
				case SizeMode.Scale: return ScaleX.GetHashCode() ^ (ScaleY.GetHashCode() << 16);
				case SizeMode.DesiredSize: return DesiredWidth << 16 ^ DesiredHeight;
				default: return 0;
			}
		}
		/// <summary>
		/// Modes must match first, so a scale and a desired size never compare equal even when
		/// their numbers coincide. Any two NoScale instances are equal.
		/// </summary>
		public bool Equals(PictureSize other) {
			if((object)other == null)
				return false;
			if(Mode != other.Mode)
				return false;
			switch(Mode) {
				case SizeMode.DesiredSize: return DesiredWidth == other.DesiredWidth && DesiredHeight == other.DesiredHeight;
				// This is exact float comparison, so values that differ by rounding are unequal. A
				// NaN scale is never equal, not even to itself.
				case SizeMode.Scale: return ScaleX == other.ScaleX && ScaleY == other.ScaleY;
				default: return true;
			}
		}
		/// <summary>
		/// Static object.Equals handles null on either side before the typed Equals runs.
		/// </summary>
		public static bool operator ==(PictureSize size1, PictureSize size2) {
			return Equals(size1, size2);
		}
		public static bool operator !=(PictureSize size1, PictureSize size2) {
			return !Equals(size1, size2);
		}
		/// <summary>
		/// Specifies the mode of the PictureSize.
		/// </summary>
		public enum SizeMode {
			/// <summary>
			/// picture's original size is used.
			/// </summary>
			NoScale = 0,
			/// <summary>
			/// Image's original size is scaled with the defined scaling.
			/// </summary>
			Scale = 1,
			/// <summary>
			/// The desired size of the picture.
			/// </summary>
			DesiredSize = 2,
		}
	}
}
