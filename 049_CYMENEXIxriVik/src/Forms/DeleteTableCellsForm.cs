/*
 * Dialog that lets the user pick one of four table cell operations from a radio group, backed by a
 * controller that holds the choice. The constructor builds the controller through an overridable
 * factory, then UpdateForm copies the controller's CellOperation into the radio group. Choosing a
 * radio item writes the new index back to the controller. Clicking OK calls ApplyChanges and
 * closes the dialog with OK.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik;

namespace CYMENEX.IxriVik.Forms
{
  public class DeleteTableCellsForm : XtraForm, IDXMenuManagerProvider
  {
    private readonly CYMENEX.IxriVik.IRichEditControl control;
    private readonly DeleteTableCellsFormController controller;
    private System.ComponentModel.IContainer components;
    private LayoutControl deleteTableCellsFormLayoutControl;
    protected SimpleButton btnOk;
    protected SimpleButton btnCancel;
    protected RadioGroup rgCellOperation;
    private LayoutControlGroup Root;
    private LayoutControlItem btnOkLayoutControlItem;
    private LayoutControlItem btnCancelLayoutControlItem;
    private LayoutControlItem rgCellOperationLayoutControlItem;
    private EmptySpaceItem emptySpaceItem1;

    /// <summary>
    /// Builds only the UI and leaves control and controller null, so UpdateForm cannot run until a
    /// controller exists.
    /// </summary>
    protected DeleteTableCellsForm() => this.InitializeComponent();

    public DeleteTableCellsForm(DeleteTableCellsFormControllerParameters controllerParameters)
    {
      Guard.ArgumentNotNull((object) controllerParameters, nameof (controllerParameters));
      this.InitializeComponent();
      this.control = controllerParameters.Control;
      // The control is assigned before the virtual factory runs, so an override can already read
      // it.
      this.controller = this.CreateController(controllerParameters);
      this.UpdateForm();
    }

    protected internal DeleteTableCellsFormController Controller => this.controller;

    protected internal virtual DeleteTableCellsFormController CreateController(
      DeleteTableCellsFormControllerParameters controllerParameters)
    {
      return new DeleteTableCellsFormController(controllerParameters);
    }

    protected internal virtual void UpdateForm()
    {
      // Detaching the handler stops the SelectedIndex assignment in UpdateFormCore from writing
      // straight back into the controller; finally re-attaches it even if that step throws.
      this.UnsubscribeControlsEvents();
      try
      {
        this.UpdateFormCore();
      }
      finally
      {
        this.SubscribeControlsEvents();
      }
    }

    protected internal virtual void UnsubscribeControlsEvents() => this.rgCellOperation.SelectedIndexChanged -= new EventHandler(this.OnCellOperationSelectedIndexChanged);

    protected internal virtual void SubscribeControlsEvents() => this.rgCellOperation.SelectedIndexChanged += new EventHandler(this.OnCellOperationSelectedIndexChanged);

    /// <summary>
    /// Radio items map to TableCellOperation by position, so the third item (index 2) is enum value
    /// 2.
    /// </summary>
    protected internal virtual void UpdateFormCore() => this.rgCellOperation.SelectedIndex = (int) ((InsertDeleteTableCellsFormController) this.Controller).CellOperation;

    private void OnCellOperationSelectedIndexChanged(object sender, EventArgs e) => ((InsertDeleteTableCellsFormController) this.Controller).CellOperation = (TableCellOperation) this.rgCellOperation.SelectedIndex;

    private void OnOkClick(object sender, EventArgs e)
    {
      ((FormController) this.Controller).ApplyChanges();
      // Set only after ApplyChanges returns.
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Yields null when the control is not a RichEditControl.
    /// </summary>
    IDXMenuManager IDXMenuManagerProvider.MenuManager => (this.control as RichEditControl)?.MenuManager;

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Control texts and radio item values and captions are loaded from the localized resource
    /// manager.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(DeleteTableCellsForm));
      this.deleteTableCellsFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
      this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
      this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
      this.rgCellOperation = new CYMENEX.XtraEditors.RadioGroup();
      this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
      this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
      this.rgCellOperationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
      this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
      ((System.ComponentModel.ISupportInitialize)(this.deleteTableCellsFormLayoutControl)).BeginInit();
      this.deleteTableCellsFormLayoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rgCellOperation.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgCellOperationLayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // deleteTableCellsFormLayoutControl
      // 
      resources.ApplyResources(this.deleteTableCellsFormLayoutControl, "deleteTableCellsFormLayoutControl");
      this.deleteTableCellsFormLayoutControl.Controls.Add(this.btnOk);
      this.deleteTableCellsFormLayoutControl.Controls.Add(this.btnCancel);
      this.deleteTableCellsFormLayoutControl.Controls.Add(this.rgCellOperation);
      this.deleteTableCellsFormLayoutControl.Name = "deleteTableCellsFormLayoutControl";
      this.deleteTableCellsFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(220, 0, 650, 400);
      this.deleteTableCellsFormLayoutControl.Root = this.Root;
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.AutoWidthInLayoutControl = true;
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Name = "btnOk";
      this.btnOk.StyleController = this.deleteTableCellsFormLayoutControl;
      this.btnOk.Click += new System.EventHandler(this.OnOkClick);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.AutoWidthInLayoutControl = true;
      this.btnCancel.CausesValidation = false;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.StyleController = this.deleteTableCellsFormLayoutControl;
      // 
      // rgCellOperation
      // 
      this.rgCellOperation.AutoSizeInLayoutControl = true;
      resources.ApplyResources(this.rgCellOperation, "rgCellOperation");
      this.rgCellOperation.Name = "rgCellOperation";
      this.rgCellOperation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.rgCellOperation.Properties.Appearance.Options.UseBackColor = true;
      this.rgCellOperation.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
      this.rgCellOperation.Properties.Columns = 1;
      this.rgCellOperation.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgCellOperation.Properties.Items"), resources.GetString("rgCellOperation.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgCellOperation.Properties.Items2"), resources.GetString("rgCellOperation.Properties.Items3")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgCellOperation.Properties.Items4"), resources.GetString("rgCellOperation.Properties.Items5")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgCellOperation.Properties.Items6"), resources.GetString("rgCellOperation.Properties.Items7"))});
      this.rgCellOperation.StyleController = this.deleteTableCellsFormLayoutControl;
      this.rgCellOperation.SelectedIndexChanged += new System.EventHandler(this.OnCellOperationSelectedIndexChanged);
      // 
      // Root
      // 
      this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
      this.Root.GroupBordersVisible = false;
      this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnOkLayoutControlItem,
            this.rgCellOperationLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
      this.Root.Name = "Root";
      this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(5, 5, 5, 5);
      this.Root.Size = new System.Drawing.Size(182, 144);
      this.Root.TextVisible = false;
      // 
      // btnOkLayoutControlItem
      // 
      this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
      this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
      this.btnOkLayoutControlItem.Control = this.btnOk;
      this.btnOkLayoutControlItem.Location = new System.Drawing.Point(10, 108);
      this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
      this.btnOkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 5, 2, 2);
      this.btnOkLayoutControlItem.Size = new System.Drawing.Size(81, 26);
      this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
      this.btnOkLayoutControlItem.TextVisible = false;
      // 
      // rgCellOperationLayoutControlItem
      // 
      this.rgCellOperationLayoutControlItem.Control = this.rgCellOperation;
      this.rgCellOperationLayoutControlItem.Location = new System.Drawing.Point(0, 0);
      this.rgCellOperationLayoutControlItem.Name = "rgCellOperationLayoutControlItem";
      this.rgCellOperationLayoutControlItem.Size = new System.Drawing.Size(172, 108);
      this.rgCellOperationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
      this.rgCellOperationLayoutControlItem.TextVisible = false;
      // 
      // btnCancelLayoutControlItem
      // 
      this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
      this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
      this.btnCancelLayoutControlItem.Control = this.btnCancel;
      this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(91, 108);
      this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
      this.btnCancelLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(5, 2, 2, 2);
      this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(81, 26);
      this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
      this.btnCancelLayoutControlItem.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(0, 108);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(10, 26);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // DeleteTableCellsForm
      // 
      this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.deleteTableCellsFormLayoutControl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DeleteTableCellsForm";
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.deleteTableCellsFormLayoutControl)).EndInit();
      this.deleteTableCellsFormLayoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.rgCellOperation.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rgCellOperationLayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
