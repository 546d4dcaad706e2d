/*
 * Represents the upper-left corner header cell, drawn with all four borders and one fixed skin
 * element whatever the selection state. Custom drawing goes through the week view top-left corner
 * event, and the graphics cache is held only for that call.
 */
#region Using Directives
using System.Diagnostics.CodeAnalysis;
using ComponentModel = System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region UpperLeftCorner
	public class UpperLeftCorner : SchedulerHeader {
		public UpperLeftCorner(BaseHeaderAppearance appearance)
			: base(appearance) {
			HasLeftBorder = true;
			HasRightBorder = true;
			HasTopBorder = true;
			HasBottomBorder = true;
		}
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.UpperLeftCorner; } }
		protected internal override string CalcActualSkinElementName(bool hideSelection) {
			return SchedulerSkins.SkinUpperLeftCorner;
		}
		protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
			this.Cache = cache;
			try {
				SchedulerControl control = customDrawProvider as SchedulerControl;
				// The caption, look and feel and HTML images are passed only when the provider is
				// a SchedulerControl; otherwise each is null.
				CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(this, Bounds, defaultDrawDelegate, null, 
					control != null && control.Appearance != null ? control.Appearance.AdditionalHeaderCaption : null, 
					control != null ? control.LookAndFeel : null, 
					control != null ? control.HtmlImages : null);
				customDrawProvider.RaiseCustomDrawWeekViewTopLeftCorner(e);
				return e.Handled;
			}
			finally {
				// Cleared in finally so the header keeps no cache reference after drawing, even
				// when a handler throws.
				this.Cache = null;
			}
		}
		protected override SchedulerHeader CreateCloneInstance() {
			return new UpperLeftCorner(Appearance);
		}
	}
	#endregion
}
