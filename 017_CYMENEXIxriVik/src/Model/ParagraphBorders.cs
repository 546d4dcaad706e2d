/*
 * Holds the borders for the four outer sides of a paragraph, and ParagraphBorders adds the border
 * drawn between paragraphs. Every side starts as BorderInfo.Empty. Copying and cloning pass each
 * side through BorderInfo.Clone. Equality compares the sides one by one, and an object of another
 * type, or null, counts as equal only when this one is empty.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;


namespace CYMENEX.IxriVik.Model {
	#region OuterBorders
	public class OuterBorders : ICloneable<OuterBorders>, ISupportsCopyFrom<OuterBorders> {
		IBorderInfo leftBorder = null;
		IBorderInfo rightBorder = null;
		IBorderInfo topBorder = null;
		IBorderInfo bottomBorder = null;
		public OuterBorders() {
			this.leftBorder = BorderInfo.Empty;
			this.rightBorder = BorderInfo.Empty;
			this.topBorder = BorderInfo.Empty;
			this.bottomBorder = BorderInfo.Empty;
		}
		#region Properties
		public IBorderInfo LeftBorder { 
			get { return leftBorder; }
			set { leftBorder = value; }
		}
		public IBorderInfo RightBorder { 
			get { return rightBorder; }
			set { rightBorder = value; }
		}
		public IBorderInfo TopBorder { 
			get { return topBorder; }
			set { topBorder = value; }
		}
		public IBorderInfo BottomBorder { 
			get { return bottomBorder; }
			set { bottomBorder = value; }
		}
		#endregion
		#region ICloneable<OuterBorders> Members
		/// <summary>
		/// This explicit implementation is reachable only through ICloneable&lt;OuterBorders&gt;.
		/// It builds a fresh instance and fills it through CopyFromOuterBorders.
		/// </summary>
		OuterBorders ICloneable<OuterBorders>.Clone() {
			OuterBorders result = new OuterBorders();
			result.CopyFromOuterBorders(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<OuterBorders> Members
		void ISupportsCopyFrom<OuterBorders>.CopyFrom(OuterBorders val) {
			CopyFromOuterBorders(val);
		}
		#endregion
		/// <summary>
		/// Reads the fields of val directly, so a null val throws. ParagraphBorders.CopyFrom calls
		/// this first and then copies the between border itself.
		/// </summary>
		protected virtual void CopyFromOuterBorders(OuterBorders val) {
			this.leftBorder = BorderInfo.Clone(val.leftBorder);
			this.rightBorder = BorderInfo.Clone(val.rightBorder);
			this.topBorder = BorderInfo.Clone(val.topBorder);
			this.bottomBorder = BorderInfo.Clone(val.bottomBorder);
		}
		#region Equals
		public override bool Equals(object obj) {
			OuterBorders outerBorders = obj as OuterBorders;
			// If obj is null or not an OuterBorders, the result is IsEmpty. For example, a fresh
			// instance compared with null returns true.
			if (outerBorders == null)
				return IsEmpty;
			return TopBorder.Equals(outerBorders.TopBorder)
				&& BottomBorder.Equals(outerBorders.BottomBorder)
				&& LeftBorder.Equals(outerBorders.LeftBorder)
				&& RightBorder.Equals(outerBorders.RightBorder);
		}
		public override int GetHashCode() {
			// Combines the hashes of the same four sides that Equals compares. A side set to null
			// throws here.
			return HashCodeHelper.Calculate(topBorder.GetHashCode(),
				bottomBorder.GetHashCode(), leftBorder.GetHashCode(), rightBorder.GetHashCode());
		}
		public virtual bool IsEmpty { get { return leftBorder.IsEmpty() && rightBorder.IsEmpty() && topBorder.IsEmpty() && bottomBorder.IsEmpty(); } }
		#endregion
	}
	#endregion
	#region ParagraphBorders
	public class ParagraphBorders : OuterBorders, ICloneable<ParagraphBorders>, ISupportsCopyFrom<ParagraphBorders> {
		IBorderInfo betweenBorder = null;
		public ParagraphBorders() {
			this.betweenBorder = BorderInfo.Empty;
		}
		#region Properties
		public IBorderInfo BetweenBorder { 
			get { return betweenBorder; }
			set { betweenBorder = value; }
		}
		#endregion
		#region Clone
		/// <summary>
		/// Cloning uses the public CopyFrom, so the clone gets the four outer sides and the between
		/// border.
		/// </summary>
		public ParagraphBorders Clone() {
			ParagraphBorders result = new ParagraphBorders();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(ParagraphBorders val) {
			CopyFromOuterBorders(val);
			this.betweenBorder = BorderInfo.Clone(val.betweenBorder);
		}
		#endregion
		#region Equals
		public override bool Equals(object obj) {
			ParagraphBorders paragraphBorders = obj as ParagraphBorders;
			if (paragraphBorders == null)
				return IsEmpty;
			// obj is already known to be a ParagraphBorders here, so base.Equals runs the
			// four-side comparison. The between border is checked only if the four sides match.
			return base.Equals(obj) && BetweenBorder.Equals(paragraphBorders.BetweenBorder);
		}
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(base.GetHashCode(), betweenBorder.GetHashCode());
		}
		/// <summary>
		/// Counts as empty only when all five borders are empty.
		/// </summary>
		public override bool IsEmpty { get { return base.IsEmpty && BetweenBorder.IsEmpty(); } }
		#endregion
	}
	#endregion
}
