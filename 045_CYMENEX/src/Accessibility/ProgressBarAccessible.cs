/*
 * Exposes a progress bar with the ProgressBar role and the RangeValue pattern. Value is the
 * percentage as text, and the range comes from the repository item's Minimum and Maximum. Setting
 * Value parses a percentage and maps it into that range, while SetValue sets Position directly.
 * MarqueeProgressBarAccessible reports the Animation role with the fixed states Focusable and
 * ReadOnly.
 */
using System;

using CYMENEX.XtraEditors;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.UIAutomation;

namespace CYMENEX.Accessibility
{
	public class ProgressBarAccessible : BaseEditAccessible, IRangeValueProvider
	{
		public ProgressBarAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }

		protected CYMENEX.XtraEditors.Repository.RepositoryItemProgressBar Item { get { return base.Item as CYMENEX.XtraEditors.Repository.RepositoryItemProgressBar; } }
		protected CYMENEX.XtraEditors.ProgressBarControl Edit { get { return base.Edit as CYMENEX.XtraEditors.ProgressBarControl; } }
		protected CYMENEX.XtraEditors.ViewInfo.ProgressBarViewInfo ViewInfo { get { return (Edit != null ? Edit.ViewInfo : null) as CYMENEX.XtraEditors.ViewInfo.ProgressBarViewInfo; } }

		public override string Value
		{
			get
			{
				if(ViewInfo == null) return null;
				// The text has the form "45%", built from the view info's percentage.
				return string.Format("{0}%", ViewInfo.GetPercents());
			}
			set
			{
				if(Edit == null) return;
				string source = value;
				// Everything from the first percent sign on is dropped, so "40%" becomes "40".
				if(source.Contains("%"))
					source = source.Substring(0, source.IndexOf("%"));
				float percent;
				// Text that does not parse as a number leaves Position unchanged.
				if(float.TryParse(source, out percent))
				{
					// Example: Minimum 0, Maximum 200 and "40%" give 0 + round(200 * 0.4) = 80.
					// The percent is not clamped, so "150%" gives 300.
					int val = Item.Minimum + (int)Math.Round((Item.Maximum - Item.Minimum) * (float)(percent / 100.0f));
					Edit.Position = val;
				}
			}
		}

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.ProgressBar;
		}

		protected override object GetPatternProvider(AutomationPattern pattern)
		{
			if(pattern == AutomationPattern.RangeValue)
				return this;
			return base.GetPatternProvider(pattern);
		}

		#region IRangeValueProvider
		bool IRangeValueProvider.IsReadOnly { get { return true; } }
		double IRangeValueProvider.Minimum { get { return Item.Minimum; } }
		double IRangeValueProvider.Maximum { get { return Item.Maximum; } }
		double IRangeValueProvider.Value
		{
			get
			{
				// Reads 0 when there is no edit control.
				return Edit != null ? Edit.Position : 0;
			}
		}
		/// <summary>
		/// The small change and the large change are both one unit.
		/// </summary>
		double IRangeValueProvider.SmallChange { get { return 1; } }
		double IRangeValueProvider.LargeChange { get { return 1; } }
		/// <summary>
		/// The value is rounded to the nearest integer with Math.Round's default midpoint rule, so
		/// 12.6 gives 13 and 12.5 gives 12.
		/// </summary>
		void IRangeValueProvider.SetValue(double value) { if(Edit != null) Edit.Position = (int)Math.Round(value); }
		#endregion
	}
	public class MarqueeProgressBarAccessible : BaseEditAccessible
	{
		public MarqueeProgressBarAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }

		protected CYMENEX.XtraEditors.Repository.RepositoryItemMarqueeProgressBar Item { get { return base.Item as CYMENEX.XtraEditors.Repository.RepositoryItemMarqueeProgressBar; } }
		protected CYMENEX.XtraEditors.MarqueeProgressBarControl Edit { get { return base.Edit as CYMENEX.XtraEditors.MarqueeProgressBarControl; } }

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Animation;
		}
		protected override AccessibleStates GetState()
		{
			// Fixed states are returned without using the base state.
			return AccessibleStates.Focusable | AccessibleStates.ReadOnly;
		}
	}
}
