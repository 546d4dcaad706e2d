/*
 * Date-entry dialog: the constructor builds and scales its controls, then seeds the public
 * dateEditor with the given date for callers to read after OK.
 */
using System;
using System.Windows.Forms;
using Allabex.Core.WinViews.Utils;

namespace Allabex.Smeta.WinViews.Forms
{
    public partial class FormDateChange : Form
    {
        public FormDateChange(DateTime date)
        {
            ShowInTaskbar = false;
            AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);

            dateEditor.EditValue = date;
        }
    }
}
