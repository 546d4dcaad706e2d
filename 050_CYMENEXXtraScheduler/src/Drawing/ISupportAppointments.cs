/*
 * Declares what appointment layout and painting code reads from its host beyond
 * ISupportAppointmentsBase. This covers appearance, image collections and the image provider,
 * more-button creation, minimum size and display flags, and clipping flags for images and text. It
 * also covers the time-zone helper, format strings, the HTML template context and lookups of
 * status and label color.
 */
using CYMENEX.XtraScheduler.Html;
namespace CYMENEX.XtraScheduler.Drawing
{
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.XtraScheduler.Services;
    using CYMENEX.XtraScheduler.Utils;
    using CYMENEX.Utils.Drawing.Helpers;

    public interface ISupportAppointments : ISupportAppointmentsBase
    {
        object AppointmentImages { get; }
        Size CalculateMoreButtonMinSize();
        AppearanceObject AppointmentAppearance { get; }
        MoreButton CreateMoreButton();
        bool ShowMoreButtons { get; }
        bool ShowClippedImages { get; }
        bool ShowClippedText { get; }
        TimeZoneHelper TimeZoneHelper { get; }
        IAppointmentFormatStringService GetFormatStringProvider();
        /// <summary>
        /// Status and label color are both looked up by an untyped id object.
        /// </summary>
        IAppointmentStatus GetStatus(object statusId);
        Color GetLabelColor(object labelId);
        bool DrawMoreButtonsOverAppointments { get; }
        bool ShouldShowContainerScrollBar();
        SchedulerHtmlTemplateContext HtmlTemplateContext { get; }
        bool OverriddenAppointmentForeColor { get; }
        AppointmentImageProvider AppointmentImageProvider { get; }
        ImageCollection DefaultAppointmentImages { get; }
        SvgImageCollection DefaultAppointmentSvgImages { get; }
    }
}
