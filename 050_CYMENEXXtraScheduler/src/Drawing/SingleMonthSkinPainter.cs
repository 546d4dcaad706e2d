/*
 * Skinned single-month painter whose only change is taking the out-of-scope day colour from the
 * active skin.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraScheduler.Drawing {
	public class SingleMonthSkinPainter : SingleMonthPainter {
		public SingleMonthSkinPainter(bool isRightToLeft, SchedulerHeaderPainter headerPainter, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft, headerPainter) {
			this.LookAndFeel = lookAndFeel;
		}
		public UserLookAndFeel LookAndFeel { get; private set; }
		public override Color GetOutOfScopeDaysBackColor(SchedulerColorSchema colorSchema) {
			// The skin's alpha option is read with the schema cell colour's own alpha passed as
			// the default value. If the skin defines no outer day colour, the plain schema colour
			// is returned instead. Otherwise the skin colour is given that alpha and blended with
			// CellLight.
			int alpha = SkinPainterHelper.GetSkinIntegerProperty(this.LookAndFeel, SchedulerSkins.OptOuterDayAlpha, colorSchema.Cell.A);
			Color skinBackColor = SkinPainterHelper.GetSkinColorProperty(LookAndFeel, SchedulerSkins.OuterDayBackColor, Color.Empty);
			if (skinBackColor.IsEmpty)
				return base.GetOutOfScopeDaysBackColor(colorSchema);
			Color outerBackColor = Color.FromArgb(alpha, skinBackColor);
			return DXColor.Blend(outerBackColor, colorSchema.CellLight);
		}
	}
}
