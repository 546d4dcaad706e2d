/*
 * A user control that fills itself with a WinHostContainer created in its designer part, sized 602
 * by 303 by default. It implements IKSControl and IWinMonoControl. The explicit interface members
 * below pass every get, set and call to the matching UserControl member. Layout code working only
 * through IWinMonoControl therefore positions, sizes, shows and enables the actual WinForms
 * control. No separate state is kept, so the interface values and the control values stay equal.
 */
using System.Windows.Forms;
using Allabex.Core.Views.Controls;

namespace Allabex.Smeta.WinViews.Controls
{
    public partial class SmetaHistoryFixedAssetsContainer: UserControl, IKSControl, IWinMonoControl
    {
        public SmetaHistoryFixedAssetsContainer()
        {
            // The designer setup must run before the control is used. Without it, WinHostContainer
            // stays null.
            InitializeComponent();
        }

        /// <summary>
        /// Naming through IKSControl writes Control.Name directly.
        /// </summary>
        string IKSControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        int IWinMonoControl.TabIndex
        {
            get { return TabIndex; }
            set { TabIndex = value; }
        }

        bool IWinMonoControl.TabStop
        {
            get { return TabStop; }
            set { TabStop = value; }
        }

        int IWinMonoControl.Top
        {
            get { return Top; }
            set { Top = value; }
        }

        int IWinMonoControl.Left
        {
            get { return Left; }
            set { Left = value; }
        }

        /// <summary>
        /// Right has no setter because WinForms computes it as Left plus Width. For example, a Left
        /// of 0 and a Width of 602 give 602.
        /// </summary>
        int IWinMonoControl.Right
        {
            get { return Right; }
        }

        int IWinMonoControl.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        int IWinMonoControl.Height
        {
            get { return Height; }
            set { Height = value; }
        }

        System.Drawing.Point IWinMonoControl.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        System.Drawing.Size IWinMonoControl.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        bool IWinMonoControl.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        bool IWinMonoControl.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        void IWinMonoControl.BringToFront()
        {
            BringToFront();
        }

        /// <summary>
        /// Converts a point from this control's client coordinates to screen coordinates.
        /// </summary>
        System.Drawing.Point IWinMonoControl.PointToScreen(System.Drawing.Point point)
        {
            return PointToScreen(point);
        }
    }
}
