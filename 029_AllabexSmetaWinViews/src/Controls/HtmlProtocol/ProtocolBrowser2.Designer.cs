namespace Allabex.Smeta.WinViews.Controls.HtmlProtocol
{
    partial class ProtocolBrowser2
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContainerControl MainContainerControl;
        private System.Windows.Forms.SplitContainer MainSplitContainer;
        private TheArtOfDev.HtmlRenderer.WinForms.HtmlPanel HtmlRenderer;
        private System.Windows.Forms.WebBrowser WebBrowser;

        private void InitializeComponent()
        {
            MainContainerControl = new System.Windows.Forms.ContainerControl();
            MainSplitContainer = new System.Windows.Forms.SplitContainer();
            HtmlRenderer = new TheArtOfDev.HtmlRenderer.WinForms.HtmlPanel();
            WebBrowser = new System.Windows.Forms.WebBrowser();
            MainContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)MainSplitContainer).BeginInit();
            MainSplitContainer.Panel1.SuspendLayout();
            MainSplitContainer.Panel2.SuspendLayout();
            MainSplitContainer.SuspendLayout();
            SuspendLayout();
            // 
            // MainContainerControl
            // 
            MainContainerControl.Controls.Add(MainSplitContainer);
            MainContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            MainContainerControl.Location = new System.Drawing.Point(0, 0);
            MainContainerControl.Name = "MainContainerControl";
            MainContainerControl.Size = new System.Drawing.Size(640, 480);
            MainContainerControl.TabIndex = 0;
            MainContainerControl.Text = "containerControl1";
            // 
            // MainSplitContainer
            // 
            MainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            MainSplitContainer.Location = new System.Drawing.Point(0, 0);
            MainSplitContainer.Name = "MainSplitContainer";
            // 
            // MainSplitContainer.Panel1
            // 
            MainSplitContainer.Panel1.Controls.Add(HtmlRenderer);
            // 
            // MainSplitContainer.Panel2
            // 
            MainSplitContainer.Panel2.Controls.Add(WebBrowser);
            MainSplitContainer.Size = new System.Drawing.Size(640, 480);
            MainSplitContainer.SplitterDistance = 318;
            MainSplitContainer.TabIndex = 0;
            // 
            // HtmlRenderer
            // 
            HtmlRenderer.AutoScroll = true;
            HtmlRenderer.AutoScrollMinSize = new System.Drawing.Size(318, 17);
            HtmlRenderer.AvoidGeometryAntialias = false;
            HtmlRenderer.AvoidImagesLateLoading = false;
            HtmlRenderer.BackColor = System.Drawing.SystemColors.Window;
            HtmlRenderer.BaseStylesheet = null;
            HtmlRenderer.Dock = System.Windows.Forms.DockStyle.Fill;
            HtmlRenderer.Location = new System.Drawing.Point(0, 0);
            HtmlRenderer.Name = "HtmlRenderer";
            HtmlRenderer.Size = new System.Drawing.Size(318, 480);
            HtmlRenderer.TabIndex = 0;
            HtmlRenderer.Text = "htmlPanel1";
            // 
            // WebBrowser
            // 
            WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            WebBrowser.Location = new System.Drawing.Point(0, 0);
            WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            WebBrowser.Name = "WebBrowser";
            WebBrowser.Size = new System.Drawing.Size(318, 480);
            WebBrowser.TabIndex = 0;
            // 
            // ProtocolBrowser2
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(MainContainerControl);
            Name = "ProtocolBrowser2";
            Size = new System.Drawing.Size(640, 480);
            MainContainerControl.ResumeLayout(false);
            MainSplitContainer.Panel1.ResumeLayout(false);
            MainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)MainSplitContainer).EndInit();
            MainSplitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
	}
}
