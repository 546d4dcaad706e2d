/*
 * Builds GDI+ brushes and colors for appointment statuses in appointment, cell and timeline
 * drawing. Tentative and working-elsewhere statuses get hatched patterns, either as hatch brushes
 * or as textures made from an 8x8 hatch bitmap. Other statuses get solid brushes. Every brush
 * method returns a new brush, which the caller must dispose. Two methods read a color back from a
 * brush and fall back to White for brushes they do not recognise.
 */
#region Using Directives

using Drawing = System.Drawing;
using Drawing2D = System.Drawing.Drawing2D;

#endregion Using Directives

namespace CYMENEX.XtraScheduler.Internal {
    public static class SchedulerBrushHelper {
        /// <summary>
        /// Fixed timeline palette that does not depend on any caller color. Fills use these colors,
        /// and borders use the four below.
        /// </summary>
        static readonly Drawing.Color TimelineOutOfOfficeColor = Drawing.Color.FromArgb(0x99, 0x00, 0x99);
        static readonly Drawing.Color TimelineBusyColor = Drawing.Color.FromArgb(0x42, 0x42, 0xEA);
        static readonly Drawing.Color TimelineTentativeColor1 = Drawing.Color.FromArgb(0x6A, 0x6A, 0xC6);
        static readonly Drawing.Color TimelineTentativeColor2 = Drawing.Color.FromArgb(0xE9, 0xEC, 0xFC);
        static readonly Drawing.Color TimelineWorkingElsewhereColor1 = Drawing.Color.FromArgb(0x44, 0x44, 0x44);
        static readonly Drawing.Color TimelineWorkingElsewhereColor2 = Drawing.Color.FromArgb(0xF0, 0xF0, 0xF0);

        static readonly Drawing.Color TimelineOutOfOfficeBorderColor = Drawing.Color.FromArgb(0x7A, 0x00, 0x7A);
        static readonly Drawing.Color TimelineBusyBorderColor = Drawing.Color.FromArgb(0x35, 0x35, 0xDB);
        static readonly Drawing.Color TimelineTentativeBorderColor = Drawing.Color.FromArgb(0xA4, 0xA5, 0xDE);
        static readonly Drawing.Color TimelineWorkingElsewhereBorderColor = Drawing.Color.FromArgb(0xAA, 0xAA, 0xAA);

        /// <summary>
        /// Size of the bitmap each hatch is painted into, so the texture repeats every 8 pixels.
        /// </summary>
        static readonly Drawing.Size TextureSize = new Drawing.Size(8, 8);
        
