/*
 * A note panel whose colors come from the current look and feel. It uses the Info system color as
 * background and WindowText as foreground. Both colors are reapplied whenever the look and feel
 * changes. It also loads a different arrow image from the one the base panel uses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.LookAndFeel;

namespace CYMENEX.Utils.Frames {
	public class NotePanel8_1 : NotePanelEx {
		public NotePanel8_1()
			: base() {
			ArrowImage = ResourceImageHelperCore.CreateImageFromResources("CYMENEX.Utils.XtraFrames.description2.png", typeof(NotePanelEx).Assembly);
			ChangeColors();
		}
		/// <summary>
		/// Hidden from the designer and not serialized, because ChangeColors overwrites any value
		/// set here.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor {
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			// Runs after the base handler, so the colors are resolved against the new look and
			// feel.
			ChangeColors();
		}
		void ChangeColors() {
			BackColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Info);
			ForeColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.WindowText);
		}
	}
}
