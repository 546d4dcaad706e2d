/*
 * Filter editor control that lets the operand of a filter clause be bound to a query parameter.
 * When the operand parameter menu opens on a focused column clause, it lists the query parameters
 * whose type fits the column, an entry to create a new query parameter and, if the parameter
 * service can create parameters, a submenu to bind to or create an external parameter. Creating a
 * parameter opens a property-grid dialog that closes with OK only after a validation callback
 * succeeds. The accepted parameter is then added to the owner's collection, focused and announced
 * through ParameterAdded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.DataAccess.Localization;
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Native.Filtering;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Filtering;

namespace CYMENEX.DataAccess.UI.Native.Filtering {

    [ToolboxItem(false)]
    public class CommonFilterControl : FilterControl {
        /// <summary>
        /// Reports whether a name matches an existing query parameter, ignoring case, so "id"
        /// matches "Id". It is used both to generate unique names and to reject duplicates.
        /// </summary>
        readonly Predicate<string> containsName;

        /// <summary>
        /// Localized captions are read once in the constructor; boundToString is a format string
        /// whose single placeholder receives the external parameter path.
        /// </summary>
        readonly string bindToString;
        readonly string createQueryParameterString;
        readonly string boundToString;

        internal string AddNewParameterString { get; set; } = DataAccessUILocalizer.GetString(DataAccessUIStringId.DialogButtonAdd);

        IContainer components = null;

        public CommonFilterControl(IParameterService parameterService, IServiceProvider propertyGridServices) {
            PropertyGridServices = propertyGridServices;
            ParameterService = parameterService;
            InitializeComponent();

            // The lambda reads QueryParameters on every call, so it also sees parameters added
            // after construction.
            containsName = new Predicate<string>(s => QueryParameters.Any(p => string.Equals(s, p.Name, StringComparison.OrdinalIgnoreCase)));
            bindToString = DataAccessUILocalizer.GetString(DataAccessUIStringId.FilterControlBindTo);
            createQueryParameterString = DataAccessUILocalizer.GetString(DataAccessUIStringId.FilterControlCreateQueryParameter);
            boundToString = DataAccessUILocalizer.GetString(DataAccessUIStringId.FilterControlBoundTo);
        }

        public event EventHandler<ParameterAddedEventArgs> ParameterAdded;

        internal bool IsVisualFilterCriteriaDisplayStyle => base.IsVisualFilterCriteriaDisplayStyle();

        /// <summary>
        /// Only owner parameters of type DataSourceParameterBase are offered or searched.
        /// </summary>
        IEnumerable<DataSourceParameterBase> QueryParameters => ParametersOwner.Parameters.OfType<DataSourceParameterBase>();

        /// <summary>
        /// Null when the focused node is not a clause or its property is not a FilterColumn.
        /// </summary>
        FilterColumn FilterColumn => (FocusInfo.Node as ClauseNode)?.Property as FilterColumn;

        public IParameterService ParameterService { get; set; }

        public IServiceProvider PropertyGridServices { get; set; }

        protected override WinFilterTreeNodeModel CreateModel() => new QueryFilterTreeNodeModel(this);

        /// <summary>
        /// The menu is rebuilt on every request, so newly added parameters appear at once. Without
        /// a focused column clause no menu is shown.
        /// </summary>
        protected override void ShowAdditionalOperandParameterMenu() {
            FilterColumn clause = FilterColumn;
            if(clause == null)
                return;
            DXPopupMenu menu = FilterViewInfo.CreatePopupMenu();
            menu.IsRightToLeft = ViewInfo.RightToLeft;
            string externalQueryParameterPath;
            foreach(DataSourceParameterBase parameter in GetParametersByType(clause.ColumnType)) {
                DXMenuItem parametreMenuItem = new DXMenuItem(parameter.Name, OnParameterClick);
                // Parameters that are bound to an external parameter get a tooltip naming the
                // external parameter path.
                if(DataSourceParameterHelper.IsBoundToExternalParameter(parameter, out externalQueryParameterPath)) {
                    var tooltip = new SuperToolTip();
                    tooltip.Items.Add(string.Format(boundToString, externalQueryParameterPath));
                    parametreMenuItem.SuperTip = tooltip;
                }
                menu.Items.Add(parametreMenuItem);
            }
            // The entry for creating a query parameter is added even when no compatible parameters
            // exist.
            menu.Items.Add(new DXMenuItem(AddNewParameterString, (s, e) => { CreateQueryParameter(); }));

            // The external submenu appears only when a service is set and it reports that it can
            // create parameters.
            if(ParameterService != null && ParameterService.CanCreateParameters) {
                DXSubMenuItem queryParameters = new DXSubMenuItem(bindToString) { BeginGroup = true };
                foreach(IParameter parameter in ParameterService.Parameters) {
                    // The handler reads the parameter from the clicked item's Tag instead of the
                    // loop variable.
                    var parametreMenuItem = new DXMenuItem(parameter.Name, (s, e) => BindToExternalParameter((s as DXMenuItem).Tag as IParameter));
                    parametreMenuItem.Tag = parameter;
                    queryParameters.Items.Add(parametreMenuItem);
                }
                queryParameters.Items.Add(new DXMenuItem(ParameterService.AddParameterString, (s, e) => { CreateExternalParameter(); }));
                menu.Items.Add(queryParameters);
            }
            ShowMenu(menu, FilterControlMenuType.Empty);
        }

        /// <summary>
        /// No popup editor is shown while the focus is on the property part of a clause.
        /// </summary>
        protected override bool IsHaveToShowPopupEditor() => FocusInfo.FocusedElementType != ElementType.Property && base.IsHaveToShowPopupEditor();

        /// <summary>
        /// Yields parameters whose declared type converts to the column type, and also
        /// Expression-typed parameters whose current expression result converts. An Expression
        /// parameter with a null value is not yielded by the second check.
        /// </summary>
        IEnumerable<DataSourceParameterBase> GetParametersByType(Type type) {
            foreach(DataSourceParameterBase queryParameter in QueryParameters) {
                if(TypeConvertionValidator.CanConvertType(queryParameter.Type, type))
                    yield return queryParameter;
                if(queryParameter.Type == typeof(Expression)) {
                    var expression = queryParameter.Value as Expression;
                    if(expression != null && TypeConvertionValidator.CanConvertType(expression.ResultType, type))
                        yield return queryParameter;
                }
            }
        }

        /// <summary>
        /// The new parameter gets a generated name checked against existing names, the focused
        /// column's type and a null value.
        /// </summary>
        void CreateQueryParameter() {
            var newParameter = new DataSourceParameterBase(ExternalParameterHelper.GenerateParameterName(containsName, null), FilterColumn.ColumnType, null);
            Func<bool> validate = () => {
                // The name must consist only of word characters, so "my param" is rejected because
                // of the space. A failed check shows a message and leaves the dialog open for
                // correction.
                if(!Regex.IsMatch(newParameter.Name, @"\A[\w_][\w_\d]*\z")) {
                    XtraMessageBox.Show(this.LookAndFeel, FindForm(), string.Format(DataAccessLocalizer.GetString(DataAccessStringId.ErrorParameterNameIsIncorrect), newParameter.Name), DataAccessUILocalizer.GetString(DataAccessUIStringId.ErrorCaption), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // The user may rename the parameter in the dialog, so uniqueness is checked again
                // here.
                if(containsName(newParameter.Name)) {
                    XtraMessageBox.Show(this.LookAndFeel, FindForm(), string.Format(DataAccessLocalizer.GetString(DataAccessStringId.ErrorParameterIsAlreadyDefined), newParameter.Name), DataAccessUILocalizer.GetString(DataAccessUIStringId.ErrorCaption), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                return true;
            };
            if(EditParameter(newParameter, createQueryParameterString, validate))
                AddParameter(newParameter);
        }

        /// <summary>
        /// Validation adds the parameter to the external service. If the service throws, its
        /// message is shown and the dialog stays open, so the parameter is registered before the
        /// dialog closes.
        /// </summary>
        void CreateExternalParameter() {
            var newParameter = ParameterService.CreateParameter(FilterColumn.ColumnType);

            Func<bool> validate = () => {
                try {
                    ParameterService.AddParameter(newParameter);
                    return true;
                }
                catch(Exception e) {
                    XtraMessageBox.Show(this.LookAndFeel, FindForm(), e.Message, DataAccessUILocalizer.GetString(DataAccessUIStringId.ErrorCaption), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            };
            if(EditParameter(newParameter, ParameterService.CreateParameterString, validate)) {
                // For a range parameter, the query parameter is built from its start parameter.
                var rootParameter = newParameter as IRangeRootParameter;
                if(rootParameter != null && rootParameter.IsRange)
                    newParameter = rootParameter.StartParameter;
                AddParameter(ExternalParameterHelper.ToExternalQueryParameter(newParameter, containsName));
            }
        }

        void BindToExternalParameter(IParameter parameter) {
            // A menu item with no parameter in its Tag does nothing.
            if(parameter != null)
                AddParameter(ExternalParameterHelper.ToExternalQueryParameter(parameter, containsName));
        }

        /// <summary>
        /// The property grid gets a service container layered over PropertyGridServices, with
        /// IParameterService added when one is set. The method returns true only when the dialog
        /// closes with OK.
        /// </summary>
        bool EditParameter(IParameter parameter, string formCaption, Func<bool> validate) {
            var serviceContainer = new ServiceContainer(PropertyGridServices);
            if(ParameterService != null)
                serviceContainer.AddService(typeof(IParameterService), ParameterService);
            using(var propertyForm = new PropertyGridForm(FindForm(), PropertyGridServices) {
                LookAndFeel = { ParentLookAndFeel = this.LookAndFeel },
                SelectedObject = parameter,
                ServiceProvider = serviceContainer,
                Text = formCaption
            }) {
                // DialogResult is set only after validation passes, so a failed check keeps the
                // dialog open.
                propertyForm.Ok += (sender, _) => { if(validate())
                                                        propertyForm.DialogResult = DialogResult.OK; };
                return propertyForm.ShowDialog() == DialogResult.OK;
            }

        }

        /// <summary>
        /// The owner creates the parameter from its name and type. The value is then copied onto
        /// the matching query parameter, found by an exact, case-sensitive name comparison.
        /// </summary>
        void AddParameter(IParameter parameter) {
            ParametersOwner.AddParameter(parameter.Name, parameter.Type);
            QueryParameters.First(p => p.Name == parameter.Name).Value = parameter.Value;
            // Focus moves to the new parameter name before subscribers are notified.
            FocusInfo.ChangeElement(parameter.Name);
            ParameterAdded?.Invoke(this, new ParameterAddedEventArgs() { Parameter = parameter });
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the editor defaults: no default clause is created, group command and operand type
        /// icons are shown, and null operators are offered for strings.
        /// </summary>
        void InitializeComponent() {
            SuspendLayout();
            AllowCreateDefaultClause = false;
            ShowGroupCommandsIcon = true;
            ShowIsNullOperatorsForStrings = true;
            ShowOperandTypeIcon = true;
            ResumeLayout(false);
        }
    }
}