        /// <summary>
        /// Tentative puts color in the hatch foreground and working-elsewhere puts it in the
        /// background. GetColorFromAppointmentStatusType reads those same positions to get the
        /// color back.
        /// </summary>
        public static Drawing.Brush GetBrushFromAppointmentStatusType(AppointmentStatusType type, Drawing.Color color) {
            switch (type) {
                case AppointmentStatusType.Tentative:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.WideUpwardDiagonal, color, Drawing.Color.White);
                case AppointmentStatusType.WorkingElsewhere:
                    return new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Percent75, Drawing.Color.White, color);
                default:
                    return new Drawing.SolidBrush(color);
            }
        }
        /// <summary>
        /// Cell fills are translucent. Hatched statuses use alpha 150 of color. Out-of-office uses
        /// alpha 15 of the default out-of-office status color and ignores color. Every other status
        /// uses alpha 60 of color.
        /// </summary>
        public static Drawing.Brush GetCellBrushByStatusType(AppointmentStatusType type, Drawing.Color color) {
            Drawing.Brush brush;
            switch (type) {
                case AppointmentStatusType.Tentative:
                    // The hatch brush is needed only while it is painted into the texture, so the
                    // using block disposes it afterwards.
                    using (Drawing2D.HatchBrush hatchBrush = new Drawing2D.HatchBrush(Drawing2D.HatchStyle.BackwardDiagonal, Drawing.Color.FromArgb(150, color), Drawing.Color.Transparent))
                        brush = GetTextureBrushByHatchBrush(hatchBrush);
                    break;
                case AppointmentStatusType.WorkingElsewhere:
                    using (Drawing2D.HatchBrush hatchBrush = new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Percent75, Drawing.Color.Transparent, Drawing.Color.FromArgb(150, color)))
                        brush = GetTextureBrushByHatchBrush(hatchBrush);
                    break;
                case AppointmentStatusType.OutOfOffice:
                    return new Drawing.SolidBrush(Drawing.Color.FromArgb(15, AppointmentStatusCollection.GetDefaultStatusColor(AppointmentStatusType.OutOfOffice)));
                default:
                    return new Drawing.SolidBrush(Drawing.Color.FromArgb(60, color));
            }
            // Only the two hatched cases reach this line; the other cases return directly.
            return brush;
        }
        /// <summary>
        /// Same shape as GetCellBrushByStatusType but uses the fixed timeline palette, so the brush
        /// depends on type alone.
        /// </summary>
        public static Drawing.Brush GetTimelineBrushByStatusType(AppointmentStatusType type) {
            Drawing.Brush brush;
            switch (type) {
                case AppointmentStatusType.Tentative:
                    using (Drawing2D.HatchBrush hatchBrush = new Drawing2D.HatchBrush(Drawing2D.HatchStyle.BackwardDiagonal, TimelineTentativeColor1, TimelineTentativeColor2))
                        brush = GetTextureBrushByHatchBrush(hatchBrush);
                    break;
                case AppointmentStatusType.WorkingElsewhere:
                    using (Drawing2D.HatchBrush hatchBrush = new Drawing2D.HatchBrush(Drawing2D.HatchStyle.Percent75, TimelineWorkingElsewhereColor2, TimelineWorkingElsewhereColor1))
                        brush = GetTextureBrushByHatchBrush(hatchBrush);
                    break;
                case AppointmentStatusType.OutOfOffice:
                    return new Drawing.SolidBrush(TimelineOutOfOfficeColor);
                default:
                    return new Drawing.SolidBrush(TimelineBusyColor);
            }
            return brush;
        }
        /// <summary>
        /// Busy, and any status not listed, falls through to the busy border color.
        /// </summary>
        public static Drawing.Color GetTimelineCellBorderColorByStatusType(AppointmentStatusType type) {
            switch (type) {
                case AppointmentStatusType.Tentative:
                    return TimelineTentativeBorderColor;
                case AppointmentStatusType.WorkingElsewhere:
                    return TimelineWorkingElsewhereBorderColor;
                case AppointmentStatusType.OutOfOffice:
                    return TimelineOutOfOfficeBorderColor;
                default:
                    return TimelineBusyBorderColor;
            }
        }
        /// <summary>
        /// Paints the hatch once into a TextureSize bitmap and wraps the bitmap in a TextureBrush.
        /// The graphics and bitmap are disposed before the method returns.
        /// </summary>
        static Drawing.Brush GetTextureBrushByHatchBrush(Drawing2D.HatchBrush brush) {
            using (Drawing.Bitmap bitmap = new Drawing.Bitmap(TextureSize.Width, TextureSize.Height)) {
                using (Drawing.Graphics graphics = Drawing.Graphics.FromImage(bitmap)) {
                    graphics.FillRectangle(brush, 0, 0, TextureSize.Width, TextureSize.Height);
                }
                return new Drawing.TextureBrush(bitmap);
            }
        }
        /// <summary>
        /// Inverse of GetBrushFromAppointmentStatusType: Tentative reads the hatch foreground and
        /// WorkingElsewhere reads the background, so a brush made there gives its original color
        /// back. A solid brush gives its color, and anything else, texture brushes included, gives
        /// White.
        /// </summary>
        public static Drawing.Color GetColorFromAppointmentStatusType(AppointmentStatusType type, Drawing.Brush brush) {
            Drawing2D.HatchBrush hatchBrush = brush as Drawing2D.HatchBrush;
            Drawing.SolidBrush solid = brush as Drawing.SolidBrush;
            switch (type) {
                case AppointmentStatusType.Tentative:
                    return hatchBrush != null ? hatchBrush.ForegroundColor : (solid != null ? solid.Color : Drawing.Color.White);
                case AppointmentStatusType.WorkingElsewhere:
                    return hatchBrush != null ? hatchBrush.BackgroundColor : (solid != null ? solid.Color : Drawing.Color.White);
            }
            return solid != null ? solid.Color : Drawing.Color.White;
        }
        /// <summary>
        /// Ignores status and takes the background color of any hatch brush.
        /// </summary>
        public static Drawing.Color GetColor(Drawing.Brush brush) {
            Drawing.SolidBrush solidBrush = brush as Drawing.SolidBrush;
            if (solidBrush != null)
                return solidBrush.Color;
            Drawing2D.HatchBrush hatchBrush = brush as Drawing2D.HatchBrush;
            if (hatchBrush != null)
                return hatchBrush.BackgroundColor;
            return Drawing.Color.White;
        }
    }
}
