/*
 * Collects what to insert into a RichEditControl: a file path, an object type, link and
 * display-as-icon flags, and an icon image. Each edit is written straight into a
 * ShowInsertObjectFormController. The parameter constructor builds that controller, fills the type
 * list and shows a placeholder image. File name and type changes then re-read CanApplyChanges to
 * enable OK, and OK calls ApplyChanges before closing with DialogResult.OK. Shared static images
 * are never shown directly; each is redrawn into a new bitmap scaled by the current DPI factor.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Menu;
using System.Drawing;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Localization;
using System.Drawing.Imaging;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Skins;
namespace CYMENEX.IxriVik.Forms {
	public partial class InsertObjectForm : XtraForm, IDXMenuManagerProvider {
		readonly RichEditControl control;
		readonly ShowInsertObjectFormController controller;
		/// <summary>
		/// Loaded once per type and shared by every form instance. The name constants are
		/// compile-time constants, so these initializers can use them even though they are declared
		/// after this field.
		/// </summary>
		readonly static Image defaultIconImage = GetDefaultIconImage();
		const string defaultObjectPlaceHolderImageName = "ObjectPlaceHolder"; 
		const string defaultIconImageName = "Object"; 
		readonly static Image objectPlaceHolderImage = GetObjectPlaceHolderImage(); 
		public InsertObjectForm() {
			InitializeComponent();
		}
		/// <summary>
		/// InitializeComponent must run before InitializeForm, because it creates the editors that
		/// InitializeForm fills. The cast throws if the parameters carry a control that is not a
		/// RichEditControl.
		/// </summary>
		public InsertObjectForm(ShowInsertObjectFormControllerParameters controllerParameters) {
			Guard.ArgumentNotNull(controllerParameters, "controllerParameters"); 
			InitializeComponent();
			control = (RichEditControl)controllerParameters.Control;
			controller = CreateController(controllerParameters);
			InitializeForm();
		}
		protected internal ShowInsertObjectFormController Controller { get { return controller; } }
		protected internal RichEditControl Control { get { return control; } }
		float DpiScale { get { return DpiProvider.Default.DpiScaleFactor; } }
		/// <summary>
		/// Resolution scales the default DPI by the current factor. For example, a scale of 1.5
		/// gives a resolution 1.5 times the default.
		/// </summary>
		float Resolution { get { return DPIAwareInvariants.DefaultDPI * DpiScale; } }
		protected internal virtual ShowInsertObjectFormController CreateController(ShowInsertObjectFormControllerParameters controllerParameters) {
			return new ShowInsertObjectFormController(controllerParameters);
		}
		/// <summary>
		/// The OK button starts in whatever state the controller reports, before any field has been
		/// edited. The placeholder image is assigned last, after the list is filled.
		/// </summary>
		void InitializeForm() {
			FillObjectTypeComboBox();
			btnOk.Enabled = Controller.CanApplyChanges;
			picedtObjectIcon.Image = CreateDefaultImage(objectPlaceHolderImage);
		}
		static Image GetDefaultIconImage() {
			ExternalResourceImageLoaderWrapper loader = new ExternalResourceImageLoaderWrapper();
			return loader.LoadLargeImage(defaultIconImageName);
		}
		static Image GetObjectPlaceHolderImage() {
			ExternalResourceImageLoaderWrapper loader = new ExternalResourceImageLoaderWrapper();
			return loader.LoadImage(defaultObjectPlaceHolderImageName);
		}
		/// <summary>
		/// Returns a new bitmap each call, so the shared static image is never handed to the editor
		/// itself. Sizes are rounded up. At scale 1.25 a 32×32 image becomes 40×40, and a width of
		/// 33 gives 41.25, which becomes 42.
		/// </summary>
		Image CreateDefaultImage(Image iconImage) {
			int w = (int)Math.Ceiling(iconImage.Width * DpiScale);
			int h = (int)Math.Ceiling(iconImage.Height * DpiScale);
			Bitmap defaultIconBitmap = new Bitmap(w, h);
			defaultIconBitmap.SetResolution(Resolution, Resolution);
			using (Graphics graphics = Graphics.FromImage(defaultIconBitmap))
				graphics.DrawImage(iconImage, new Rectangle(Point.Empty, new Size(w, h)));
			return defaultIconBitmap;
		}
		/// <summary>
		/// Clearing first means repeated calls do not duplicate entries. Each display name is
		/// wrapped so that OnCmbObjectTypeTextChanged can read its ProgId later.
		/// </summary>
		void FillObjectTypeComboBox() {
			ComboBoxItemCollection items = cmbObjectType.Properties.Items;
			items.Clear();
			items.BeginUpdate();
			try {
				items.Add(new OleObjectTypeListBoxItem("Adobe Acrobat Document"));
				items.Add(new OleObjectTypeListBoxItem("Adobe Acrobat PDFXML Document"));
				items.Add(new OleObjectTypeListBoxItem("Adobe Acrobat Security Settings Document"));
				items.Add(new OleObjectTypeListBoxItem("Bitmap Image"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Excel 97-2003 Worksheet"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Excel Binary Worksheet"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Excel Chart"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Excel Macro-Enabled Worksheet"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Excel Worksheet"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Graph Chart"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft PowerPoint 97-2003 Presentation"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft PowerPoint 97-2003 Slide"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft PowerPoint Macro-Enabled Presentation"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft PowerPoint Macro-Enabled Slide"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft PowerPoint Presentation"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft PowerPoint Slide"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Word 97-2003 Document"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Word Document"));
				items.Add(new OleObjectTypeListBoxItem("Microsoft Word Macro-Enabled Document"));
				items.Add(new OleObjectTypeListBoxItem("OpenDocument Presentation"));
				items.Add(new OleObjectTypeListBoxItem("OpenDocument Spreadsheet"));
				items.Add(new OleObjectTypeListBoxItem("OpenDocument Text"));
				items.Add(new OleObjectTypeListBoxItem("Organization Chart Add-in for Microsoft Office programs"));
				items.Add(new OleObjectTypeListBoxItem("Package"));
				items.Add(new OleObjectTypeListBoxItem("WordPad Document"));
			}
			finally {
				items.EndUpdate();
			}
		}
		/// <summary>
		/// Returns null when the form has no RichEditControl, for example when it was built with
		/// the parameterless constructor.
		/// </summary>
		IDXMenuManager CYMENEX.Utils.Menu.IDXMenuManagerProvider.MenuManager { get { return Control != null ? Control.MenuManager : null; } }
		/// <summary>
		/// The file name editor has text editing disabled, so this dialog is the way a path gets
		/// entered. Setting Text raises TextChanged, which passes the path to the controller.
		/// </summary>
		void OnBtnedtFileNameClick(object sender, EventArgs e) {
			using (OpenFileDialog dialog = new OpenFileDialog()) {
				string localization = IxriVikLocalizer.GetString(IxriVikStringId.OleDialogAllFilesFilterText);
				dialog.Filter = string.Format("{0}|*.*", localization); 
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					btnedtFileName.Text = dialog.FileName;
				}
			}
		}
		void OnBtnedtFileNameTextChanged(object sender, EventArgs e) {
			Controller.FileName = btnedtFileName.Text;
			btnOk.Enabled = Controller.CanApplyChanges;
		}
		/// <summary>
		/// ApplyChanges runs before DialogResult is set. If it throws, the form stays open.
		/// </summary>
		void OnBtnOkClick(object sender, EventArgs e) {
			Controller.ApplyChanges();
			DialogResult = DialogResult.OK;
		}
		void OnChkedtLinkToFileCheckedChanged(object sender, EventArgs e) {
			Controller.LinkToFile = chkedtLinkToFile.Checked;
		}
		void OnChkedtDisplayAsIconCheckedChanged(object sender, EventArgs e) {
			Controller.DisplayAsIcon = chkedtDisplayAsIcon.Checked;
			picedtObjectIcon.Image = GetDefaultImage();
		}
		Image GetDefaultImage() {
			return CreateDefaultImage(chkedtDisplayAsIcon.Checked ? defaultIconImage : objectPlaceHolderImage);
		}
		/// <summary>
		/// EditValue is either an item picked from the list or text the user typed. Typed text is
		/// used as the ProgId as-is, and a null value becomes an empty string through
		/// Convert.ToString.
		/// </summary>
		void OnCmbObjectTypeTextChanged(object sender, EventArgs e) {
			OleObjectTypeListBoxItem item = cmbObjectType.EditValue as OleObjectTypeListBoxItem;
			string progId = item != null ? item.ProgId : Convert.ToString((object)cmbObjectType.EditValue);
			Controller.ProgId = progId;
			btnOk.Enabled = Controller.CanApplyChanges;
		}
		/// <summary>
		/// A cleared image is replaced by the default for the current checkbox state. If that
		/// assignment raises this event again, the image is no longer null, so the handler does not
		/// loop and the controller still receives the replacement.
		/// </summary>
		void OnPicedtObjectIconImageChanged(object sender, EventArgs e) {
			if (picedtObjectIcon.Image == null)
				picedtObjectIcon.Image = GetDefaultImage();
			Controller.IconImage = picedtObjectIcon.Image;
		}
	}
}
