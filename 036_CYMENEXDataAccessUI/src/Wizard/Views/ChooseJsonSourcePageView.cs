/*
 * Builds a wizard page where the user picks how JSON data is supplied: from a URI with path and
 * query parameter grids, from a file, or as pasted text. It exposes what was entered through
 * properties. The constructor lays out every editor in one layout control, and the type combo's
 * selection handler then shows only the items that belong to the chosen kind. Edits in the URI
 * box, the JSON memo and the file name box, changes to either grid's record list, and type
 * switches all end in OnChanged, which raises Changed. The grids get view models only when
 * PathParameters or QueryParameters is assigned, and the resolved URI box is filled only from
 * outside through SetResultUri.
 */
using CYMENEX.Data;
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Native.ParametersGrid;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native;
using CYMENEX.DataAccess.UI.Native.ParametersGrid;
using CYMENEX.DataAccess.UI.Wizard.Native;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Views;
using CYMENEX.Utils;
using CYMENEX.Utils.IoC;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
    public class ChooseJsonSourcePageView : WizardViewBase, IChooseJsonSourcePageView
    {
        /// <summary>
        /// Passed by reference to FileDialogHelper.ShowDialogSafe on each browse click, so the
        /// helper can read and update it across calls.
        /// </summary>
        private bool lockDialog;
        protected readonly ComboBoxEdit typeCombo;
        protected readonly MemoEdit jsonMemo;
        protected readonly TextEdit uriText;
        protected readonly TextEdit uriResultPathText;
        protected readonly ButtonEdit editFileName;
        protected readonly OpenFileDialog openDialog;
        protected readonly LayoutControlItem uriTextLayoutItem;
        protected readonly LayoutControlGroup pathAndQueryGroup;
        protected readonly LayoutControlItem uriPathResultLayoutItem;
        protected readonly LayoutControlItem jsonEditLayoutItem;
        protected readonly LayoutControlItem typeComboLayoutItem;
        protected readonly LayoutControlItem editFileNameLayoutItem;
        protected readonly LayoutControl layoutControlContent;
        protected readonly ParametersGridControlWithNavigator uriPathParametersGridControl;
        protected readonly ParametersGridControlWithNavigator uriQueryParametersGridControl;
        private readonly IParameterService parameterService;
        private readonly IServiceProvider propertyGridServices;
        /// <summary>
        /// Both stay null until the matching property setter runs, and each later assignment
        /// replaces them with a new view model.
        /// </summary>
        private JsonParametersGridViewModel<PathParameter> uriPathParametersGridViewModel;
        private JsonParametersGridViewModel<QueryParameter> uriQueryParametersGridViewModel;

        /// <summary>
        /// Wraps an existing list of path parameters in a BindingList through the base constructor.
        /// </summary>
        private class PathParameterBindingList : BindingList<PathParameter>
        {
            public PathParameterBindingList(IList<PathParameter> list)
                : base(list)
            {
            }
        }

        /// <summary>
        /// The constructor sets this to UrlResolver.Instance. EditFileNameOnButtonClick uses it to
        /// turn a chosen file into a relative path when it can.
        /// </summary>
        [Dependency]
        protected UrlResolver UrlResolver { get; set; }

        public ChooseJsonSourcePageView(IRepositoryItemsProvider repositoryItemsProvider, IParameterService parameterService, IServiceProvider propertyGridServices)
        {
            // Only repositoryItemsProvider is checked here. parameterService and
            // propertyGridServices are stored as given and first used when a parameter grid is
            // initialized.
            Guard.ArgumentNotNull(repositoryItemsProvider, "repositoryItemsProvider");
            this.parameterService = parameterService;
            this.propertyGridServices = propertyGridServices;
            UrlResolver = UrlResolver.Instance;
            // One layout control fills the base content panel and holds every item on the page.
            // Users cannot rearrange it because customization is turned off.
            LayoutControl layoutControl = new LayoutControl();
            layoutControl.Parent = panelBaseContent;
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.AllowCustomization = false;
            layoutControlContent = layoutControl;
            ((BaseLayoutItem)layoutControlContent.Root).Padding = new CYMENEX.XtraLayout.Utils.Padding(0);
            panelBaseContent.Padding = new System.Windows.Forms.Padding(32, 31, 32, 30);
            // The items are created in this order: type combo, URI, path/query group, result URI,
            // JSON memo, file name.
            typeComboLayoutItem = layoutControlContent.AddItem();
            typeComboLayoutItem.Name = "typeComboLayoutItem";
            typeComboLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 4);
            typeComboLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonTypeCaption);
            typeCombo = new ComboBoxEdit();
            typeCombo.Name = "typeCombo";
            // The combo items are the enum values themselves, not strings, so EditValue holds a
            // JsonConnectionType that the ConnectionType getter can cast directly.
            // DisableTextEditor stops the user from typing a value of their own.
            typeCombo.Properties.Items.AddRange((ICollection)Enum.GetValues(typeof(JsonConnectionType)));
            typeCombo.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            ((BaseEdit)typeCombo).CustomDisplayText += (CustomDisplayTextEventHandler)delegate (object sender, CustomDisplayTextEventArgs args)
            {
                // The box and the drop-down list (next handler) both get their text from
                // GetDisplayText, so each value looks the same in both places.
                args.DisplayText = GetDisplayText((JsonConnectionType)args.Value);
            };
            typeCombo.Properties.CustomItemDisplayText += (CustomItemDisplayTextEventHandler)delegate (object sender, CustomItemDisplayTextEventArgs args)
            {
                args.DisplayText = GetDisplayText((JsonConnectionType)args.Value);
            };
            // This handler shows and hides the layout items, so it must be attached before the
            // starting value is assigned at the end of the constructor.
            typeCombo.SelectedValueChanged += TypeComboOnSelectedValueChanged;
            typeComboLayoutItem.Control = typeCombo;
            uriTextLayoutItem = layoutControlContent.AddItem();
            uriTextLayoutItem.Name = "uriTextLayoutItem";
            uriTextLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 4);
            uriTextLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonUriCaption);
            uriText = new TextEdit();
            uriText.Name = "uriText";
            uriText.TextChanged += EditorChanged;
            uriTextLayoutItem.Control = uriText;
            pathAndQueryGroup = layoutControlContent.AddGroup();
            pathAndQueryGroup.Text = "pathAndQueryGroup";
            pathAndQueryGroup.GroupBordersVisible = false;
            LayoutControlItem layoutControlItem = pathAndQueryGroup.AddItem();
            layoutControlItem.Name = "uriPathLayoutItem";
            layoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(1, 1, 16, 3);
            uriPathParametersGridControl = new ParametersGridControlWithNavigator();
            uriPathParametersGridControl.Name = "uriPathParametersGridControl";
            uriPathParametersGridControl.LookAndFeel.ParentLookAndFeel = LookAndFeel;
            uriPathParametersGridControl.ParametersGridBorderStyle = BorderStyles.Simple;
            // Path parameter names may contain word characters, digits, the listed symbols, '-',
            // '.' and ','. Because of the '*', this rule also matches an empty name.
            uriPathParametersGridControl.ParameterNameValidationRule = "^[!@$%\\:\\w_\\-\\d\\.,]*$";
            uriPathParametersGridControl.InitializeLogic(repositoryItemsProvider, autoLink: true);
            uriPathParametersGridControl.CaptionLabel.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardUriJsonPathCaption);
            layoutControlItem.Control = uriPathParametersGridControl;
            layoutControlItem.TextVisible = false;
            LayoutControlItem layoutControlItem2 = pathAndQueryGroup.AddItem();
            layoutControlItem2.Name = "uriQueryLayoutItem";
            layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(1, 1, 16, 3);
            uriQueryParametersGridControl = new ParametersGridControlWithNavigator();
            uriQueryParametersGridControl.Name = "uriQueryParametersGridControl";
            uriQueryParametersGridControl.LookAndFeel.ParentLookAndFeel = LookAndFeel;
            uriQueryParametersGridControl.ParametersGridBorderStyle = BorderStyles.Simple;
            // Same characters as the path rule, except that the first character cannot be '-', '.'
            // or ','. This rule also needs at least one character.
            uriQueryParametersGridControl.ParameterNameValidationRule = "^[\\w_!@$%\\:][!@$%\\:\\w_\\-\\d\\.,]*$";
            uriQueryParametersGridControl.InitializeLogic(repositoryItemsProvider, autoLink: true);
            uriQueryParametersGridControl.CaptionLabel.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardUriJsonQueryCaption);
            layoutControlItem2.Control = uriQueryParametersGridControl;
            layoutControlItem2.TextVisible = false;
            uriPathResultLayoutItem = layoutControlContent.AddItem();
            uriPathResultLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 2);
            uriPathResultLayoutItem.Name = "uriPathResultLayoutItem";
            uriResultPathText = new TextEdit();
            uriResultPathText.Name = "uriResultPathText";
            ((BaseEdit)uriResultPathText).ReadOnly = true;
            uriPathResultLayoutItem.Control = uriResultPathText;
            uriPathResultLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonUriResultCaption);
            jsonEditLayoutItem = layoutControlContent.AddItem();
            jsonEditLayoutItem.Name = "jsonEditLayoutItem";
            jsonEditLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 1, 1);
            jsonEditLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonContentCaption);
            jsonMemo = new MemoEdit();
            jsonMemo.Name = "jsonMemo";
            jsonEditLayoutItem.Control = jsonMemo;
            jsonMemo.TextChanged += EditorChanged;
            editFileNameLayoutItem = layoutControlContent.AddItem();
            editFileNameLayoutItem.Name = "editFileNameLayoutItem";
            editFileNameLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 0, 0);
            editFileNameLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonFileCaption);
            editFileName = new ButtonEdit();
            editFileName.Name = "editFileName";
            ((CollectionBase)editFileName.Properties.Buttons).Clear();
            editFileName.Properties.Buttons.Add(new EditorButton());
            editFileNameLayoutItem.Control = editFileName;
            editFileName.ButtonClick += EditFileNameOnButtonClick;
            ((BaseEdit)editFileName).EditValueChanged += EditorChanged;
            openDialog = new OpenFileDialog();
            // BestFit runs while every item is still visible. The following type assignment then
            // hides the items that don't belong to the Uri mode.
            layoutControlContent.BestFit();
            ((BaseEdit)typeCombo).EditValue = JsonConnectionType.Uri;
        }

        public PathParameterCollection PathParameters
        {
            get
            {
                // Each read builds a new collection from the grid's current records, converting
                // each one with FromIParameter. Changing the returned collection does not change
                // the grid, and with no view model yet the result is empty.
                PathParameterCollection pathParameterCollection = new PathParameterCollection();
                if (uriPathParametersGridViewModel != null)
                {
                    foreach (IParameterViewModel item in (Collection<IParameterViewModel>)uriPathParametersGridViewModel.Records)
                    {
                        ((Collection<PathParameter>)pathParameterCollection).Add(PathParameter.FromIParameter((IParameter)item));
                    }
                }

                return pathParameterCollection;
            }
            set
            {
                if (uriPathParametersGridViewModel != null)
                {
                    // The old record list is unhooked first, so a replaced view model can no
                    // longer raise Changed for this page.
                    uriPathParametersGridViewModel.Records.ListChanged -= EditorChanged;
                }

                // A null value gives an empty grid, because the helper falls back to an empty
                // sequence.
                uriPathParametersGridViewModel = InitializeUriJsonParametersGridView<PathParameter>(value, uriPathParametersGridControl);
            }
        }

        public QueryParameterCollection QueryParameters
        {
            get
            {
                // Mirrors PathParameters: a fresh collection is built on every read, and it is
                // empty until the setter has run.
                QueryParameterCollection queryParameterCollection = new QueryParameterCollection();
                if (uriQueryParametersGridViewModel != null)
                {
                    foreach (IParameterViewModel item in (Collection<IParameterViewModel>)uriQueryParametersGridViewModel.Records)
                    {
                        ((Collection<QueryParameter>)queryParameterCollection).Add(QueryParameter.FromIParameter((IParameter)item));
                    }
                }

                return queryParameterCollection;
            }
            set
            {
                if (uriQueryParametersGridViewModel != null)
                {
                    // Unhooks the old query record list before it is replaced, for the same reason
                    // as in PathParameters.
                    uriQueryParametersGridViewModel.Records.ListChanged -= EditorChanged;
                }

                uriQueryParametersGridViewModel = InitializeUriJsonParametersGridView<QueryParameter>(value, uriQueryParametersGridControl);
            }
        }

        /// <summary>
        /// Raised for editor edits, parameter record-list changes and connection type switches.
        /// </summary>
        public event EventHandler Changed;

        protected virtual void EditorChanged(object sender, EventArgs e)
        {
            OnChanged(e);
        }

        /// <summary>
        /// Any value other than the three named ones gets null display text.
        /// </summary>
        private static string GetDisplayText(JsonConnectionType type)
        {
            return type switch
            {
                JsonConnectionType.Uri => DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonTypeUri),
                JsonConnectionType.File => DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonTypeFile),
                JsonConnectionType.Json => DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonTypeContent),
                _ => null,
            };
        }

        protected virtual void EditFileNameOnButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The JSON filter is set again on every click, just before the dialog opens.
            openDialog.Filter = FileNameFilterStrings.Json;
            if (FileDialogHelper.ShowDialogSafe(openDialog, ref lockDialog) == DialogResult.OK)
            {
                string path;
                // If the resolver can express the chosen file relative to its base, the relative
                // form is stored. Otherwise the full path from the dialog is kept as it is.
                string text = (UrlResolver.TryGetRelativePath(openDialog.FileName, out path) ? path : openDialog.FileName);
                ((Control)editFileName).Text = text;
            }
        }

        protected virtual void TypeComboOnSelectedValueChanged(object sender, EventArgs e)
        {
            // Exactly one mode's controls end up visible: the JSON memo alone, the file name box
            // alone, or the URI box together with the parameter group and the result URI.
            switch (ConnectionType)
            {
                case JsonConnectionType.Json:
                    ((BaseLayoutItem)uriTextLayoutItem).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)pathAndQueryGroup).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)uriPathResultLayoutItem).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)jsonEditLayoutItem).Visibility = LayoutVisibility.Always;
                    ((BaseLayoutItem)editFileNameLayoutItem).Visibility = LayoutVisibility.Never;
                    break;
                case JsonConnectionType.Uri:
                    ((BaseLayoutItem)uriTextLayoutItem).Visibility = LayoutVisibility.Always;
                    ((BaseLayoutItem)pathAndQueryGroup).Visibility = LayoutVisibility.Always;
                    ((BaseLayoutItem)uriPathResultLayoutItem).Visibility = LayoutVisibility.Always;
                    ((BaseLayoutItem)jsonEditLayoutItem).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)editFileNameLayoutItem).Visibility = LayoutVisibility.Never;
                    break;
                case JsonConnectionType.File:
                    ((BaseLayoutItem)uriTextLayoutItem).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)pathAndQueryGroup).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)uriPathResultLayoutItem).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)jsonEditLayoutItem).Visibility = LayoutVisibility.Never;
                    ((BaseLayoutItem)editFileNameLayoutItem).Visibility = LayoutVisibility.Always;
                    break;
                default:
                    // An enum value outside the three cases ends here. The layout is left
                    // unchanged and Changed is not raised.
                    throw new ArgumentOutOfRangeException(null, "ConnectionType");
            }
            // The original event args are passed on, so listeners get the combo's args.
            OnChanged(e);
        }

        public JsonConnectionType ConnectionType
        {
            get
            {
                // Unboxes the combo's EditValue, which holds an enum value because the items were
                // added as enum values.
                return (JsonConnectionType)((BaseEdit)typeCombo).EditValue;
            }
            set
            {
                ((BaseEdit)typeCombo).EditValue = value;
            }
        }

        public string Json
        {
            get
            {
                // Json, Uri and FilePath read and write the editors' text directly. Nothing is
                // cached on the page itself.
                return ((Control)jsonMemo).Text;
            }
            set
            {
                ((Control)jsonMemo).Text = value;
            }
        }

        public string Uri
        {
            get
            {
                return ((Control)uriText).Text;
            }
            set
            {
                ((Control)uriText).Text = value;
            }
        }

        public string FilePath
        {
            get
            {
                return ((Control)editFileName).Text;
            }
            set
            {
                ((Control)editFileName).Text = value;
            }
        }

        /// <summary>
        /// The header description is looked up through the localizer on each access.
        /// </summary>
        public override string HeaderDescription => DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardConnectionJsonDescription);

        /// <summary>
        /// Called from outside to show the resolved URI. The page itself never computes this value.
        /// </summary>
        public void SetResultUri(string uri)
        {
            ((Control)uriResultPathText).Text = uri;
        }

        protected virtual void OnChanged(EventArgs e)
        {
            // If nothing is subscribed, no event is raised.
            this.Changed?.Invoke(this, e);
        }

        private JsonParametersGridViewModel<TParameter> InitializeUriJsonParametersGridView<TParameter>(IEnumerable<IParameter> parameters, ParametersGridControlWithNavigator grid) where TParameter : DataSourceParameterBase
        {
            // Each grid gets its own ParametersGridModel over the given parameters, or over an
            // empty sequence when the value is null, plus a new JsonParameterTypesService.
            JsonParametersGridViewModel<TParameter> jsonParametersGridViewModel = new JsonParametersGridViewModel<TParameter>(new ParametersGridModel(parameters ?? Enumerable.Empty<IParameter>()), parameterService, new JsonParameterTypesService());
            // Evaluation results are turned off for these grids.
            grid.Initialize(jsonParametersGridViewModel, propertyGridServices, parameterService, showEvaluationResult: false);
            // The handler is attached after Initialize, so adding records here does not raise
            // Changed. The property setters detach it again before replacing this view model.
            jsonParametersGridViewModel.Records.ListChanged += EditorChanged;
            return jsonParametersGridViewModel;
        }
    }
}
