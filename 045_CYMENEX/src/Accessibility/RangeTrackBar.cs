/*
 * Makes a two-thumb range track bar accessible: the bar reports its value as "min - max" and
 * exposes two thumb children and two page areas. The Min thumb supplies the UIA RangeValue pattern
 * and scrolling. Each of its writes builds a new TrackBarRange that changes only the lower end and
 * keeps the current upper end.
 */
namespace CYMENEX.Accessibility {
	using System;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Repository;
	using System.Windows.Forms;
	using System.Drawing;
	using CYMENEX.UIAutomation;

	public class RangeTrackBarAccessible : TrackBarAccessible {
		public RangeTrackBarAccessible(RepositoryItem item) : base(item) {
			// Both thumb objects are created once and reused whenever CreateThumbAccessible adds
			// the children.
			MinThumbAccessible = new TrackBarMinThumbAccessible(this);
			MaxThumbAccessible = new TrackBarMaxThumbAccessible(this);
		}
		RangeTrackBarControl RangeTrackBar { get { return Edit as RangeTrackBarControl; } }
		public override string Value {
			get {
				// For example, a range of 10 to 40 is reported as "10 - 40".
				var value = RangeTrackBar.Value;
				return value.Minimum + " - " + value.Maximum;
			}
		}
		protected override AccessibleStates GetState() {
			return AccessibleStates.Default;
		}
		protected override int GetThumbCount() {
			return 2;
		}
		protected internal TrackBarMinThumbAccessible MinThumbAccessible { get; }
		protected internal TrackBarMaxThumbAccessible MaxThumbAccessible { get; }
		protected override void CreateThumbAccessible() {
			AddChild(MinThumbAccessible);
			AddChild(MaxThumbAccessible);
		}
		protected override void CreateLeftAndRightPageAccessible() {
			AddChild(new RangeTrackBarLeftPageAccessible(this));
			AddChild(new RangeTrackBarRightPageAccessible(this));
		}
	}
	public class TrackBarMinThumbAccessible : TrackBarIndicatorAccessible, IRangeValueProvider {
		static readonly string ThumbName = "Min";
		/// <summary>
		/// Resolved on every access through the base class's track-bar accessible; null when that
		/// editor is not a range track bar.
		/// </summary>
		RangeTrackBarControl Edit { get { return (trackBarAcc?.Edit as RangeTrackBarControl); } }
		public TrackBarMinThumbAccessible(RangeTrackBarAccessible owner) : base(owner) { }
		protected override string GetName() {
			return ThumbName;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Slider;
		}
		public override Rectangle ClientBounds { get { return Edit?.ViewInfo.MinThumbBounds ?? Rectangle.Empty; } }
		protected override AccessibleStates GetState() {
			// Focused only while the editor contains focus and its selected thumb is the Minimum
			// one.
			AccessibleStates states = base.GetState() | AccessibleStates.Focusable;
			var edit = Edit;
			if(edit != null && edit.EditorContainsFocus && edit.SelectedThumb == RangeTrackBarThumb.Minimum)
				states |= AccessibleStates.Focused;
			return states;
		}
		/// <summary>
		/// The thumb itself answers the RangeValue pattern, using the members below.
		/// </summary>
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if(pattern == AutomationPattern.RangeValue)
				return this;
			return base.GetPatternProvider(pattern);
		}
		#region UIA RangeValue
		public override string Value {
			get {
				if(Edit == null) return string.Empty;
				// Reported in edit-value units, converted from the internal Minimum value.
				return Edit.Properties.ConvertValueToEditValue(Edit.Value.Minimum).ToString();
			}
			set {
				if(Edit == null) return;
				// When a multiplier is set, the text is converted back to the internal value.
				// Otherwise it must parse as an int, and failed parses are ignored.
				if (Edit.Properties.valueMultiplier != null) {
					int val = Edit.Properties.ConvertEditValueToValue(value);
					Edit.Value = new TrackBarRange(val, Edit.Value.Maximum);
				} else {
					int val;
					if (int.TryParse(value, out val)) {
						Edit.Value = new TrackBarRange(val, Edit.Value.Maximum);
					}
				}
			}
		}
		public override double HorizontalScrollPercent {
			get {
				var edit = Edit;
				if(edit != null && edit.Properties.Orientation == Orientation.Horizontal) {
					// Divides the offset from Minimum by the range width. With Minimum 0 and
					// Maximum 200, a value of 50 gives 25.
					return (double)((edit.Value.Minimum - edit.Properties.Minimum) * 100.0) / (edit.Properties.Maximum - edit.Properties.Minimum);
				}
				return 0;
			}
		}
		public override double VerticalScrollPercent {
			get {
				var edit = Edit;
				if(edit != null && edit.Properties.Orientation == Orientation.Vertical) {
					// Same formula as the horizontal case; it reports 0 for the axis that does not
					// match the orientation.
					return (double)((edit.Value.Minimum - edit.Properties.Minimum) * 100.0) / (edit.Properties.Maximum - edit.Properties.Minimum);
				}
				return 0;
			}
		}
		public override void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) {
			var edit = Edit;
			if(edit != null) {
				// The step from the base class is added to the lower end only.
				int change = GetScrollAmount(horizontalAmount, verticalAmount);
				edit.Value = new TrackBarRange(edit.Value.Minimum + change, edit.Value.Maximum);
			}
		}
		public override void SetScrollPercent(double horizontalPercent, double verticalPercent) {
			var edit = Edit;
			if(edit != null) {
				// Inverse of the percent getters: with Minimum 0 and Maximum 200, 25% gives 25 ×
				// 200 / 100 + 0 = 50. The cast truncates any fraction.
				int max = edit.Properties.Maximum;
				int min = edit.Properties.Minimum;
				if(edit.Properties.Orientation == Orientation.Vertical)
					edit.Value = new TrackBarRange((int)((verticalPercent * (max - min)) / 100 + min), edit.Value.Maximum);
				else 
					edit.Value = new TrackBarRange((int)((horizontalPercent * (max - min)) / 100 + min), edit.Value.Maximum);
			}
		}
		#region IRangeValueProvider
		public void SetValue(double value) {
			if(Edit == null) return;
			// Truncates toward zero, so 12.9 becomes 12.
			Edit.Value = new TrackBarRange((int)value, Edit.Value.Maximum);
		}
		/// <summary>
		/// The raw lower value, unlike the string Value, which goes through
		/// ConvertValueToEditValue.
		/// </summary>
		double IRangeValueProvider.Value { get { return Edit?.Value.Minimum ?? 0; } }
		public bool IsReadOnly { get { return Edit?.ReadOnly ?? false; } }
		/// <summary>
		/// The upper limit is the other thumb's current value, not the track bar's maximum, while
		/// Minimum is the track bar's own minimum.
		/// </summary>
		public double Maximum { get { return Edit?.Value.Maximum ?? 0; } }
		public double Minimum { get { return Edit?.Properties.Minimum ?? 0; } }
		public double LargeChange { get { return Edit?.Properties.LargeChange ?? 0; } }
		public double SmallChange { get { return Edit?.Properties.SmallChange ?? 0; } }
		#endregion
		#endregion
	}
}
