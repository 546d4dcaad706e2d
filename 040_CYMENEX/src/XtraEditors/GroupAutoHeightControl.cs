/*
 * Resizes a group control to fit one child that implements IAutoHeightControl. That child's
 * HeightChanged event, the group's own resize, and switching AutoHeight back on all run
 * OnHeightControlChanged. It asks the child for its content height, converts that to outer bounds,
 * and clamps the result to MinHeight and MaxHeight.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection.Emit;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors
{
	[ToolboxItem(false)]
	public class GroupAutoHeightControl : GroupControl
	{
		int minHeight;
		int maxHeight;
		bool autoHeight = true;
		XtraEditors.Controls.IAutoHeightControl autoHeightControl;
		/// <summary>
		/// Reentrancy counter: SetBoundsCore triggers OnResize, which calls back into
		/// OnHeightControlChanged, and a nonzero count makes that nested call return at once.
		/// </summary>
		int lockChangeHeight;
		public GroupAutoHeightControl()
		{
			minHeight = 0;
			maxHeight = 0;
		}
		[DefaultValue(0), Category("Behavior")]
		public int MinHeight
		{
			get { return minHeight; }
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				if (MinHeight == value)
					return;
				minHeight = value;
			}
		}
		[DefaultValue(0), Category("Behavior")]
		public int MaxHeight
		{
			get { return maxHeight; }
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				if (MaxHeight == value)
					return;
				maxHeight = value;
			}
		}
		[DefaultValue(true), Category("Behavior")]
		public bool AutoHeight
		{
			get { return autoHeight; }
			set
			{
				if (AutoHeight == value)
					return;
				autoHeight = value;
				if (AutoHeight) CheckUpdateHeight();
			}
		}
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			var h = e.Control as Controls.IAutoHeightControl;
			// While one auto-height child is tracked, further auto-height children are not
			// subscribed.
			if ((autoHeightControl == null) && (h != null))
			{
				autoHeightControl = h;
				autoHeightControl.HeightChanged += OnHeightControlChanged;
			}
		}
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if ((e.Control == autoHeightControl) && (e.Control != null))
			{
				autoHeightControl.HeightChanged -= OnHeightControlChanged;
				autoHeightControl = null;
			}
		}
		void OnHeightControlChanged(object sender, EventArgs e)
		{
			if (!AutoHeight || (autoHeightControl == null) || !autoHeightControl.SupportsAutoHeight || (lockChangeHeight > 0))
				return;
			if (!IsHandleCreated) return;
			lockChangeHeight++;
			try
			{
				int h = Height;
				var GInfo = ViewInfo.GInfo;
				GInfo.AddGraphics(null, ScaleDPI);
				try
				{
					h = autoHeightControl.CalcHeight(GInfo.Cache);
					// The child's height is wrapped as a client rectangle, and the height of the
					// matching outer bounds is taken, so the group's own frame is added to the
					// content height.
					h = CalcBoundsByClient(GInfo.Graphics, new Rectangle(0, 0, 100, h)).Height;
				}
				finally
				{
					GInfo.ReleaseGraphics();
				}
				// Zero means no limit. With MinHeight 50 and MaxHeight 200, a computed 30 becomes
				// 50 and a computed 250 becomes 200. MaxHeight is applied last, so it wins when it
				// is smaller than MinHeight.
				if (MinHeight != 0)
					h = Math.Max(MinHeight, h);
				if (MaxHeight != 0)
					h = Math.Min(MaxHeight, h);
				if (Height != h)
					this.SetBoundsCore(Left, Top, Width, h, BoundsSpecified.Height);
			}
			finally
			{
				lockChangeHeight--;
			}
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CheckUpdateHeight();
			CheckInfo(false);
		}
		void CheckUpdateHeight()
		{
			OnHeightControlChanged(this, EventArgs.Empty);
		}
	}
}
