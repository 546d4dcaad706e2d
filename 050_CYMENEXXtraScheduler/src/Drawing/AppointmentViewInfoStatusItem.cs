/*
 * Models the status strip drawn for one appointment as a pair of status view infos: a background
 * that spans the whole appointment interval with an empty status, and a foreground that carries
 * the appointment's own status over a given sub-interval. The item's bounds are the background's
 * bounds, and drawing is handed to the appointment painter's status painter. Selection,
 * orientation and border color are written to both view infos together. A dictionary of cached
 * images keyed by rectangle is disposed whenever it is replaced, whenever the selection changes
 * and when the item is disposed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Data.Filtering;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.DirectXPaint;
using System.Runtime.InteropServices;
namespace CYMENEX.XtraScheduler.Drawing {
    public class AppointmentViewInfoStatusItem : ViewInfoItem {
        AppointmentStatusViewInfo backgroundViewInfo;
        AppointmentStatusViewInfo foregroundViewInfo;
        int maskImageIndex;
        Dictionary<Rectangle, Image> cachedImages;
        ID2D1Bitmap directXBitmap;
        string skinElementName;
        ViewInfoItemAlignment alignment;
        bool isAppointmentSelected;
        /// <summary>
        /// Base color from which CheckStatusBorderColor derives a darker border; it stays
        /// Color.Empty until assigned.
        /// </summary>
        protected internal System.Drawing.Color AppointmentColor { get; set; } = System.Drawing.Color.Empty;
        public AppointmentViewInfoStatusItem(AppointmentViewInfo aptViewInfo, CYMENEX.XtraScheduler.TimeInterval statusInterval) {
            Guard.ArgumentNotNull(aptViewInfo, "aptViewInfo");
            Guard.ArgumentNotNull(statusInterval, "statusInterval");
            this.InitializeStatusViewInfos(aptViewInfo, statusInterval);
        }
        public virtual AppointmentStatusViewInfo BackgroundViewInfo { get { return backgroundViewInfo; } }
        public virtual AppointmentStatusViewInfo ForegroundViewInfo { get { return foregroundViewInfo; } }
        protected internal virtual string SkinElementName { get { return skinElementName; } set { skinElementName = value; } }
        public virtual ViewInfoItemAlignment Alignment { get { return alignment; } protected internal set { alignment = value; } }
        public override Rectangle Bounds { get { return backgroundViewInfo.Bounds; } set { backgroundViewInfo.Bounds = value; } }
        public int MaskImageIndex {
            get { return maskImageIndex; }
            set {
                maskImageIndex = value;
            }
        }
        /// <summary>
        /// Assigning a new dictionary first disposes every image in the current one, so the item
        /// owns the images it holds.
        /// </summary>
        public Dictionary<Rectangle, Image> CachedImages {
            get { return cachedImages; }
            set {
                if(cachedImages != null) {
                    foreach(Image image in cachedImages.Values)
                        image.Dispose();
                    cachedImages = null;
                }
                cachedImages = value;
            }
        }
        internal override System.Drawing.Color ForeColor { get; set; }

        [System.Security.SecuritySafeCritical]
        void ReleaseDirectXBitmap() {
            if(this.directXBitmap != null) {
                Marshal.ReleaseComObject(this.directXBitmap);
                this.directXBitmap = null;
            }
        }
        /// <summary>
        /// Both view infos start with the appointment's border color and an empty ActualColor. Only
        /// the foreground gets the real status and the narrower status interval; the background
        /// gets AppointmentStatus.Empty over the full appointment interval.
        /// </summary>
        protected internal virtual void InitializeStatusViewInfos(AppointmentViewInfo aptViewInfo, CYMENEX.XtraScheduler.TimeInterval statusInterval) {
            System.Drawing.Color aptBorderColor = aptViewInfo.Appearance.GetBorderColor();
            this.foregroundViewInfo = new AppointmentStatusViewInfo(aptViewInfo.Status, aptBorderColor);
            this.backgroundViewInfo = new AppointmentStatusViewInfo(AppointmentStatus.Empty, aptBorderColor);
            this.foregroundViewInfo.Interval = statusInterval;
            this.backgroundViewInfo.Interval = aptViewInfo.Interval;
            this.foregroundViewInfo.ActualColor = System.Drawing.Color.Empty;
            this.backgroundViewInfo.ActualColor = System.Drawing.Color.Empty;
        }
        /// <summary>
        /// Ignores the available bounds and reports the size already assigned through Bounds.
        /// </summary>
        protected internal override Size CalcContentSize(GraphicsCache cache, System.Drawing.Rectangle availableBounds) {
            return this.Bounds.Size;
        }
        /// <summary>
        /// The painter must be an AppointmentPainter; any other painter type throws
        /// InvalidCastException at the cast.
        /// </summary>
        public override void Draw(GraphicsCache cache, IViewInfoItemPainter painter) {
            ((AppointmentPainter)painter).StatusPainter.Draw(cache, this);
        }
        /// <summary>
        /// Looks only at the RGB channels, so a pure black border counts as unset whatever its
        /// alpha.
        /// </summary>
        bool HasStatusBorderColor {
            get {
                System.Drawing.Color color = ForegroundViewInfo.BorderColor;
                return color.R != 0 || color.G != 0 || color.B != 0;
            }
        }
        protected internal bool IsAppointmentSelected {
            get { return isAppointmentSelected; }
            set {
                // Returning early on an unchanged value keeps the cached images alive; on a real
                // change they are disposed before the new state reaches both view infos.
                if(IsAppointmentSelected == value)
                    return;
                this.isAppointmentSelected = value;
                if(CachedImages != null) {
                    foreach(Image image in CachedImages.Values)
                        image.Dispose();
                    this.CachedImages = null;
                }
                ForegroundViewInfo.Selected = BackgroundViewInfo.Selected = value;
            }
        }
        internal void SetIsVertical(bool isVertical) {
            BackgroundViewInfo.IsVerticalStatus = ForegroundViewInfo.IsVerticalStatus = isVertical;
        }
        /// <summary>
        /// Fills in a border only when a status exists and no non-black border is set yet. The same
        /// derived color goes to both view infos.
        /// </summary>
        protected internal void CheckStatusBorderColor() {
            if(ForegroundViewInfo.Status == null || HasStatusBorderColor)
                return;
            System.Drawing.Color borderColor = GenerateStatusBorderColor(this.AppointmentColor, this.ForegroundViewInfo.Status.Type);
            BackgroundViewInfo.BorderColor = borderColor;
            ForegroundViewInfo.BorderColor = borderColor;
        }
        protected override void Dispose(bool disposing) {
            if(disposing && this.cachedImages != null) {
                foreach(Image image in cachedImages.Values)
                    image.Dispose();
                this.cachedImages = null;
            }
        }
        System.Drawing.Color GenerateStatusBorderColor(System.Drawing.Color aptColor, AppointmentStatusType type) {
            if(type == AppointmentStatusType.OutOfOffice || type == AppointmentStatusType.WorkingElsewhere)
                return AppointmentStatusCollection.GetDefaultStatusColor(type);
            // Other status types get each channel of the appointment color scaled to 80% and
            // truncated, with full alpha. For example, (200, 100, 50) becomes (160, 80, 40), and a
            // channel of 255 becomes 204.
            return System.Drawing.Color.FromArgb((int)(aptColor.R * 0.800000), (int)(aptColor.G * 0.800000), (int)(aptColor.B * 0.800000));
        }
    }
}
