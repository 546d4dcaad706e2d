/*
 * Lists the document's signatures in a read-only tree: signature rows are bold with a state image,
 * and certificate rows open the system certificate dialog on a left click. Right-clicking a
 * signature row builds a popup menu with one item that opens the signature properties dialog.
 * Other rows get no menu. Data comes from the document state's SignatureTreeInfo through SetItems,
 * which needs the tree created by InitializeComponent first.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using CYMENEX.Pdf.Drawing;
using CYMENEX.Pdf.Native;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraPdfViewer.Localization;
using CYMENEX.XtraPdfViewer.Native;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;
using CYMENEX.XtraTreeList.Nodes;

namespace CYMENEX.XtraPdfViewer.Controls
{
    [DXToolboxItem(false)]
    public class PdfSignatureViewerControl : XtraUserControl
    {
	    readonly PdfViewer viewer;
	    IContainer components;
	    PdfSignatureViewerTreeList signatureViewerTreeList;
	    TreeListColumn treeListColumn1;
	    PopupMenu popupMenu;
	    BarManager signatureBarManager;

	    public PdfSignatureViewerControl(PdfViewer viewer)
	    {
		    // Used later as the source and owner for the signature properties dialog.
		    this.viewer = viewer;
		    // Must run before SetItems, because it creates the tree list being bound.
		    InitializeComponent();
		    // The null-conditional operator lets a null viewer or a missing document state skip
		    // the initial binding.
		    if (this.viewer?.DocumentState != null) {
			    SetItems(this.viewer.DocumentState);
		   }
		    signatureViewerTreeList.OptionsBehavior.Editable = false;
		    this.signatureViewerTreeList.MouseDown += SignatureViewerTreeList_MouseDown;
		    this.signatureViewerTreeList.NodeCellStyle += SignatureViewerTreeList_NodeCellStyle;
		    this.signatureViewerTreeList.PopupMenuShowing += SignatureViewerTreeList_PopupMenuShowing;
		    this.signatureViewerTreeList.GetStateImage += SignatureViewerTreeList_GetStateImage;
	    }

	    void SignatureViewerTreeList_GetStateImage(object sender, GetStateImageEventArgs e)
	    {
		    var pdfSignatureTreeListItem = signatureViewerTreeList.GetDataRecordByNode(e.Node) as PdfSignatureTreeListItem;
		    if (pdfSignatureTreeListItem is PdfRootSignatureTreeListItem) {
			    var signature = (pdfSignatureTreeListItem as PdfRootSignatureTreeListItem).Signature;
			    // The image index is the numeric value of the validation status. For example, a
			    // status with value 2 shows image 2, so the enum order must match the tree's state
			    // image list.
			    e.Node.StateImageIndex = (int) signature.ValidationResult.Status;
		    }
	    }

	    void SignatureViewerTreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
		    var node = e.HitInfo.Node;
		    if (node == null) {
			    e.Allow = false;
			    return;
		    }
		    // The pattern variable listItem is captured by the menu item's click lambda below.
		    if (!(signatureViewerTreeList.GetDataRecordByNode(node) is PdfRootSignatureTreeListItem listItem)) {
			    e.Allow = false;
			    return;
		    }
		    // Links are cleared and rebuilt on each showing, so the single menu item always
		    // targets the node that was just right-clicked.
		    popupMenu.ClearLinks();
		    popupMenu.ItemLinks.Add(CreateBarItem(signatureBarManager, XtraPdfViewerStringId.ShowSignaturePropertiesCaption, () => ShowSignaturePropertiesDialog(listItem.Signature)));
		    e.ShowCustomMenu(popupMenu);
	    }

	    void ShowSignaturePropertiesDialog(PdfSignatureState signatureState)
	    {
		    // The dialog is modal and owned by the viewer's parent form. The using block disposes
		    // the form once the dialog closes.
		    using (PdfSignaturePropertiesForm form = new PdfSignaturePropertiesForm(viewer, signatureState))
		    {
			    form.ShowDialog(viewer.ParentForm);
		    }
	    }

	    void SignatureViewerTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
	    {
		    if (signatureViewerTreeList.GetDataRecordByNode(e.Node) as PdfSignatureTreeListItem is PdfRootSignatureTreeListItem) {
			    e.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
		    }
	    }

	    void SignatureViewerTreeList_MouseDown(object sender, MouseEventArgs e)
	    {
		    // The ?. guards against a null hit info; clicks on empty space return early.
		    TreeListNode treeListNode = signatureViewerTreeList.CalcHitInfo(e.Location)?.Node;
		    if (treeListNode == null) return;
		    object record = signatureViewerTreeList.GetDataRecordByNode(treeListNode);
		    // Only the left button opens a certificate, leaving right clicks to the popup menu.
		    if (e.Button == MouseButtons.Left && record is PdfCertificateSignatureTreeListItem) {
			    DisplayCertificate((PdfCertificateSignatureTreeListItem)record);
		    }
	    }

	    void DisplayCertificate(PdfCertificateSignatureTreeListItem listItem) {
		    // Builds the certificate from its DER bytes. The X509Certificate2 constructor throws
		    // CryptographicException on malformed data.
		    X509Certificate2UI.DisplayCertificate(new X509Certificate2(listItem.SignCertDerEncoded));
	    }

	    /// <summary>
	    /// Creates a button registered with barManager and labeled with the localized caption. Its
	    /// click ignores the event arguments and runs action. The image is optional and stays null
	    /// when omitted.
	    /// </summary>
	    public static BarItem CreateBarItem(BarManager barManager, XtraPdfViewerStringId caption, Action action, SvgImage image = null)
	    {
		    BarItem barItem = new BarButtonItem(barManager, XtraPdfViewerLocalizer.GetString(caption));
		    barItem.ImageOptions.DefaultSvgImage = image;
		    barItem.ItemClick += (sender, e) => action();
		    return barItem;
	    }

        /// <summary>
        /// Replaces any earlier binding, then expands every node so certificate rows under each
        /// signature are visible.
        /// </summary>
        internal void SetItems(PdfDocumentState documentState) {
            this.signatureViewerTreeList.DataSource = documentState.SignatureTreeInfo;
	        this.signatureViewerTreeList.ExpandAll();
        }

	    protected override void Dispose(bool disposing)
	    {
		    if (disposing && components != null) {
			    components.Dispose();
		    }
		    base.Dispose(disposing);
	    }

	    /// <summary>
	    /// The popup menu and bar manager are created with components as their container, so
	    /// Dispose releases them together.
	    /// </summary>
	    void InitializeComponent()
	    {
		    this.components = new Container();
		    this.signatureViewerTreeList = new PdfSignatureViewerTreeList();
		    this.treeListColumn1 = new TreeListColumn();
		    this.popupMenu = new PopupMenu(this.components);
		    this.signatureBarManager = new BarManager(this.components);
		    ((ISupportInitialize)this.signatureViewerTreeList).BeginInit();
		    ((ISupportInitialize)this.popupMenu).BeginInit();
		    ((ISupportInitialize)this.signatureBarManager).BeginInit();
		    this.SuspendLayout();

		    this.signatureViewerTreeList.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
		    this.signatureViewerTreeList.Columns.AddRange(new TreeListColumn[] { this.treeListColumn1 });
		    this.signatureViewerTreeList.Dock = DockStyle.Fill;
		    this.signatureViewerTreeList.Location = new System.Drawing.Point(0, 0);
		    this.signatureViewerTreeList.Name = "signatureViewerTreeList";
		    this.signatureViewerTreeList.Size = new System.Drawing.Size(150, 150);
		    this.signatureViewerTreeList.ViewStyle = TreeListViewStyle.TreeList;

		    this.treeListColumn1.Caption = "Text";
		    this.treeListColumn1.FieldName = "Text";
		    this.treeListColumn1.Name = "Text";
		    this.treeListColumn1.Visible = true;
		    this.treeListColumn1.VisibleIndex = 0;

		    this.signatureBarManager.AllowShowToolbarsPopup = false;
		    this.signatureBarManager.Form = this;

		    this.popupMenu.Manager = this.signatureBarManager;
		    this.popupMenu.Name = "popupMenu";

		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = AutoScaleMode.Font;
		    this.Controls.Add(this.signatureViewerTreeList);
		    this.Name = "PdfSignatureViewerControl";
		    ((ISupportInitialize)this.signatureViewerTreeList).EndInit();
		    ((ISupportInitialize)this.popupMenu).EndInit();
		    ((ISupportInitialize)this.signatureBarManager).EndInit();
		    this.ResumeLayout(false);
	    }
    }
}
