/*
 * Builds the filter editor for data-access filters. Table and column descriptions become a tree of
 * filter columns, and CommonFilterColumnCollection maps a full column name back to its table and a
 * dotted field path. CommonFilterEditorControl adds parameter handling: parameters added in its
 * tree control go into the expression context and trigger a re-parse. Its controller looks up
 * properties by caption, and criteria with aggregates are kept out of the tree view.
 * SqlFilterEditorControl differs only in asking its controller to merge the first two parts of
 * complex names, while the parameter owner sends parameter creation to an IFilterPresenter.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.DataAccess.Native.Filtering;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.FilterEditor;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.Wizard.Services;
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.XtraFilterEditor.Native;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.ExpressionEditor;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.DataAccess.UI.Wizard.Services;

namespace CYMENEX.DataAccess.UI.Native.Filtering {
    /// <summary>
    /// A filter column for one property under a ColumnFilterColumn; its caption is the provider's
    /// display name when one is given, otherwise the raw property name.
    /// </summary>
    class PropertyFilterColumn : FilterColumn {
        /// <summary>
        /// Typed as IBoundProperty rather than ColumnFilterColumn so the Parent setter can accept
        /// any bound property.
        /// </summary>
        IBoundProperty parent;

        readonly IRepositoryItemsProvider repositoryItemsProvider;
        readonly string columnName;
        readonly string columnDisplayName;

        public PropertyFilterColumn(ColumnFilterColumn parent, FilterViewPropertyInfo info, IDisplayNameProvider displayNameProvider, IRepositoryItemsProvider repositoryItemsProvider) {
            this.parent = parent;
            this.repositoryItemsProvider = repositoryItemsProvider;
            columnName = info.Name;
            ColumnType = info.Type;
            // Having no provider, an exception from the provider, or a null or empty result all
            // leave columnDisplayName null, so ColumnCaption falls back to columnName.
            if(displayNameProvider != null) {
                try {
                    // The lookup key is the parent's field name plus this property's name, e.g.
                    // parent "Address" and property "City".
                    string displayName = displayNameProvider.GetFieldDisplayName(parent.FieldName, info.Name);
                    columnDisplayName = string.IsNullOrEmpty(displayName) ? null : displayName;
                }
                catch {
                    columnDisplayName = null;
                }
            } else {
                columnDisplayName = null;
            }
        }

        /// <summary>
        /// E.g. if the provider returns "" for "City", columnDisplayName stays null and the caption
        /// shown is "City".
        /// </summary>
        public override string ColumnCaption => columnDisplayName ?? columnName;

        public override string FieldName => columnName;

        public override Type ColumnType { get; }

        /// <summary>
        /// A provider, when present, decides the editor for every type; without one, each get
        /// creates a new item, a date editor for DateTime and a text editor for anything else.
        /// </summary>
        public override RepositoryItem ColumnEditor {
            get {
                if(repositoryItemsProvider != null)
                    return repositoryItemsProvider.GetRepositoryItem(ColumnType);
                if (ColumnType == typeof(DateTime))
                    return new RepositoryItemDateEdit();
                return new RepositoryItemTextEdit();
            }
        }

        public override Image Image => null;

        public override IBoundProperty Parent {
            get { return parent; }
            set { parent = value; }
        }

        public override bool HasChildren => Children.Count != 0;
    }

    /// <summary>
    /// Wraps each table description in a TableFilterColumn, in input order; an empty sequence gives
    /// an empty collection.
    /// </summary>
    class CommonFilterColumnCollection : FilterColumnCollection {
        public CommonFilterColumnCollection(IEnumerable<FilterViewTableInfo> info, IDisplayNameProvider displayNameProvider,IRepositoryItemsProvider repositoryItemsProvider) {
            foreach(var item in info) {
                Add(new TableFilterColumn(item, displayNameProvider, repositoryItemsProvider));
            }
        }

        /// <summary>
        /// Searches two levels under each table, first the columns and then their sub-columns, and
        /// the first full-name match wins. On a match, name is rewritten relative to the table and
        /// the table's field name is returned. E.g. a sub-column "City" under column "Address" sets
        /// name to "Address.City". Without a match, the base lookup runs on the unchanged name.
        /// </summary>
        protected override string GetParentFieldName(ref string name) {
            foreach(TableFilterColumn table in this) {
                foreach(ColumnFilterColumn column in table.Children.Cast<ColumnFilterColumn>()) {
                    if(column.GetFullName() == name) {
                        name = column.FieldName;
                        return table.FieldName;
                    }
                    foreach(ColumnFilterColumn subColumn in column.Children.Cast<ColumnFilterColumn>()) {
                        if(subColumn.GetFullName() == name) {
                            name = column.FieldName + "." + subColumn.FieldName;
                            return table.FieldName;
                        }
                    }
                }
            }

            return base.GetParentFieldName(ref name);
        }
    }

    [ToolboxItem(false)]
    public class CommonFilterEditorControl : FilterEditorControl {
        public override BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// The cursor defaults to the arrow but can still be set.
        /// </summary>
        public override Cursor Cursor { get; set; } = Cursors.Arrow;
        readonly string newParameterString;

        /// <summary>
        /// Uses the localized new-parameter caption as the default text.
        /// </summary>
        public CommonFilterEditorControl(IParameterService parameterService, IServiceProvider propertyGridServices)
            : this(parameterService, propertyGridServices, DataAccessUILocalizer.GetString(DataAccessUIStringId.DesigntTimeParametersNewParameterString))
        {

        }

        public CommonFilterEditorControl(IParameterService parameterService, IServiceProvider propertyGridServices, string newParameterString)
        {
            this.newParameterString = newParameterString;
            this.PropertyGridServices = propertyGridServices;
            ParameterService = parameterService;
            ShowGroupCommandsIcon = true;
            ShowIsNullOperatorsForStrings = true;
            ShowOperandTypeIcon = true;
            Tree.AllowCreateDefaultClause = false;
            // A null propertyGridServices leaves FilterEditorCustomizationService null instead of
            // throwing.
            FilterEditorCustomizationService = propertyGridServices?.GetService<FilterEditorCustomizationService>();
        }

        protected IParameterService ParameterService { get; }

        protected internal IServiceProvider PropertyGridServices { get; }
        CommonFilterControl Control { get; set; }

        protected override FilterEditorController CreateController(ExpressionRichEditControl richEdit,
            IFilterAutoCompleteWindow autoComplete, ExpressionToolTipController toolTipController)
        {
            // No documentation control is passed, and false leaves the first two parts of complex
            // names unmerged.
            return new CommonFilterEditorController(richEdit, autoComplete, null, toolTipController, Context, EditorTextConverter, this, false);
        }

        /// <summary>
        /// Keeps the created control in Control and gives it the caption used for adding a new
        /// parameter.
        /// </summary>
        protected override FilterControl CreateTreeControl() {
            Control = new CommonFilterControl(ParameterService, PropertyGridServices) { AddNewParameterString = newParameterString };
            // A new parameter is added to the expression context and the text editor re-parses, so
            // text that uses the parameter name resolves. The cast requires InnerControl to be an
            // ExpressionEditorControl.
            Control.ParameterAdded += (s, args) => {
                Context.Parameters.Add(new CYMENEX.Data.Controls.ExpressionEditor.ParameterInfo(args.Parameter));
                ((CYMENEX.DataAccess.UI.ExpressionEditor.ExpressionEditorControl)InnerControl).Controller.ParseExpression();
            };
            return Control;
        }

        /// <summary>
        /// Criteria with an aggregate anywhere return false without asking the base check.
        /// </summary>
        protected override bool CanBeDisplayedByTree(CriteriaOperator criteria) {
            return !AggregateDetector.ContainsAggregates(criteria) && base.CanBeDisplayedByTree(criteria);
        }


        /// <summary>
        /// Resolves a property from its caption through BoundColumnsHelper, passing along whether
        /// the first two parts of complex names are merged.
        /// </summary>
        protected class CommonFilterEditorController : FilterEditorController {
            readonly bool mergeFirstTwoPartsInComplexNames;

            public CommonFilterEditorController(IIntelliSenseRichEdit richEdit, IFilterAutoCompleteWindow autoComplete,
                IExpressionDocumentationControl documentationControl, IToolTipProvider toolTipProvider,
                ExpressionEditorContext context, EditorTextConverter editorTextConverter, FilterEditorControl filterControl,
                bool mergeFirstTwoPartsInComplexNames)
                : base(richEdit, autoComplete, documentationControl, toolTipProvider, context, editorTextConverter, filterControl)
            {
                this.mergeFirstTwoPartsInComplexNames = mergeFirstTwoPartsInComplexNames;
            }

            protected internal override IBoundProperty GetFilterPropertyByCaption(IEnumerable<IBoundProperty> properties, string propertyName)
            {
                return BoundColumnsHelper.Instance.GetFilterPropertyByCaption(properties, propertyName, mergeFirstTwoPartsInComplexNames);
            }
        }

        /// <summary>
        /// Walks a criteria tree and records whether any AggregateOperand occurs. The private
        /// constructor leaves ContainsAggregates as the only entry point, and each call uses a
        /// fresh detector, so the flag never carries over between calls.
        /// </summary>
        class AggregateDetector : ClientCriteriaVisitorBase {
            bool containsAggregates;

            AggregateDetector() { }
            public static bool ContainsAggregates(CriteriaOperator theOperator) {
                var detector = new AggregateDetector();
                detector.Process(theOperator);
                return detector.containsAggregates;
            }

            protected override CriteriaOperator Visit(AggregateOperand theOperand, bool processCollectionProperty) {
                containsAggregates = true;
                // The flag is only ever set to true; calling the base keeps the traversal going
                // into the operand.
                return base.Visit(theOperand, processCollectionProperty);
            }
        }

    }

    /// <summary>
    /// Same editor as its base, except that its controller merges the first two parts of complex
    /// names.
    /// </summary>
    class SqlFilterEditorControl : CommonFilterEditorControl {
        public SqlFilterEditorControl(IParameterService parameterService, IServiceProvider propertyGridServices)
            : base(parameterService, propertyGridServices)
        {

        }

        public SqlFilterEditorControl(IParameterService parameterService, IServiceProvider propertyGridServices, string newParameterString)
            : base(parameterService, propertyGridServices, newParameterString)
        {

        }

        protected override FilterEditorController CreateController(ExpressionRichEditControl richEdit,
            IFilterAutoCompleteWindow autoComplete, ExpressionToolTipController toolTipController)
        {
            return new CommonFilterEditorController(richEdit, autoComplete, null, toolTipController, Context, EditorTextConverter, this, true);
        }
    }

    /// <summary>
    /// Adapts IParameterCreator by passing each name and type to the presenter.
    /// </summary>
    class CommonFilterParametersCreator : CYMENEX.Utils.UI.IParameterCreator {
        readonly IFilterPresenter presenter;

        public CommonFilterParametersCreator(IFilterPresenter presenter) {
            this.presenter = presenter;
        }
        public IParameter CreateParameter(string name, Type type) {
            return presenter.CreateParameter(name, type);
        }
    }

    /// <summary>
    /// Gives the filter form its parameters, creating new ones through the presenter, and exposes a
    /// criteria display style.
    /// </summary>
    class CommonFilterParametersOwner : CYMENEX.Utils.UI.FilterFormParametersOwner, ISupportFilterCriteriaDisplayStyle {
        readonly IServiceProvider serviceProvider;
        public CommonFilterParametersOwner(IFilterPresenter presenter, IList<IParameter> parameters, IServiceProvider serviceProvider) : base(new CommonFilterParametersCreator(presenter), parameters, true) {
            this.serviceProvider = serviceProvider;
        }

        FilterCriteriaDisplayStyle ISupportFilterCriteriaDisplayStyle.DisplayStyle {
            get {
                // When no service provider or no style service is available, the enum value cast
                // from 0 is passed to WindowsFormsSettings together with true.
                var supportStyle = serviceProvider?.GetService(typeof(ISupportFilterCriteriaDisplayStyle)) as ISupportFilterCriteriaDisplayStyle;
                return WindowsFormsSettings.GetFilterCriteriaDisplayStyle((FilterCriteriaDisplayStyle)(supportStyle?.DisplayStyle ?? 0), true);
            }
        }
    }
}
