/*
 * Narrows the slotted horizontal scroll effect to one scroll region, kept as the only entry in the
 * inherited slot list.
 */
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	public class HorizontalScrollEffect : SlottedHorizontalScrollEffect {
		public HorizontalScrollEffect(SchedulerControl control, SchedulerAnimationInfo prevAnimationInfo, SchedulerAnimationInfo currentAnimationInfo)
			: base(control, prevAnimationInfo, currentAnimationInfo) {
			// Seeds one empty slot so ScrollBounds can read index 0 before it is ever assigned.
			SlotsBounds.Add(Rectangle.Empty);
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<Rectangle> SlotsBounds { get { return base.SlotsBounds; } }
		public Rectangle ScrollBounds {
			get { return SlotsBounds[0]; }
			// Clearing first makes the new bounds slot 0 and drops any earlier slots.
			set {
				SlotsBounds.Clear();
				SlotsBounds.Add(value);
			}
		}
	}
}
