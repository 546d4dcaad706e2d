/*
 * A note panel that loads its arrow image from an embedded resource at construction. It excludes
 * that image from designer serialization so the resource image is always used.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.ViewInfo;

namespace CYMENEX.Utils.Frames {
	public class NotePanelEx : NotePanel {
		public NotePanelEx()
			: base() {
			ArrowImage = ResourceImageHelperCore.CreateImageFromResources("CYMENEX.Utils.XtraFrames.description.png", typeof(NotePanelEx).Assembly);
		}
		protected override bool ShouldSerializeArrowImage() { return false; }
	}
}
