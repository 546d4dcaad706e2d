/*
 * Shows the current PDF document's layers in a tree list, with one toolbar menu item docked above
 * it. Each row's state image is chosen from the layer's Off, On or Locked state, and clicking that
 * image switches a layer between On and Off. The viewer constructor first chains to the
 * parameterless one, which builds the components, and then sets the look and feel, images, column
 * and events. EnsureLayers rebinds the tree to the viewer's document state, and Clear unbinds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.LookAndFeel;
using CYMENEX.Pdf.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraPdfViewer.Localization;
using CYMENEX.XtraPdfViewer.Native;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;

namespace CYMENEX.XtraPdfViewer.Controls {

	[DXToolboxItem(false)]
	public class PdfLayersTreeControl : XtraUserControl {
		/// <summary>
		/// Set only by the constructor that takes a viewer; the parameterless constructor leaves it
		/// null.
		/// </summary>
		readonly PdfViewer viewer;
		IContainer components;
		TreeList layersTreeList;
		BarManager layersViewerBarManager;
		Bar layersViewerBar;
		PdfLayersViewerSubItem layersViewerMenu;
		BarDockControl barDockControlTop;
		BarDockControl barDockControlBottom;
		BarDockControl barDockControlLeft;
		BarDockControl barDockControlRight;

		public PdfLayersTreeControl() {
			InitializeComponent();
			// Gives the menu item a back-reference to the control that hosts it.
			this.layersViewerMenu.LayersTreeControl = this;
		}
		/// <summary>
		/// Chaining to this() runs InitializeComponent first, so the tree list and bar manager
		/// exist before they are configured below.
		/// </summary>
		public PdfLayersTreeControl(PdfViewer viewer) : this() {
			this.viewer = viewer;
			UserLookAndFeel lk = viewer.LookAndFeel;
			// The control and its tree both take their skin from the viewer, so the panel matches
			// the viewer's look.
			this.LookAndFeel.ParentLookAndFeel = lk;
			this.layersTreeList.LookAndFeel.ParentLookAndFeel = lk;

			this.layersTreeList.OptionsView.ShowVertLines = false;
			this.layersTreeList.OptionsView.AutoWidth = true;
			this.layersTreeList.ViewStyle = TreeListViewStyle.TreeList;
			this.layersTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
			// The tree builds child nodes from each record's Children member, which turns nested
			// layers into a hierarchy.
			this.layersTreeList.ChildListFieldName = "Children";
			// The order of these additions sets the image indices: 0 is off, 1 is on and 2 is
			// locked, as layersTreeList_GetStateImage expects.
			SvgImageCollection sc = new SvgImageCollection();
			sc.Add(ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.XtraPdfViewer.Images.Layers.layer-off.svg", typeof(PdfSignatureViewerTreeList).Assembly));
			sc.Add(ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.XtraPdfViewer.Images.Layers.layer-on.svg", typeof(PdfSignatureViewerTreeList).Assembly));
			sc.Add(ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.XtraPdfViewer.Images.Layers.layer-lock.svg", typeof(PdfSignatureViewerTreeList).Assembly));
			this.layersTreeList.StateImageList = sc;

			// A single read-only column bound to the layer's Name.
			TreeListColumn nameColumn = new TreeListColumn();
			nameColumn.OptionsColumn.AllowEdit = false;
			nameColumn.FieldName = "Name";
			this.layersTreeList.Columns.Add(nameColumn);
			nameColumn.Visible = true;


			this.layersTreeList.RowStateImageClick += layersTreeList_RowStateImageClick;
			this.layersTreeList.GetStateImage += layersTreeList_GetStateImage;
			// The toolbar reuses the bar and docking controller of the viewer's menu manager, so
			// it is styled like the viewer's own bars.
			this.layersViewerBarManager.Controller = BarAndDockingController.GetController(viewer.MenuManager, viewer);

			layersViewerMenu.Hint = XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.SignaturePanelMenuOptionsCaption);
		}
		public PdfViewer Viewer {
			get { return viewer; }
		}
		public BarManager LayersViewerBarManager {
			get { return layersViewerBarManager; }
		}
		#region Layers

		/// <summary>
		/// Maps a layer's state to an index in the state image list. Rows whose record is not a
		/// PdfLayerTreeListItem, and states outside the three cases, keep the default image.
		/// </summary>
		void layersTreeList_GetStateImage(object sender, GetStateImageEventArgs e) {
			var layer = this.layersTreeList.GetDataRecordByNode(e.Node) as PdfLayerTreeListItem;
			if(layer == null) return;
			switch(layer.State) {
				case PdfLayerState.Off:
					e.NodeImageIndex = 0;
					break;
				case PdfLayerState.On:
					e.NodeImageIndex = 1;
					break;
				case PdfLayerState.Locked:
					e.NodeImageIndex = 2;
					break;
			}
		}
		/// <summary>
		/// Only On and Off toggle. A Locked layer falls through the switch, so its state stays the
		/// same and the click is not marked handled.
		/// </summary>
		void layersTreeList_RowStateImageClick(object sender, RowClickEventArgs e) {
			var layer = this.layersTreeList.GetDataRecordByNode(e.Node) as PdfLayerTreeListItem;
			if(layer == null) return;
			switch(layer.State) {
				case PdfLayerState.On:
					layer.State = PdfLayerState.Off;
					e.Handled = true;
					break;
				case PdfLayerState.Off:
					layer.State = PdfLayerState.On;
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// With no document open, this returns and keeps the current binding. Setting DataSource to
		/// null first forces a full rebuild even when Layers is the same collection object as
		/// before. BeginUpdate and EndUpdate batch the redraw.
		/// </summary>
		public void EnsureLayers() {
			if (this.viewer.Document == null) return;
			this.layersTreeList.BeginUpdate();
			this.layersTreeList.DataSource = null;
			this.layersTreeList.DataSource = Viewer.DocumentState.Layers;
			this.layersTreeList.EndUpdate();
		}
		/// <summary>
		/// Unlike EnsureLayers, this unbinds without checking whether a document is open.
		/// </summary>
		public void Clear() {
			this.layersTreeList.DataSource = null;
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			// The menu glyph is set only once a window handle exists.
			PdfViewerImageHelpers.UpdateBarItemImage(this.layersViewerMenu, "Menu");
		}
		#endregion

		protected override void Dispose(bool disposing) {
			// components owns the bar manager, so disposing it also disposes the bar manager.
			if(disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the bar manager with one top-docked "Tools" bar that holds the menu item, plus
		/// four dock controls. The BeginInit/EndInit pairs bracket the setup.
		/// </summary>
		void InitializeComponent() {
			this.components = new Container();
			CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(PdfLayersTreeControl));
			this.layersTreeList = new TreeList();
			this.layersViewerBarManager = new BarManager(this.components);
			this.layersViewerBar = new Bar();
			this.layersViewerMenu = new PdfLayersViewerSubItem();
			this.barDockControlTop = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControlRight = new BarDockControl();
			((ISupportInitialize)this.layersTreeList).BeginInit();
			((ISupportInitialize)this.layersViewerBarManager).BeginInit();
			this.SuspendLayout();

			this.layersTreeList.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.layersTreeList.Name = "layersTreeList";

			this.layersViewerBarManager.AllowShowToolbarsPopup = false;
			this.layersViewerBarManager.Bars.AddRange(new Bar[] { this.layersViewerBar });
			this.layersViewerBarManager.DockControls.Add(this.barDockControlTop);
			this.layersViewerBarManager.DockControls.Add(this.barDockControlBottom);
			this.layersViewerBarManager.DockControls.Add(this.barDockControlLeft);
			this.layersViewerBarManager.DockControls.Add(this.barDockControlRight);
			this.layersViewerBarManager.Form = this;
			this.layersViewerBarManager.Items.AddRange(new BarItem[] { this.layersViewerMenu });
			this.layersViewerBarManager.MaxItemId = 4;

			this.layersViewerBar.BarName = "Tools";
			this.layersViewerBar.CanDockStyle = BarCanDockStyle.Top;
			this.layersViewerBar.DockCol = 0;
			this.layersViewerBar.DockRow = 0;
			this.layersViewerBar.DockStyle = BarDockStyle.Top;
			this.layersViewerBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(this.layersViewerMenu) });
			this.layersViewerBar.OptionsBar.AllowQuickCustomization = false;
			this.layersViewerBar.OptionsBar.DrawBorder = false;
			this.layersViewerBar.OptionsBar.UseWholeRow = true;
			this.layersViewerBar.Text = "layersViewerBar";

			this.layersViewerMenu.AllowRightClickInMenu = false;
			this.layersViewerMenu.Id = 0;
			this.layersViewerMenu.Name = "layersViewerMenu";
			this.layersViewerMenu.PaintStyle = BarItemPaintStyle.CaptionGlyph;

			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Manager = this.layersViewerBarManager;
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Manager = this.layersViewerBarManager;
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Manager = this.layersViewerBarManager;
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Manager = this.layersViewerBarManager;

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layersTreeList);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "PdfLayersTreeControl";
			((ISupportInitialize)this.layersViewerBarManager).EndInit();
			((ISupportInitialize)this.layersTreeList).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
