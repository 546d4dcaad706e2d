/*
 * Builds the accessibility tree for track bar editors. TrackBarAccessible is a slider whose
 * children are one indicator per thumb plus a left and a right page button. Each child keeps a
 * reference to that slider and reads the live editor through it. The Range classes override value
 * and bounds lookups so that each page button and the Max thumb follow one end of a two-thumb
 * range. The scroll and range-value members convert between ScrollAmount steps, percentages and
 * editor values, using a linear mapping between Properties.Minimum and Properties.Maximum.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Accessibility;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.UIAutomation;

namespace CYMENEX.Accessibility {
	public class TrackBarMaxThumbAccessible : TrackBarIndicatorAccessible, IRangeValueProvider {
		static readonly string ThumbName = "Max";
		/// <summary>
		/// This is resolved through the owner on every call, so it is null when the owner's editor
		/// is not a RangeTrackBarControl; the members below then return empty or zero values.
		/// </summary>
		RangeTrackBarControl Edit { get { return trackBarAcc?.Edit as RangeTrackBarControl; } }
		public TrackBarMaxThumbAccessible(RangeTrackBarAccessible owner) : base(owner) { }
		protected override string GetName() {
			return ThumbName;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Slider;	
		}
		public override System.Drawing.Rectangle ClientBounds {
			get {
				return Edit?.ViewInfo.MaxThumbBounds ?? Rectangle.Empty;
			}
		}
		protected override AccessibleStates GetState() {
			// Focused is added only while the editor holds focus and its selected thumb is Max;
			// otherwise the Min thumb is the one being edited.
			AccessibleStates result = base.GetState() | AccessibleStates.Focusable;
			RangeTrackBarControl edit = Edit;
			if(edit != null && edit.EditorContainsFocus && edit.SelectedThumb == RangeTrackBarThumb.Max) {
				result |= AccessibleStates.Focused;
			}
			return result;
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if(pattern == AutomationPattern.RangeValue)
				return this;
			return base.GetPatternProvider(pattern);
		}
		public override string Value {
			get {
				if (Edit == null)
					return string.Empty;
				return Edit.Properties.ConvertValueToEditValue(Edit.Value.Maximum).ToString();
			}
			set {
				if (Edit == null)
					return;
				// When a value multiplier is set, the text goes through the editor's own
				// conversion. Otherwise it must parse as an int, and text that does not parse
				// leaves the range unchanged.
				if(Edit.Properties.valueMultiplier != null) {
					int val = Edit.Properties.ConvertEditValueToValue(value);
					Edit.Value = new TrackBarRange(Edit.Value.Minimum, val);
					return;
				}
				int i;
				if(int.TryParse(value, out i)) {
					Edit.Value = new TrackBarRange(Edit.Value.Minimum, i);
				}
			}
		}
		public override double HorizontalScrollPercent {
			get {
				RangeTrackBarControl edit = Edit;
				if(edit == null || edit.Properties.Orientation == Orientation.Vertical)
					return 0;
				// The upper end is mapped onto the whole scale. For example, with Minimum 0,
				// Maximum 200 and Value.Maximum 50, this gives 25.
				return (edit.Value.Maximum - edit.Properties.Minimum) * 100.0 / (edit.Properties.Maximum - edit.Properties.Minimum);
			}
		}
		public override double VerticalScrollPercent {
			get {
				RangeTrackBarControl edit = Edit;
				if(edit == null || edit.Properties.Orientation == Orientation.Horizontal)
					return 0;
				return (edit.Value.Maximum - edit.Properties.Minimum) * 100.0 / (edit.Properties.Maximum - edit.Properties.Minimum);
			}
		}
		public override void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) {
			int value = GetScrollAmount(horizontalAmount, verticalAmount);
			RangeTrackBarControl edit = Edit;
			if(edit != null) {
				// Only the upper end moves. The signed step comes from the inherited
				// GetScrollAmount, and the lower end is copied unchanged.
				edit.Value = new TrackBarRange(edit.Value.Minimum, edit.Value.Maximum + value);
			}
		}
		public override void SetScrollPercent(double horizontalPercent, double verticalPercent) {
			RangeTrackBarControl edit = Edit;
			if (edit != null) { 
				int max = edit.Properties.Maximum;
				int min = edit.Properties.Minimum;
				if (edit.Properties.Orientation == Orientation.Vertical) {
					// For example, with min 0, max 200 and 25 percent, this gives 50. The int cast
					// truncates the fractional part.
					edit.Value = new TrackBarRange(edit.Value.Minimum, (int)(verticalPercent * (max - min) / 100 + min));
					return;
				}
				edit.Value = new TrackBarRange(edit.Value.Minimum, (int)(horizontalPercent * (max - min) / 100 + min));
			}
		}
		public void SetValue(double value) {
			if(Edit == null)
				return;
			// The double is cast toward zero, so 7.9 becomes 7. TrackBarAccessible rounds instead.
			Edit.Value = new TrackBarRange(Edit.Value.Minimum, (int)value);
		}
		double IRangeValueProvider.Value { 
			get {
				if (this.Edit != null)
					return this.Edit.Value.Maximum;
				else
					return 0;
			} 
		}
		public bool IsReadOnly { 
			get {
				if (this.Edit != null)
					return this.Edit.ReadOnly;
				else
					return false;
			} 
		}
		public double Maximum { 
			get {
				return this.Edit?.Properties.Maximum ?? 0;
			} 
		}
		public double Minimum { 
			get {
				// This returns the current lower thumb, not Properties.Minimum, so clients see the
				// Max thumb's range as bounded below by the Min thumb.
				return this.Edit?.Value.Minimum ?? 0;
			} 
		}
		public double LargeChange { 
			get { 
				return this.Edit?.Properties.LargeChange ?? 0;
			} 
		}
		public double SmallChange { 
			get { 
				return this.Edit?.Properties.SmallChange ?? 0;
			} 
		}
	}
	public class RangeTrackBarLeftPageAccessible : TrackBarLeftPageAccessible {
		public RangeTrackBarLeftPageAccessible(RangeTrackBarAccessible trAcc) : base(trAcc) { }
		RangeTrackBarControl RangeTrackBar { get { return trackBarAcc?.Edit as RangeTrackBarControl; } }
		public override System.Drawing.Rectangle ClientBounds {
			get {
				if(RangeTrackBar == null)
					return Rectangle.Empty;
				// The left page covers the filled part of the track up to the Min thumb position.
				return RangeTrackBar.ViewInfo.TrackPainter.GetFilledRectCore(RangeTrackBar.ViewInfo.TrackInfo, RangeTrackBar.ViewInfo.MinThumbPos);
			}
		}
		/// <summary>
		/// The inherited GetState compares this value with Properties.Minimum, so the left page is
		/// hidden once the Min thumb reaches the bottom of the scale.
		/// </summary>
		protected override int GetValue() {
			if(RangeTrackBar != null)
				return RangeTrackBar.Value.Minimum;
			return base.GetValue();
		}
	}
	public class RangeTrackBarRightPageAccessible : TrackBarRightPageAccessible {
		public RangeTrackBarRightPageAccessible(TrackBarAccessible trAcc) : base(trAcc) { }
		RangeTrackBarControl RangeTrackBar { get { return trackBarAcc?.Edit as RangeTrackBarControl; } }
		public override System.Drawing.Rectangle ClientBounds {
			get {
				if(RangeTrackBar == null)
					return Rectangle.Empty;
				// The right page covers the empty part of the track beyond the Max thumb position.
				return RangeTrackBar.ViewInfo.TrackPainter.GetEmptyRectCore(RangeTrackBar.ViewInfo.TrackInfo, RangeTrackBar.ViewInfo.MaxThumbPos);
			}
		}
		protected override int GetValue() {
			if(RangeTrackBar != null)
				return RangeTrackBar.Value.Maximum;
			return base.GetValue();
		}
	}
	public class TrackBarAccessible : BaseEditAccessible, IRangeValueProvider {
		public TrackBarAccessible(RepositoryItem item) : base(item) { }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Slider ;
		}
		public TrackBarControl Edit {
			get { return base.Edit as TrackBarControl; }
		}
		protected RepositoryItemTrackBar Item {
			get { return base.Item as RepositoryItemTrackBar; }
		}
		public override string Value {
			get {
				TrackBarControl edit = Edit;
				if (edit == null)
					return null;
				return edit.Value.ToString();
			}
		}
		protected TrackBarViewInfo ViewInfo {
			get {
				if(Edit == null)
					return null;
				return Edit.ViewInfo;
			}
		}
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo iInfo = base.GetChildrenInfo();
			if(iInfo == null) iInfo = new ChildrenInfo();
			// This count must match the children that OnChildrenCountChanged adds: one per thumb
			// plus the two page buttons. GetThumbCount and CreateThumbAccessible should therefore
			// be overridden together.
			iInfo[ChildType.Basic] = 2 + GetThumbCount(); 
			return iInfo;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			// Thumbs are added before the page buttons, so children are ordered as the thumbs,
			// then left page, then right page.
			CreateThumbAccessible();
			CreateLeftAndRightPageAccessible();
		}
		protected virtual void CreateLeftAndRightPageAccessible() {
			AddChild(new TrackBarLeftPageAccessible(this));
			AddChild(new TrackBarRightPageAccessible(this));
		}
		protected virtual int GetThumbCount() {
			return 1;
		}
		protected virtual void CreateThumbAccessible() {
			AddChild(new TrackBarIndicatorAccessible(this));
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if(pattern == AutomationPattern.RangeValue)
				return this;
			return base.GetPatternProvider(pattern);
		}
		#region IRangeValueProvider Members
		bool IRangeValueProvider.IsReadOnly { get { return Item.ReadOnly; } }
		double IRangeValueProvider.Minimum { get { return Item.Minimum; } }
		double IRangeValueProvider.Maximum { get { return Item.Maximum; } }
		/// <summary>
		/// With no editor attached, the value is reported as 0.
		/// </summary>
		double IRangeValueProvider.Value { get { return Edit != null ? Edit.Value : 0; } }
		double IRangeValueProvider.SmallChange { get { return Item.SmallChange; } }
		double IRangeValueProvider.LargeChange { get { return Item.LargeChange; } }
		void IRangeValueProvider.SetValue(double value) {
			// Math.Round rounds halves to even, so 2.5 becomes 2. Nothing happens when the item is
			// read-only or there is no editor.
			if(Edit != null && !Item.ReadOnly) Edit.Value = (int)Math.Round(value);
		}
		#endregion		
	}
	public class TrackBarItemAccessible : BaseAccessible {
		/// <summary>
		/// This is the owning slider. Parent, bounds and all value lookups go through it, so each
		/// item reflects the editor's current state.
		/// </summary>
		protected TrackBarAccessible trackBarAcc;
		public TrackBarItemAccessible(TrackBarAccessible trackBarAcc) {
			this.trackBarAcc = trackBarAcc;
		}
		public virtual Rectangle GetBoundsCore() {
			if(trackBarAcc.Edit == null)
				return Rectangle.Empty;
			// This is the whole editor's bounds, not the item's own area; subclasses report item
			// areas through ClientBounds.
			return trackBarAcc.Edit.Bounds;
		}
		public override AccessibleObject Parent {
			get {
				return trackBarAcc.Accessible;
			}
		}
	}
	public class TrackBarRightPageAccessible : TrackBarItemAccessible {
		public TrackBarRightPageAccessible(TrackBarAccessible trAcc) : base(trAcc) {}
		protected override string GetName() {
			return "Page right";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		public override System.Drawing.Rectangle ClientBounds {
			get {
				if(trackBarAcc == null)
					return Rectangle.Empty;
				return trackBarAcc.Edit.ViewInfo.TrackPainter.GetEmptyRect(trackBarAcc.Edit.ViewInfo.TrackInfo);
			}
		}
		protected override AccessibleStates GetState() {
			if(trackBarAcc == null) return base.GetState();
			// The button is reported Invisible when the value is at Maximum, since there is
			// nothing left to page to. GetValue is virtual so the range variant can compare its
			// upper end instead.
			if(GetValue() == trackBarAcc.Edit.Properties.Maximum) return AccessibleStates.Invisible;
			return AccessibleStates.Default;
		}
		protected virtual int GetValue() {
			return trackBarAcc.Edit.Value;
		}
	}
	public class TrackBarLeftPageAccessible : TrackBarItemAccessible {
		public TrackBarLeftPageAccessible(TrackBarAccessible trAcc) : base(trAcc) {}
		protected override string GetName() {
			return "Page left";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		public override System.Drawing.Rectangle ClientBounds {
			get {
				if(trackBarAcc == null)
					return Rectangle.Empty;
				return trackBarAcc.Edit.ViewInfo.TrackPainter.GetFilledRect(trackBarAcc.Edit.ViewInfo.TrackInfo);
			}
		}
		protected override AccessibleStates GetState() {
			if(trackBarAcc == null) return base.GetState();
			// The button is reported Invisible when the value equals Minimum. The range variant
			// supplies the lower thumb through GetValue.
			if(GetValue() == trackBarAcc.Edit.Properties.Minimum) return AccessibleStates.Invisible;
			return AccessibleStates.Default;
		}
		protected virtual int GetValue() {
			return trackBarAcc.Edit.Value;
		}
	}
	public class TrackBarIndicatorAccessible : TrackBarItemAccessible, IScrollProvider {
		public TrackBarIndicatorAccessible(TrackBarAccessible trAcc) : base(trAcc) {}
		protected override string GetName() {
			return "Position";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Indicator;
		}
		public override System.Drawing.Rectangle ClientBounds {
			get {
				if(trackBarAcc == null)
					return Rectangle.Empty;
				return trackBarAcc.Edit.ViewInfo.ThumbBounds;
			}
		}
		public virtual double HorizontalScrollPercent {
			get {
				int max = trackBarAcc.Edit.Properties.Maximum;
				int min = trackBarAcc.Edit.Properties.Minimum;
				if(trackBarAcc.Edit.Properties.Orientation == Orientation.Vertical) return 0;
				// For example, with min 10, max 110 and Value 35, this gives 25.
				return (trackBarAcc.Edit.Value - min) * 100.0 / (max - min);
			}
		}
		public virtual double VerticalScrollPercent {
			get {
				int max = trackBarAcc.Edit.Properties.Maximum;
				int min = trackBarAcc.Edit.Properties.Minimum;
				if(trackBarAcc.Edit.Properties.Orientation == Orientation.Horizontal) return 0;
				return (trackBarAcc.Edit.Value - min) * 100.0 / (max - min);
			}
		}
		/// <summary>
		/// A view size of 0 is reported on both axes.
		/// </summary>
		public double HorizontalViewSize { get { return 0; } }
		public double VerticalViewSize { get { return 0; } }
		/// <summary>
		/// Exactly one axis is scrollable, chosen by the editor's orientation.
		/// </summary>
		public bool HorizontallyScrollable { get { return trackBarAcc.Edit.Properties.Orientation == Orientation.Horizontal; } }
		public bool VerticallyScrollable { get { return trackBarAcc.Edit.Properties.Orientation == Orientation.Vertical; } }
		protected override AccessibleStates GetState() {
			return AccessibleStates.Default ;
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if(pattern == AutomationPattern.Scroll)
				return this;
			return base.GetPatternProvider(pattern);
		}
		public virtual void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) {
			int value = GetScrollAmount(horizontalAmount, verticalAmount);
			// The signed step is added directly to the editor value. Amounts with no matching
			// case, such as NoAmount, add 0.
			trackBarAcc.Edit.Value += value;
		}
		/// <summary>
		/// Only the amount for the bar's own orientation is read and the other is ignored.
		/// Decrements return the negated SmallChange or LargeChange; for example, a LargeChange of
		/// 5 gives -5.
		/// </summary>
		protected virtual int GetScrollAmount(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) {
			int value = 0;
			if(trackBarAcc.Edit.Properties.Orientation == Orientation.Vertical) {
				switch(verticalAmount) {
					case ScrollAmount.LargeDecrement:
						value = -trackBarAcc.Edit.Properties.LargeChange;
						break;
					case ScrollAmount.SmallDecrement:
						value = -trackBarAcc.Edit.Properties.SmallChange;
						break;
					case ScrollAmount.LargeIncrement:
						value = trackBarAcc.Edit.Properties.LargeChange;
						break;
					case ScrollAmount.SmallIncrement:
						value = trackBarAcc.Edit.Properties.SmallChange;
						break;
				}
			} else {
				switch(horizontalAmount) {
					case ScrollAmount.LargeDecrement:
						value = -trackBarAcc.Edit.Properties.LargeChange;
						break;
					case ScrollAmount.SmallDecrement:
						value = -trackBarAcc.Edit.Properties.SmallChange;
						break;
					case ScrollAmount.LargeIncrement:
						value = trackBarAcc.Edit.Properties.LargeChange;
						break;
					case ScrollAmount.SmallIncrement:
						value = trackBarAcc.Edit.Properties.SmallChange;
						break;
				}
			}
			return value;
		}
		public virtual void SetScrollPercent(double horizontalPercent, double verticalPercent) {
			int max = trackBarAcc.Edit.Properties.Maximum;
			int min = trackBarAcc.Edit.Properties.Minimum;
			if(trackBarAcc.Edit.Properties.Orientation == Orientation.Vertical) {
				// For example, with min 10, max 110 and 50 percent, this gives 60. The int cast
				// truncates, and only the percentage for the bar's orientation is used.
				trackBarAcc.Edit.Value = (int)(verticalPercent * (max - min) / 100 + min);
				return;
			}
			trackBarAcc.Edit.Value = (int)(horizontalPercent * (max - min) / 100 + min);
		}
	}
	/// <summary>
	/// This adds nothing and behaves exactly like TrackBarAccessible.
	/// </summary>
	public class ZoomTrackBarAccessible : TrackBarAccessible {
		public ZoomTrackBarAccessible(RepositoryItem item) : base(item) { }
	}
}
