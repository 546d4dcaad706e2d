/*
 * Describes where an element is placed. SkinOffset pairs a placement kind with a point.
 * SkinOffsetTouch computes its point from another offset multiplied by a scale factor.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using CYMENEX.Skins.Info;

namespace CYMENEX.Skins {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SkinOffset : ICloneable {
        internal static readonly int MemSize = 3 * 4;
		public SkinOffset() {
			SkinCounters.SkinOffsetCounter++;
		}
		public SkinOffset(SkinOffsetKind kind, int x, int y) {
			Kind = kind;
			Offset = new Point(x, y);
			SkinCounters.SkinOffsetCounter++;
		}
		/// <summary>
		/// Shallow copy, so a cloned SkinOffsetTouch shares its owner offset.
		/// </summary>
		public virtual object Clone() { SkinCounters.SkinOffsetCloneCounter++; return MemberwiseClone(); }

		[RefreshProperties(RefreshProperties.Repaint)]
		public SkinOffsetKind Kind {
			get;
			set;
		}
		[RefreshProperties(RefreshProperties.Repaint)]
		public virtual Point Offset { 
			get; 
			set; 
		}
		/// <summary>
		/// Only a Property offset with a zero point is empty, any other kind never is, and empty
		/// offsets print as an empty string.
		/// </summary>
		[Browsable(false)]
		public bool IsEmpty { 
			get { return Kind == SkinOffsetKind.Property ? Offset.IsEmpty : false; }
		}
		[Browsable(false)]
		public bool IsCenter {
			get { return Kind == SkinOffsetKind.Center; }
		}
		public Rectangle GetBounds(Rectangle dest, Size size, SkinOffsetKind defaultOffset) {
			return dest.GetBounds(size, this, defaultOffset);
		}
		public override string ToString() {
			if(IsEmpty) return string.Empty;
			return string.Format("({0}, {1})", Kind, Offset);
		}
	}
	public class SkinOffsetTouch : SkinOffset {
		/// <summary>
		/// Kind is not copied from the owner and keeps its default, and the scale starts at 1.
		/// </summary>
		public SkinOffsetTouch(SkinOffset offset) {
			OwnerOffset = offset;
			ScaleFactor = 1;
			SkinCounters.SkinOffsetTouchCounter++;
		}
        internal new static readonly int MemSize = IntPtr.Size + 4;
        public override object Clone() { SkinCounters.SkinOffsetTouchCloneCounter++; return MemberwiseClone(); }
		/// <summary>
		/// Reads the owner on every call and truncates after scaling: (3, 5) at 1.5 gives (4, 7).
		/// Assigned values go to the base property, which this getter does not read.
		/// </summary>
		public override Point Offset {
			get {
				return new Point((int)(OwnerOffset.Offset.X * ScaleFactor), (int)(OwnerOffset.Offset.Y * ScaleFactor));
			}
			set {
				base.Offset = value;
			}
		}
		protected SkinOffset OwnerOffset { get; set; }
		public float ScaleFactor { get; set; }
	}
}
