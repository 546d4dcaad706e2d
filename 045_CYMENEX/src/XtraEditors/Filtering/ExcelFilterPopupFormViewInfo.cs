/*
 * Lays out the bottom size bar of a filter popup and adds a clear button at the leading edge.
 * Form.IsImmediateUpdate selects between two modes. In immediate mode, the button size is measured
 * from the close button, the close button is placed at the trailing edge, and CloseButtonRect
 * reports the OK button's rectangle. Otherwise the base layout is used. Measured sizes are cached
 * until Clear resets them. CalcButtonSize must run before CalcContentRect, because placement reads
 * those sizes.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Popup;
namespace CYMENEX.XtraEditors.Filtering
{
    using System;

    using CYMENEX.Utils.Drawing;

    public class ExcelFilterPopupFormViewInfo : CustomBlobPopupFormViewInfo
    {
        /// <summary>Initializes a new instance of the ExcelFilterPopupFormViewInfo class.</summary>
        /// <param name="form">The form.</param>
        public ExcelFilterPopupFormViewInfo(ExcelFilterPopupContainerForm form) : base(form)
        {
        }
        /// <summary>Gets the form.</summary>
        public new ExcelFilterPopupContainerForm Form => base.Form as ExcelFilterPopupContainerForm;

        /// <summary>Gets the size of the button.</summary>
        protected override Size ButtonSize
        {
            get
            {
                // In immediate mode, the size computed by CalcButtonSizeBase is returned instead
                // of the base size.
                if (!IsImmediateUpdate)
                {
                    return base.ButtonSize;
                }

                return this.buttonSizeCore;
            }
        }

        /// <summary>Gets the close button rect.</summary>
        public new Rectangle CloseButtonRect
        {
            get
            {
                if (!IsImmediateUpdate)
                {
                    return base.CloseButtonRect;
                }

                // In immediate mode this property returns OkButtonRect, not fCloseButtonRect.
                // Anything that reads it, including the clear button's Y position, sees the OK
                // button's rectangle.
                return OkButtonRect;
            }
        }

        /// <summary>Gets the clear button rect.</summary>
        public Rectangle ClearButtonRect => this.clearRect;

        protected Rectangle clearRect;
        private Size clearSize;
        private Size buttonSizeCore;

        /// <summary>Gets the size of the clear button.</summary>
        protected virtual Size ClearButtonSize => this.clearSize;

        /// <summary>Gets a value indicating whether to update the immediate.</summary>
        private bool IsImmediateUpdate => Form.IsImmediateUpdate;

        /// <summary>Gets the total width buttons.</summary>
        internal int TotalWidthButtons => OkButtonRect.Width + ClearButtonRect.Width + CloseButtonRect.Width + GetButtonXIndent() * 2 + this.SizeBarIndent * 2;

        /// <summary>Gets the size bar indent.</summary>
        protected override int SizeBarIndent => 20;

        /// <summary>Gets the size bar side indent.</summary>
        protected override int SizeBarSideIndent => base.SizeBarSideIndent - 1;

        /// <summary>Gets the button x indent.</summary>
        protected override int GetButtonXIndent()
        {
            return 8;
        }

        /// <summary>Clears the button size.</summary>
        protected override void Clear()
        {
            // Resetting the cached sizes to Size.Empty makes the next CalcButtonSize measure
            // again.
            base.Clear();
            this.clearRect = Rectangle.Empty;
            this.clearSize = this.buttonSizeCore = Size.Empty;
        }

        /// <summary>Calcs the size of the button.</summary>
        protected override void CalcButtonSize()
        {
            if (IsImmediateUpdate)
            {
                CalcButtonSizeBase();
            }
            else
            {
                base.CalcButtonSize();
            }

            // The clear size is measured only once; a non-empty cached value skips measuring until
            // Clear runs.
            if (ClearButtonSize != Size.Empty)
            {
                return;
            }

            // The graphics acquired here is released in the finally block even if measuring
            // throws.
            GInfo.AddGraphics(null, Form.ScaleDPI);
            try
            {
                this.clearSize = Form.ClearButton.CalcBestFit(GInfo.Graphics);
                // The clear button gets 12 scaled pixels of padding and is never smaller than the
                // other buttons. For example, a best fit of 50 at 100% scaling becomes 62, and
                // then 75 if ButtonSize is 75 wide. ButtonSize is already computed by this point.
                this.clearSize.Width += Form.ScaleDPI.ScaleHorizontal(12);
                this.clearSize.Width = Math.Max(this.clearSize.Width, ButtonSize.Width);
                this.clearSize.Height = Math.Max(this.clearSize.Height, ButtonSize.Height);
            }
            finally
            {
                GInfo.ReleaseGraphics();
            }
        }

        protected virtual void CalcButtonSizeBase()
        {
            // In immediate mode, ButtonSize returns buttonSizeCore, so a non-empty value means it
            // was already measured.
            if (ButtonSize != Size.Empty)
            {
                return;
            }

            GInfo.AddGraphics(null, Form.ScaleDPI);
            try
            {
                this.buttonSizeCore = Form.CloseButton.CalcBestFit(GInfo.Graphics);
                // The button gets 16 scaled pixels of padding and is never smaller than
                // CloseButtonSize in either dimension.
                this.buttonSizeCore.Width += Form.ScaleDPI.ScaleHorizontal(16);
                this.buttonSizeCore.Width = Math.Max(this.buttonSizeCore.Width, CloseButtonSize.Width);
                this.buttonSizeCore.Height = Math.Max(this.buttonSizeCore.Height, CloseButtonSize.Height);
            }
            finally
            {
                GInfo.ReleaseGraphics();
            }
        }

        /// <summary>Calcs the height of the size bar.</summary>
        /// <param name="gripSize">Size of the grip.</param>
        /// <returns>System.Int32.</returns>
        protected override int CalcSizeBarHeight(Size gripSize)
        {
            int height = base.CalcSizeBarHeight(gripSize);
            if (IsImmediateUpdate)
            {
                // Immediate mode makes the bar taller by SizeBarIndent (20).
                height += SizeBarIndent;
            }
            return height;
        }

        /// <summary>Calcs the height of the size bar content.</summary>
        /// <returns>System.Int32.</returns>
        protected override int CalcSizeBarContentHeight()
        {
            // The bar content must be tall enough for the clear button even when it is the tallest
            // button.
            return Math.Max(base.CalcSizeBarContentHeight(), ClearButtonSize.Height);
        }

        /// <summary>Calcs the content rect.</summary>
        /// <param name="bounds">The bounds.</param>
        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            if (IsImmediateUpdate)
            {
                // The close button is centred vertically in the size bar. For example, with the
                // bar at Y 100 and height 40 and a button height of 24, Y = 100 + (40 − 24 + 1) /
                // 2 = 108. In left-to-right layout, its right edge sits one button indent past
                // GetX.
                this.fCloseButtonRect.Size = ButtonSize;
                this.fCloseButtonRect.Y = this.SizeBarRect.Y + (this.SizeBarRect.Height - ButtonSize.Height + 1) / 2;
                this.fCloseButtonRect.X = IsRightToLeft ? GetX() : GetX() - ButtonSize.Width + GetButtonXIndent();
            }
            // The grip correction runs after the close button is repositioned, and before the
            // clear button copies the close button's Y position.
            CorrectionPositionButtons();
            // The clear button sits at the leading edge, inset by the side indent plus the 8-pixel
            // button indent. That edge is the left side in left-to-right layout and the right side
            // in right-to-left layout.
            this.clearRect.X = IsRightToLeft ? SizeBarRect.Right - ClearButtonSize.Width - SizeBarSideIndent - GetButtonXIndent() : SizeBarRect.Left + SizeBarSideIndent + GetButtonXIndent();
            this.clearRect.Y = CloseButtonRect.Y;
            this.clearRect.Size = ClearButtonSize;
        }

        /// <summary>Gets the x.</summary>
        /// <returns>System.Int32.</returns>
        protected virtual int GetX()
        {
            // The default is the trailing edge of the size bar, inset by the side indent. A size
            // grip on that same side moves the edge to the grip's near side: its X in
            // left-to-right layout, or its Right in right-to-left layout.
            int x = IsRightToLeft ? SizeBarRect.Left + SizeBarSideIndent : SizeBarRect.Right - SizeBarSideIndent;
            if (!SizeGripRect.IsEmpty && !IsLeftSizeGrip && !IsRightToLeft)
            {
                x = SizeGripRect.X;
            }
            if (IsRightToLeft)
            {
                if (!SizeGripRect.IsEmpty && IsLeftSizeGrip)
                {
                    x = SizeGripRect.Right;
                }
            }
            return x;
        }

        private void CorrectionPositionButtons()
        {
            // In immediate mode, only the close button is shifted; otherwise both OK and close are
            // shifted.
            if (IsImmediateUpdate)
            {
                this.fCloseButtonRect.X = LeftSizeGripCorrection(this.fCloseButtonRect.X);
                return;
            }
            this.fOkButtonRect.X = LeftSizeGripCorrection(this.fOkButtonRect.X);
            this.fCloseButtonRect.X = LeftSizeGripCorrection(this.fCloseButtonRect.X);

        }

        private int LeftSizeGripCorrection(int x)
        {
            // In left-to-right layout with the grip on the left, x moves left by twice the button
            // indent: 16 pixels.
            if (!IsRightToLeft && IsLeftSizeGrip)
            {
                x -= GetButtonXIndent() * 2;
            }
            return x;
        }
    }
}
