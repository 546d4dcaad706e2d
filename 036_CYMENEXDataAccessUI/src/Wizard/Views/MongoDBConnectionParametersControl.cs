/*
 * Presents a MongoDB connection page where the user either pastes a full connection string or
 * fills in separate parameters, both handled by one embedded ConnectionParametersControl. Two
 * radio-style check edits choose the mode. RefreshControlsState maps that choice to one of two
 * strategy objects and passes it to the inner control. Almost every property and method forwards
 * to the inner control, so entered values live there and this class keeps only the mode and a
 * flag. Changes inside the inner control are re-raised as this control's Changed event, but only
 * after PasteConnectionString has been set once.
 */
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.Sql.DataConnectionControls;
using CYMENEX.DataAccess.UI.Wizard.Views;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.DataAccess.UI.Native;
using System;
using CYMENEX.DataAccess.Native.MongoDB.ConnectionStrategies;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
    [ToolboxItem(false)]
    public class MongoDBConnectionParametersControl : CYMENEX.XtraEditors.XtraUserControl, IConnectionParametersControlUI, IConnectionParametersControl
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        protected CYMENEX.XtraLayout.LayoutControl layoutControlContent;
        protected CYMENEX.XtraLayout.LayoutControlGroup layoutGroupContent;
        protected ConnectionParametersControl connectionParametersControl;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutItemConnectionString;
        protected CYMENEX.XtraEditors.CheckEdit checkConnectionParameters;
        protected CYMENEX.XtraEditors.CheckEdit checkCustomConnectionString;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutItemCustomConString;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutItemDefaultConString;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Set on the first PasteConnectionString assignment so the forwarding handler is added to
        /// the inner Changed event only once; otherwise each assignment would add another handler
        /// and one inner change would raise Changed several times.
        /// </summary>
        private bool changedHandlerAttached;

        /// <summary>
        /// Created once in the constructor; the same instances sit in the provider list and are
        /// passed to ChangeStrategy, so the inner control gets identical objects either way.
        /// </summary>
        private IConnectionParametersStrategy CustomStringStrategy { get; }
        private IConnectionParametersStrategy ParametersStrategy { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters: the strategies must exist before the list that holds them, and
        /// InitializeComponent must run before connectionParametersControl is used, since that
        /// field is assigned only there.
        /// </summary>
        public MongoDBConnectionParametersControl()
        {
            ParametersStrategy = new MongoDBConnectionStrategy();
            CustomStringStrategy = new CustomMongoDBConnectionStringStrategy();

            // Two entries, each pairing a key with its strategy; assigned below as the inner
            // control's Providers.
            var items = new List<ProviderLookupItem>
            {
                new ProviderLookupItem("MongoDBCustomString", "MongoDBCustomString", CustomStringStrategy),
                new ProviderLookupItem("MongoDBParameters", "MongoDBParameters", ParametersStrategy),
            }.AsReadOnly();

            InitializeComponent();
            // Runs after InitializeComponent so the localized captions replace the ones assigned
            // there.
            LocalizeComponent();
            // Overrides the true set in InitializeComponent; the mode is chosen through the two
            // radios instead.
            connectionParametersControl.ShowChooseProviderEdit = false;
            connectionParametersControl.Providers = items;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Raised only through RaiseChanged, which is called by the handler attached in the
        /// PasteConnectionString setter; before the first set, edits in the inner control are not
        /// reported here.
        /// </summary>
        public event EventHandler Changed;

        #endregion

        /// <summary>
        /// True means custom connection string mode; the getter reads only
        /// checkCustomConnectionString.
        /// </summary>
        public bool PasteConnectionString
        {
            get => checkCustomConnectionString.Checked;
            // Example: setting true checks the custom-string radio, clears the parameters radio
            // and switches the inner control to CustomStringStrategy; setting false selects
            // ParametersStrategy. Only the first call hooks the inner Changed event; later calls
            // return before that step.
            set
            {
                checkCustomConnectionString.Checked = value;
                checkConnectionParameters.Checked = !value;
                RefreshControlsState();
                if (changedHandlerAttached)
                    return;
                changedHandlerAttached = true;
                connectionParametersControl.Changed += (sender, args) =>
                {
                    RaiseChanged();
                };
            }
        }

        /// <summary>
        /// Reads the current Checked state rather than any argument, so it can be called from
        /// anywhere the radios change.
        /// </summary>
        private void RefreshControlsState()
        {
            connectionParametersControl.ChangeStrategy(PasteConnectionString ? CustomStringStrategy : ParametersStrategy);
        }

        private void LocalizeComponent()
        {
            this.checkCustomConnectionString.Properties.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.WXB_ChooseXmlConString_CustomString);
            this.checkConnectionParameters.Properties.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.WXB_ChooseXmlConString_ConnectionParameters);
            this.layoutItemConnectionString.CustomizationFormText = this.layoutItemConnectionString.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.WXB_ChooseConString_ConStringEditLabel);
        }

        /// <summary>
        /// Wired only to checkCustomConnectionString; both radios share RadioGroupIndex 0, so
        /// selecting either one flips this radio's Checked state and the strategy is applied again.
        /// </summary>
        private void ceDefaultConnectionString_CheckedChanged(object sender, EventArgs e)
        {
            RefreshControlsState();
        }

        /// <summary>
        /// Each member here stores nothing itself and reads or writes the inner control. Explicit
        /// implementations are reachable only through the interface type; Encrypt,
        /// TrustServerCertificate, Dsn and ConnectionName are public and can be used directly.
        /// </summary>
        bool IConnectionParametersControl.ServerBased { get => connectionParametersControl.ServerBased; set => connectionParametersControl.ServerBased = value; }
        string IConnectionParametersControl.FileName { get => connectionParametersControl.FileName; set => connectionParametersControl.FileName = value; }
        string IConnectionParametersControl.ServerName { get => connectionParametersControl.ServerName; set => connectionParametersControl.ServerName = value; }
        string IConnectionParametersControl.ServerNameLookup { get => connectionParametersControl.ServerNameLookup; set => connectionParametersControl.ServerNameLookup = value; }
        string IConnectionParametersControl.Port { get => connectionParametersControl.Port; set => connectionParametersControl.Port = value; }
        MsSqlAuthorizationType IConnectionParametersControl.AuthTypeMsSql { get => connectionParametersControl.AuthTypeMsSql; set => connectionParametersControl.AuthTypeMsSql = value; }
        public CYMENEX.Utils.DefaultBoolean Encrypt { get => connectionParametersControl.Encrypt; set => connectionParametersControl.Encrypt = value; }
        public CYMENEX.Utils.DefaultBoolean TrustServerCertificate { get => connectionParametersControl.TrustServerCertificate; set => connectionParametersControl.TrustServerCertificate = value; }

        string IConnectionParametersControl.UserName { get => connectionParametersControl.UserName; set => connectionParametersControl.UserName = value; }
        string IConnectionParametersControl.Password { get => connectionParametersControl.Password; set => connectionParametersControl.Password = value; }
        string IConnectionParametersControl.Database { get => connectionParametersControl.Database; set => connectionParametersControl.Database = value; }
        string IConnectionParametersControl.CustomString { get => connectionParametersControl.CustomString; set => connectionParametersControl.CustomString = value; }
        string IConnectionParametersControl.ProjectID { get => connectionParametersControl.ProjectID; set => connectionParametersControl.ProjectID = value; }
        string IConnectionParametersControl.DataSetID { get => connectionParametersControl.DataSetID; set => connectionParametersControl.DataSetID = value; }
        BigQueryAuthorizationType IConnectionParametersControl.AuthTypeBigQuery { get => connectionParametersControl.AuthTypeBigQuery; set => connectionParametersControl.AuthTypeBigQuery = value; }
        public string Dsn { get => connectionParametersControl.Dsn; set => connectionParametersControl.Dsn = value; }
        string IConnectionParametersControl.KeyFileName { get => connectionParametersControl.KeyFileName; set => connectionParametersControl.KeyFileName = value; }
        string IConnectionParametersControl.ServiceEmail { get => connectionParametersControl.ServiceEmail; set => connectionParametersControl.ServiceEmail = value; }
        string IConnectionParametersControl.OAuthClientID { get => connectionParametersControl.OAuthClientID; set => connectionParametersControl.OAuthClientID = value; }
        string IConnectionParametersControl.OAuthClientSecret { get => connectionParametersControl.OAuthClientSecret; set => connectionParametersControl.OAuthClientSecret = value; }
        string IConnectionParametersControl.OAuthRefreshToken { get => connectionParametersControl.OAuthRefreshToken; set => connectionParametersControl.OAuthRefreshToken = value; }
        string IConnectionParametersControl.Hostname { get => connectionParametersControl.Hostname; set => connectionParametersControl.Hostname = value; }
        AdvantageServerType IConnectionParametersControl.ServerTypeAdvantage { get => connectionParametersControl.ServerTypeAdvantage; set => connectionParametersControl.ServerTypeAdvantage = value; }
        MySqlSslMode IConnectionParametersControl.MySqlSslMode { get => connectionParametersControl.MySqlSslMode; set => connectionParametersControl.MySqlSslMode = value; }
        string IConnectionParametersControl.ClientLibrary { get => connectionParametersControl.ClientLibrary; set => connectionParametersControl.ClientLibrary = value; }
        OracleProviderType IConnectionParametersControl.ProviderTypeOracle { get => connectionParametersControl.ProviderTypeOracle; set => connectionParametersControl.ProviderTypeOracle = value; }
        bool IConnectionParametersControl.IsMongoSRVRecord { get => connectionParametersControl.IsMongoSRVRecord; set => connectionParametersControl.IsMongoSRVRecord = value; }
        MongoDBAuthenticationType IConnectionParametersControl.AuthTypeMongo { get => connectionParametersControl.AuthTypeMongo; set => connectionParametersControl.AuthTypeMongo = value; }
        string IConnectionParametersControl.AuthDataBaseNameMongo { get => connectionParametersControl.AuthDataBaseNameMongo; set => connectionParametersControl.AuthDataBaseNameMongo = value; }
        string IConnectionParametersControl.Principal { get => connectionParametersControl.Principal; set => connectionParametersControl.Principal = value; }
        string IConnectionParametersControl.ServiceName { get => connectionParametersControl.ServiceName; set => connectionParametersControl.ServiceName = value; }
        bool IConnectionParametersControl.CanonicalizeHostName { get => connectionParametersControl.CanonicalizeHostName; set => connectionParametersControl.CanonicalizeHostName = value; }
        public string ConnectionName { get => connectionParametersControl.ConnectionName; set => connectionParametersControl.ConnectionName = value; }
        /// <summary>
        /// The getter calls GetParameters on every read, so it reflects the current strategy and
        /// inputs rather than a stored snapshot.
        /// </summary>
        public DataConnectionParametersBase DataConnectionParameters { get => connectionParametersControl.GetParameters(); set => connectionParametersControl.SetParameters(value); }
        public void SetExistingConnections(IEnumerable<string> connectionNames) => connectionParametersControl.SetExistingConnections(connectionNames);
        public void SetProvider(string providerKey) => connectionParametersControl.SetProvider(providerKey);
        public void SetExceptionHandler(CYMENEX.DataAccess.Wizard.Services.IExceptionHandler handler) => connectionParametersControl.SetExceptionHandler(handler);

        // private
        private void RaiseChanged()
        {
            // Null-conditional, so nothing happens when there are no subscribers.
            Changed?.Invoke(this, EventArgs.Empty);
        }

        DataConnectionParametersBase IConnectionParametersControlUI.GetParameters() => connectionParametersControl.GetParameters();

        void IConnectionParametersControlUI.SetParameters(DataConnectionParametersBase parameters)
        {
            connectionParametersControl.SetParameters(parameters);
        }

        /// <summary>
        /// Gives the wizard this wrapper rather than the inner control, so the radios are shown
        /// with the parameter fields.
        /// </summary>
        CYMENEX.XtraEditors.XtraUserControl IConnectionParametersControlUI.Control => this;

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only during an explicit dispose and only when it exists;
            // base.Dispose always runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Stacks the layout at width 792: custom-string radio at y 0 (24 high), parameters radio
        /// at y 24 (24 high), a 28-high empty space at y 48, and the inner control at y 76 taking
        /// the remaining 469, so 24 + 24 + 28 + 469 = 545, the control's height. EditValue is set
        /// to true before CheckedChanged is attached, so that initial value does not call
        /// RefreshControlsState.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControlContent = new CYMENEX.XtraLayout.LayoutControl();
            this.checkConnectionParameters = new CYMENEX.XtraEditors.CheckEdit();
            this.checkCustomConnectionString = new CYMENEX.XtraEditors.CheckEdit();
            this.connectionParametersControl = new ConnectionParametersControl();
            this.layoutGroupContent = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutItemConnectionString = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutItemCustomConString = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutItemDefaultConString = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlContent)).BeginInit();
            this.layoutControlContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkConnectionParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCustomConnectionString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemConnectionString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCustomConString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDefaultConString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlContent
            // 
            this.layoutControlContent.AllowCustomization = false;
            this.layoutControlContent.Controls.Add(this.checkConnectionParameters);
            this.layoutControlContent.Controls.Add(this.checkCustomConnectionString);
            this.layoutControlContent.Controls.Add(this.connectionParametersControl);
            this.layoutControlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlContent.Location = new System.Drawing.Point(0, 0);
            this.layoutControlContent.Name = "layoutControlContent";
            this.layoutControlContent.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(994, 285, 714, 489);
            this.layoutControlContent.Root = this.layoutGroupContent;
            this.layoutControlContent.Size = new System.Drawing.Size(792, 545);
            this.layoutControlContent.TabIndex = 0;
            // 
            // checkConnectionParameters
            // 
            this.checkConnectionParameters.Location = new System.Drawing.Point(1, 26);
            this.checkConnectionParameters.Name = "checkConnectionParameters";
            this.checkConnectionParameters.Properties.AutoWidth = true;
            this.checkConnectionParameters.Properties.Caption = "Specify a custom connection string";
            this.checkConnectionParameters.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Radio;
            this.checkConnectionParameters.Properties.RadioGroupIndex = 0;
            this.checkConnectionParameters.Size = new System.Drawing.Size(189, 20);
            this.checkConnectionParameters.StyleController = this.layoutControlContent;
            this.checkConnectionParameters.TabIndex = 6;
            this.checkConnectionParameters.TabStop = false;
            // 
            // checkCustomConnectionString
            // 
            this.checkCustomConnectionString.EditValue = true;
            this.checkCustomConnectionString.Location = new System.Drawing.Point(1, 2);
            this.checkCustomConnectionString.Name = "checkCustomConnectionString";
            this.checkCustomConnectionString.Properties.AutoWidth = true;
            this.checkCustomConnectionString.Properties.Caption = "Use default connection string";
            this.checkCustomConnectionString.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Radio;
            this.checkCustomConnectionString.Properties.RadioGroupIndex = 0;
            this.checkCustomConnectionString.Size = new System.Drawing.Size(163, 20);
            this.checkCustomConnectionString.StyleController = this.layoutControlContent;
            this.checkCustomConnectionString.TabIndex = 5;
            this.checkCustomConnectionString.CheckedChanged += new System.EventHandler(this.ceDefaultConnectionString_CheckedChanged);
            // 
            // connectionParametersControl
            // 
            this.connectionParametersControl.AuthTypeBigQuery = BigQueryAuthorizationType.PrivateKeyFile;
            this.connectionParametersControl.AuthTypeMsSql = MsSqlAuthorizationType.Windows;
            this.connectionParametersControl.Hostname = "";
            this.connectionParametersControl.Location = new System.Drawing.Point(2, 78);
            this.connectionParametersControl.MySqlSslMode = MySqlSslMode.Preferred;
            this.connectionParametersControl.Name = "connectionParametersControl";
            this.connectionParametersControl.ProviderTypeOracle = OracleProviderType.Default;
            this.connectionParametersControl.ServerBased = true;
            this.connectionParametersControl.ServerTypeAdvantage = AdvantageServerType.Local;
            this.connectionParametersControl.ShowChooseProviderEdit = true;
            this.connectionParametersControl.Size = new System.Drawing.Size(788, 465);
            this.connectionParametersControl.TabIndex = 4;
            // 
            // layoutGroupContent
            // 
            this.layoutGroupContent.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.layoutGroupContent.GroupBordersVisible = false;
            this.layoutGroupContent.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
                this.layoutItemConnectionString,
                this.layoutItemCustomConString,
                this.layoutItemDefaultConString,
                this.emptySpaceItem1});
            this.layoutGroupContent.Name = "Root";
            this.layoutGroupContent.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupContent.Size = new System.Drawing.Size(792, 545);
            this.layoutGroupContent.TextVisible = false;
            // 
            // layoutItemConnectionString
            // 
            this.layoutItemConnectionString.Control = this.connectionParametersControl;
            this.layoutItemConnectionString.Location = new System.Drawing.Point(0, 76);
            this.layoutItemConnectionString.Name = "layoutItemConnectionString";
            this.layoutItemConnectionString.Size = new System.Drawing.Size(792, 469);
            this.layoutItemConnectionString.TextLocation = CYMENEX.Utils.Locations.Top;
            this.layoutItemConnectionString.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemConnectionString.TextVisible = false;
            // 
            // layoutItemCustomConString
            // 
            this.layoutItemCustomConString.Control = this.checkConnectionParameters;
            this.layoutItemCustomConString.Location = new System.Drawing.Point(0, 24);
            this.layoutItemCustomConString.Name = "layoutItemCustomConString";
            this.layoutItemCustomConString.Padding = new CYMENEX.XtraLayout.Utils.Padding(1, 2, 2, 2);
            this.layoutItemCustomConString.Size = new System.Drawing.Size(792, 24);
            this.layoutItemCustomConString.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCustomConString.TextVisible = false;
            // 
            // layoutItemDefaultConString
            // 
            this.layoutItemDefaultConString.Control = this.checkCustomConnectionString;
            this.layoutItemDefaultConString.Location = new System.Drawing.Point(0, 0);
            this.layoutItemDefaultConString.Name = "layoutItemDefaultConString";
            this.layoutItemDefaultConString.Padding = new CYMENEX.XtraLayout.Utils.Padding(1, 2, 2, 2);
            this.layoutItemDefaultConString.Size = new System.Drawing.Size(792, 24);
            this.layoutItemDefaultConString.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemDefaultConString.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 48);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(792, 28);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // MongoDBConnectionParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlContent);
            this.Margin = new System.Windows.Forms.Padding(768, 162, 768, 162);
            this.Name = "MongoDBConnectionParametersControl";
            this.Size = new System.Drawing.Size(792, 545);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlContent)).EndInit();
            this.layoutControlContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkConnectionParameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCustomConnectionString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemConnectionString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCustomConString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDefaultConString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
