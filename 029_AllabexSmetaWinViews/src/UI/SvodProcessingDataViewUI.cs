/*
 * A nested form view implementing ISvodProcessingDataView with no controls of its own. Its setup
 * only creates the component container and sets font scaling and the window text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Smeta.Views.UI;

namespace Allabex.Smeta.WinViews.UI
{
    public class SvodProcessingDataViewUI : NestedFormView, ISvodProcessingDataView
    {
        private IContainer components;

        public SvodProcessingDataViewUI()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = @"SvodProcessingDataViewUI";
        }
    }
}
