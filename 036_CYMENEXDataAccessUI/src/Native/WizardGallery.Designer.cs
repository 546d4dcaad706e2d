namespace CYMENEX.DataAccess.UI.Native {
	partial class WizardGallery {
		System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		void InitializeComponent() {
			CYMENEX.Skins.SkinPaddingEdges skinPaddingEdges1 = new CYMENEX.Skins.SkinPaddingEdges();
			CYMENEX.Skins.SkinPaddingEdges skinPaddingEdges2 = new CYMENEX.Skins.SkinPaddingEdges();
			this.wizardGalleryControl = new WizardGalleryControl();
			this.galleryControlClient1 = new CYMENEX.XtraBars.Ribbon.GalleryControlClient();
			((System.ComponentModel.ISupportInitialize)(this.wizardGalleryControl)).BeginInit();
			this.wizardGalleryControl.SuspendLayout();
			this.SuspendLayout();
			this.wizardGalleryControl.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.wizardGalleryControl.Controls.Add(this.galleryControlClient1);
			this.wizardGalleryControl.DesignGalleryGroupIndex = 0;
			this.wizardGalleryControl.DesignGalleryItemIndex = 0;
			this.wizardGalleryControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardGalleryControl.Gallery.AllowFilter = false;
			this.wizardGalleryControl.Gallery.AllowMarqueeSelection = true;
			this.wizardGalleryControl.Gallery.AutoSize = CYMENEX.XtraBars.Ribbon.GallerySizeMode.Vertical;
			this.wizardGalleryControl.Gallery.BackColor = System.Drawing.Color.Transparent;
			this.wizardGalleryControl.Gallery.BackgroundImageLayout = CYMENEX.Utils.Drawing.ImageLayoutMode.Stretch;
			this.wizardGalleryControl.Gallery.CheckDrawMode = CYMENEX.XtraBars.Ribbon.Gallery.CheckDrawMode.OnlyImage;
			this.wizardGalleryControl.Gallery.CheckSelectedItemViaKeyboard = true;
			this.wizardGalleryControl.Gallery.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.wizardGalleryControl.Gallery.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.wizardGalleryControl.Gallery.DistanceBetweenItems = 12;
			this.wizardGalleryControl.Gallery.DistanceItemImageToText = 6;
			this.wizardGalleryControl.Gallery.DrawImageBackground = false;
			this.wizardGalleryControl.Gallery.ItemCheckMode = CYMENEX.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
			this.wizardGalleryControl.Gallery.ItemImageLocation = CYMENEX.Utils.Locations.Top;
			skinPaddingEdges1.Bottom = 12;
			skinPaddingEdges1.Left = 12;
			skinPaddingEdges1.Right = 12;
			skinPaddingEdges1.Top = 6;
			this.wizardGalleryControl.Gallery.ItemImagePadding = skinPaddingEdges1;
			skinPaddingEdges2.Bottom = 6;
			this.wizardGalleryControl.Gallery.ItemTextPadding = skinPaddingEdges2;
			this.wizardGalleryControl.Gallery.GroupContentMargin = new System.Windows.Forms.Padding(0, 0, 0, 12);
			this.wizardGalleryControl.Gallery.RowCount = 1;
			this.wizardGalleryControl.Gallery.ShowGroupCaption = false;
			this.wizardGalleryControl.Gallery.ShowItemText = true;
			this.wizardGalleryControl.Gallery.ShowScrollBar = CYMENEX.XtraBars.Ribbon.Gallery.ShowScrollBar.Hide;
			this.wizardGalleryControl.Gallery.UseMaxImageSize = true;
			this.wizardGalleryControl.Location = new System.Drawing.Point(0, 0);
			this.wizardGalleryControl.Name = "wizardGalleryControl";
			this.wizardGalleryControl.Size = new System.Drawing.Size(606, 325);
			this.wizardGalleryControl.TabIndex = 0;
			this.wizardGalleryControl.Text = "wizardGalleryControl";
			this.galleryControlClient1.GalleryControl = this.wizardGalleryControl;
			this.galleryControlClient1.Location = new System.Drawing.Point(1, 1);
			this.galleryControlClient1.Size = new System.Drawing.Size(604, 323);
			this.Controls.Add(this.wizardGalleryControl);
			this.Name = "WizardGallery";
			this.Size = new System.Drawing.Size(606, 325);
			this.ImageSize = new System.Drawing.Size(96, 96);
			this.ScaleImages = CYMENEX.Utils.DefaultBoolean.True;
			((System.ComponentModel.ISupportInitialize)(this.wizardGalleryControl)).EndInit();
			this.wizardGalleryControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		private CYMENEX.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
		WizardGalleryControl wizardGalleryControl;
	}
}
