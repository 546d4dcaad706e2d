/*
 * Models how text wraps around a drawing object as a small class hierarchy: no wrap,
 * top-and-bottom, square, and the polygon-based tight and through wraps. Each concrete type
 * reports its wrap type and which sides text may use, and dispatches itself to an ITextWrapVisitor
 * through Accept. Equality builds up level by level, from type, to wrap side, to the polygon's
 * points and edited flag. TextWrapPropertiesAccessor uses the visitor to pull the side and polygon
 * out of any wrap, leaving null where a kind has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	#region TextWrap
	public abstract class TextWrap : ICloneable<TextWrap> {
		public abstract DrawingObjectTextWrapType Type { get; }
		
		public abstract bool CanPutTextAtLeft { get; }
		public abstract bool CanPutTextAtRight { get; }
		public abstract bool PutTextAtLargestSide { get; }

		public abstract void Accept(ITextWrapVisitor visitor);

		public abstract TextWrap Clone();

		/// <summary>
		/// Passes the request on to the run, which builds the wrap; by default text wraps on both
		/// sides with no polygon.
		/// </summary>
		public static void ApplyTextWrap(DrawingObjectRun run, DrawingObjectTextWrapType type, DrawingObjectTextWrapSide side = DrawingObjectTextWrapSide.Both, WrapPolygon wrapPolygon = null) {
			run.CreateTextWrap(type, side, wrapPolygon);
		}
		/// <summary>
		/// Base equality checks only that the other object is a TextWrap with the same Type, and
		/// subclasses add their own fields on top.
		/// </summary>
		public override bool Equals(object obj) {
			TextWrap other = obj as TextWrap;
			return other != null && this.Type == other.Type;
		}
		public override int GetHashCode() {
			return (int)this.Type;
		}
		/// <summary>
		/// Two nulls, or the same reference, are equal, and a null on the left against a non-null
		/// is unequal. Otherwise Equals decides, which also handles a null on the right.
		/// </summary>
		public static bool operator ==(TextWrap textWrap1, TextWrap textWrap2) {
			if (Object.ReferenceEquals(textWrap1, textWrap2))
				return true;
			if (Object.ReferenceEquals(textWrap1, null))
				return false;
			return textWrap1.Equals(textWrap2);
		}
		public static bool operator !=(TextWrap textWrap1, TextWrap textWrap2) {
			return !(textWrap1 == textWrap2);
		}
	}
	#endregion

	#region WrapAround
	public abstract class WrapAround : TextWrap {
		protected WrapAround(DrawingObjectTextWrapSide wrapSide) {
			this.WrapSide = wrapSide;
		}
		public DrawingObjectTextWrapSide WrapSide { get; private set; }

		/// <summary>
		/// Text may go left unless the side is Right, and right unless it is Left. Side Left gives
		/// left true and right false, while Both and Largest allow both sides.
		/// </summary>
		public override bool CanPutTextAtLeft { get { return WrapSide != DrawingObjectTextWrapSide.Right; } }
		public override bool CanPutTextAtRight { get { return WrapSide != DrawingObjectTextWrapSide.Left; } }
		public override bool PutTextAtLargestSide { get { return WrapSide == DrawingObjectTextWrapSide.Largest; } }

		public override bool Equals(object obj) {
			// The base check has already matched Type, so two wraps with the same side but
			// different concrete types still differ.
			if (!base.Equals(obj))
				return false;
			WrapAround other = obj as WrapAround;
			// Comparing against a null cast to TextWrap picks the TextWrap operator, which is true
			// here only when the cast to WrapAround gave null.
			if (other == (TextWrap)null)
				return false;
			return this.WrapSide == other.WrapSide;
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(base.GetHashCode(), (int)this.WrapSide);
		}
	}
	#endregion

	#region WrapSquare
	public class WrapSquare : WrapAround {
		public WrapSquare(DrawingObjectTextWrapSide wrapSide) : base(wrapSide) { }
		public WrapSquare() : this(DrawingObjectTextWrapSide.Both) { }

		public override DrawingObjectTextWrapType Type { get { return DrawingObjectTextWrapType.Square; } }

		public override void Accept(ITextWrapVisitor visitor) {
			visitor.Visit(this);
		}
		public override TextWrap Clone() {
			return new WrapSquare(this.WrapSide);
		}
	}
	#endregion

	#region WrapAroundPolygon
	public abstract class WrapAroundPolygon : WrapAround {
		protected WrapAroundPolygon(DrawingObjectTextWrapSide wrapSide, WrapPolygon wrapPolygon) : base(wrapSide) {
			// The guard checks the polygon for null before it is stored, and GetHashCode later
			// calls into it directly.
			Guard.ArgumentNotNull(wrapPolygon, "wrapPolygon");
			this.WrapPolygon = wrapPolygon;
		}
		public WrapPolygon WrapPolygon { get; private set; }

		public override bool Equals(object obj) {
			if (!base.Equals(obj))
				return false;
			WrapAroundPolygon other = obj as WrapAroundPolygon;
			if (other == (TextWrap)null)
				return false;
			// Polygons are compared with the WrapPolygon == operator, which matches point
			// sequences and the Edited flag rather than references.
			return this.WrapSide == other.WrapSide && this.WrapPolygon == other.WrapPolygon;
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(base.GetHashCode(), this.WrapPolygon.GetHashCode(), (int)this.WrapSide);
		}
	}
	#endregion

	#region WrapTight
	public class WrapTight : WrapAroundPolygon {
		public WrapTight(DrawingObjectTextWrapSide wrapSide, WrapPolygon wrapPolygon) : base(wrapSide, wrapPolygon) { }
		public WrapTight(WrapPolygon wrapPolygon) : this(DrawingObjectTextWrapSide.Both, wrapPolygon) { }

		public override DrawingObjectTextWrapType Type { get { return DrawingObjectTextWrapType.Tight; } }

		public override void Accept(ITextWrapVisitor visitor) {
			visitor.Visit(this);
		}
		public override TextWrap Clone() {
			// The polygon is cloned too, so the copy holds its own point array.
			return new WrapTight(this.WrapSide, this.WrapPolygon.Clone());
		}
	}
	#endregion

	#region WrapThrough
	public class WrapThrough : WrapAroundPolygon {
		public WrapThrough(DrawingObjectTextWrapSide wrapSide, WrapPolygon wrapPolygon) : base(wrapSide, wrapPolygon) { }
		public WrapThrough(WrapPolygon wrapPolygon) : this(DrawingObjectTextWrapSide.Both, wrapPolygon) { }

		public override DrawingObjectTextWrapType Type { get { return DrawingObjectTextWrapType.Through; } }

		public override void Accept(ITextWrapVisitor visitor) {
			visitor.Visit(this);
		}
		public override TextWrap Clone() {
			return new WrapThrough(this.WrapSide, this.WrapPolygon.Clone());
		}
	}
	#endregion

	#region WrapPolygon
	public class WrapPolygon : ICloneable<WrapPolygon>, IEnumerable<Point> {
		readonly Point[] innerItems;
		/// <summary>
		/// ToArray copies the points into a new array, so later changes to the source collection do
		/// not reach the polygon.
		/// </summary>
		public WrapPolygon(IEnumerable<Point> items, bool edited) {
			Guard.ArgumentNotNull(items, "items");
			this.innerItems = items.ToArray();
			this.Edited = edited;
		}
		public WrapPolygon(IEnumerable<Point> items) : this(items, false) { }

		public bool Edited { get; private set; }
		public int Count { get{ return this.innerItems.Length; } }
		public Point this[int index] { get { return this.innerItems[index]; } } 

		public override bool Equals(object obj) {
			WrapPolygon other = obj as WrapPolygon;
			if (other == (WrapPolygon)null)
				return false;
			// Points are compared in order, so the same points in another order make the polygons
			// unequal, and Edited must also match.
			return this.innerItems.SequenceEqual(other) && this.Edited == other.Edited;
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CombineGeneric(CYMENEX.Utils.HashCodeHelper.CalculateGenericList(this.innerItems), this.Edited);
		}

		public IEnumerator<Point> GetEnumerator() {
			return this.innerItems.AsEnumerable().GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.innerItems.GetEnumerator();
		}
		public WrapPolygon Clone() {
			// The constructor copies innerItems again, so the original and the clone never share
			// an array.
			return new WrapPolygon(this.innerItems, this.Edited);
		}
		public static bool operator ==(WrapPolygon polygon1, WrapPolygon Polygon2) {
			if (Object.ReferenceEquals(polygon1, Polygon2))
				return true;
			if (Object.ReferenceEquals(polygon1, null))
				return false;
			return polygon1.Equals(Polygon2);
		}
		public static bool operator !=(WrapPolygon collection1, WrapPolygon collection2) {
			return !(collection1 == collection2);
		}
	}
	#endregion

	#region WrapTopBottom
	public class WrapTopBottom : TextWrap {
		public override DrawingObjectTextWrapType Type { get { return DrawingObjectTextWrapType.TopAndBottom; } }

		public override bool CanPutTextAtLeft { get { return false; } }
		public override bool CanPutTextAtRight { get { return false; } }
		public override bool PutTextAtLargestSide { get { return false; } }

		public override void Accept(ITextWrapVisitor visitor) {
			visitor.Visit(this);
		}
		public override TextWrap Clone() {
			return new WrapTopBottom();
		}
	}
	#endregion

	#region WrapNone 
	public class WrapNone : TextWrap {
		/// <summary>
		/// Only Type is checked for equality, so any two WrapNone objects compare equal, including
		/// this shared instance and a clone of it.
		/// </summary>
		public static readonly WrapNone Instance = new WrapNone();
		internal WrapNone() {
		}
		public override DrawingObjectTextWrapType Type { get { return DrawingObjectTextWrapType.None; } }

		/// <summary>
		/// With no wrapping, text may go on either side, and the largest-side flag is also true.
		/// </summary>
		public override bool CanPutTextAtLeft { get { return true; } }
		public override bool CanPutTextAtRight { get { return true; } }
		public override bool PutTextAtLargestSide { get { return true; } }

		public override void Accept(ITextWrapVisitor visitor) {
			visitor.Visit(this);
		}
		public override TextWrap Clone() {
			return new WrapNone();
		}
	}
	#endregion

	#region TextWrapPropertiesAccessor
	internal class TextWrapPropertiesAccessor : ITextWrapVisitor {
		public TextWrapPropertiesAccessor(TextWrap textWrap) {
			// A null wrap skips the visit, so both properties stay null, as they do for
			// top-and-bottom or no wrap.
			if (textWrap == null)
				return;
			textWrap.Accept(this);
		}
		/// <summary>
		/// Null when the wrap kind has no side, that is top-and-bottom, none, or a null input.
		/// </summary>
		public DrawingObjectTextWrapSide? WrapSide { get; private set; }
		public WrapPolygon WrapPolygon { get; private set; }

		void ITextWrapVisitor.Visit(WrapSquare wrapSquare) {
			this.WrapSide = wrapSquare.WrapSide;
			this.WrapPolygon = null;
		}
		void ITextWrapVisitor.Visit(WrapTight wrapTight) {
			this.WrapSide = wrapTight.WrapSide;
			this.WrapPolygon = wrapTight.WrapPolygon;
		}
		void ITextWrapVisitor.Visit(WrapThrough wrapThrough) {
			this.WrapSide = wrapThrough.WrapSide;
			this.WrapPolygon = wrapThrough.WrapPolygon;
		}
		void ITextWrapVisitor.Visit(WrapTopBottom wrapTopBottom) {
			this.WrapSide = null;
			this.WrapPolygon = null;
		}
		void ITextWrapVisitor.Visit(WrapNone wrapNone) {
			this.WrapSide = null;
			this.WrapPolygon = null;
		}
	}
	#endregion
}
