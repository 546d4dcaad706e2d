/*
 * Provides a modal property-grid editor for criteria strings. EditValue opens an expression editor
 * and fills its columns and parameters from the XPObjectSource being edited. It shows field names
 * as display names while editing and converts them back on accept. If the dialog is cancelled, the
 * incoming value is returned unchanged. XPDesignTimeColumnInfo builds the column tree either from
 * XPO class metadata or from a typed list, and works out child columns each time they are asked
 * for.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using CYMENEX.Xpo.Metadata;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.DataAccess.UI.ExpressionEditor;
using CYMENEX.Data.Utils;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Xpo;
using CYMENEX.Xpo.Helpers;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.DesignService;
namespace CYMENEX.DataAccess.UI.XPObjectSource {
    public class CriteriaStringEditor : UITypeEditor, ICriteriaOperatorValidatorProvider {
        /// <summary>
        /// The editor gets this validator with an empty property list. Its empty
        /// Visit(OperandProperty) means field names raise no errors, while the conditions inside
        /// aggregates are still checked.
        /// </summary>
        class CriteriaValidator : ErrorsEvaluatorCriteriaValidator {
            public CriteriaValidator(List<CYMENEX.Data.IBoundProperty> properties) : base(properties) { }
            public override void Visit(OperandProperty theOperand) {
            }
            public override void Visit(AggregateOperand theOperand) {
                // An aggregate without a condition has nothing to check.
                if(!object.Equals(theOperand.Condition, null)) {
                    Validate(theOperand.Condition);
                }
            }
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            string criteriaString = value as string;
            // Uses the designer's look and feel when that service exists, and the default
            // otherwise.
            UserLookAndFeel lookAndFeel = context.GetService<ILookAndFeelService>()?.LookAndFeel ?? UserLookAndFeel.Default;
            IExpressionEditorView expressionEditorView = new ExpressionEditorView(lookAndFeel);
            ExpressionEditorContext expressionEditorContext = ExpressionEditorContextHelperUI.CreateContext(lookAndFeel, true, true);
            expressionEditorContext.OptionsBehavior.CapitalizeFunctionNames = false;
            // This is null when no context is given. In that case the criteria string is edited
            // as-is, with no columns or parameters.
            CYMENEX.Xpo.XPObjectSource xpObjectSource = GetInstance(context);
            if(xpObjectSource != null) {
                List<ColumnInfo> columns;
                // When the host supplies a typed list provider, columns come from the typed list
                // it builds for the entity class and the source's Properties. Otherwise they come
                // directly from class metadata.
                var typedListProvider = provider.GetService<IXPObjectTypedListProvider>();
                if(typedListProvider != null) {
                    columns = XPDesignTimeColumnInfo.GetColumns((ITypedList)typedListProvider.GetResult(xpObjectSource.EntityType.ClassType, xpObjectSource.Properties));
                } else {
                    columns = XPDesignTimeColumnInfo.GetColumns(xpObjectSource.EntityType);
                }
                expressionEditorContext.Columns.AddRange(columns);
                expressionEditorContext.Parameters.AddRange(xpObjectSource.Parameters.Select(p => new ParameterInfo { Name = p.Name, Type = p.Type }));
                criteriaString = CriteriaFieldNameConverter.ToDisplayNames(criteriaString, expressionEditorContext.Columns);
            }
            ExpressionEditorModel expressionEditorModel = new ExpressionEditorModel(criteriaString);
            // The initializer sets a property on the presenter's existing Context. The presenter
            // then asks this editor for validators through GetCriteriaOperatorValidator.
            ExpressionEditorPresenter presenter = new ExpressionEditorPresenter(expressionEditorModel, expressionEditorView, expressionEditorContext, null) {
                Context = {
                    CriteriaOperatorValidatorProvider = this
                }
            };
            presenter.InitView();
            // Run returns true only on accept; otherwise value goes back untouched.
            if(presenter.Run()) {
                value = xpObjectSource != null ? CriteriaFieldNameConverter.ToRealNames(expressionEditorModel.ExpressionString, expressionEditorContext.Columns) : expressionEditorModel.ExpressionString;
            }
            return value;
        }
        internal static CYMENEX.Xpo.XPObjectSource GetInstance(ITypeDescriptorContext context) {
            if(context == null) {
                return null;
            }
            // Entries from the property and sorting collection editors forward to their owning
            // source. Any other instance is cast directly, so a non-XPObjectSource instance throws
            // InvalidCastException.
            return context.Instance is PropertyCollectionEditor.Entry
                ? ((PropertyCollectionEditor.Entry)context.Instance).Owner
                : (context.Instance is SortingCollectionEditor.Entry
                ? ((SortingCollectionEditor.Entry)context.Instance).Owner
                : (CYMENEX.Xpo.XPObjectSource)context.Instance);
        }
        /// <summary>
        /// Modal makes the property grid show an ellipsis button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// The context is ignored, and a fresh validator is made per call.
        /// </summary>
        public ErrorsEvaluatorCriteriaValidator GetCriteriaOperatorValidator(ExpressionEditorContext context) {
            return new CriteriaValidator(new List<CYMENEX.Data.IBoundProperty>());
        }
    }
    /// <summary>
    /// A column node in one of two modes. It wraps either an XPO member or a typed list plus the
    /// descriptor path from the root to this column.
    /// </summary>
    class XPDesignTimeColumnInfo : ColumnInfo {
        private ITypedList typedList;
        private PropertyDescriptor[] descriptor;
        private XPMemberInfo columnMemberInfo;
        /// <summary>
        /// Keeps the underlying property name when Name holds a display name.
        /// </summary>
        public string RealName { get; set; }
        public XPDesignTimeColumnInfo(XPMemberInfo columnMemberInfo) {
            this.columnMemberInfo = columnMemberInfo;
        }
        public XPDesignTimeColumnInfo(ITypedList typedList, PropertyDescriptor[] descriptor) {
            this.typedList = typedList;
            this.descriptor = descriptor;
        }
        /// <summary>
        /// Recomputed on every read. Typed-list nodes list the properties at their descriptor path,
        /// and member nodes list the referenced class's members. A member with no reference type is
        /// a leaf and returns null.
        /// </summary>
        public override List<ColumnInfo> Children {
            get {
                if(typedList != null) {
                    return GetColumns(typedList, this);
                }
                XPClassInfo refClassInfo = columnMemberInfo.ReferenceType;
                if(refClassInfo != null) {
                    List<ColumnInfo> columns = GetColumns(refClassInfo);
                    foreach(var column in columns) {
                        column.Parent = this;
                    }
                    return columns;
                }
                return null;
            }
        }
        static public List<ColumnInfo> GetColumns(XPClassInfo classInfo) {
            List<ColumnInfo> columns = new List<ColumnInfo>();
            // Collection-like members sort first, then references and structs, then the rest by
            // display name, falling back to the property name. For example, Orders (collection),
            // Customer (reference), Amount, Date.
            foreach(XPPropertyDescriptor property in new XPDesignTimePropertyDescriptorCollection(classInfo).Cast<XPPropertyDescriptor>().
                OrderByDescending(t => t.MemberInfo.IsCollection || t.MemberInfo.IsAssociationList || t.MemberInfo.IsNonAssociationList || t.MemberInfo.IsManyToMany || t.MemberInfo.IsManyToManyAlias).
                ThenByDescending(t => t.MemberInfo.ReferenceType != null || t.MemberInfo.IsStruct).
                ThenBy(t => !string.IsNullOrEmpty(t.DisplayName) ? t.DisplayName : t.Name)) {
                XPDesignTimeColumnInfo column = new XPDesignTimeColumnInfo(property.MemberInfo) {
                    RealName = property.Name,
                    Name = !string.IsNullOrEmpty(property.DisplayName) ? property.DisplayName : property.Name,
                    Description = property.Description,
                    Type = property.PropertyType
                };
                columns.Add(column);
            }
            return columns;
        }
        static public List<ColumnInfo> GetColumns(ITypedList typedList) {
            return GetColumns(typedList, null);
        }
        static List<ColumnInfo> GetColumns(ITypedList typedList, XPDesignTimeColumnInfo parent) {
            List<ColumnInfo> columns = new List<ColumnInfo>();
            // A null path yields the list's top-level properties, and a parent's path yields that
            // nested level.
            foreach(PropertyDescriptor property in typedList.GetItemProperties(parent != null ? parent.descriptor : null).Cast<PropertyDescriptor>()) {
                // The path is the parent's path plus this property, so Customer under [Orders]
                // gets [Orders, Customer]. Union drops a descriptor equal to one already in the
                // path.
                XPDesignTimeColumnInfo column = new XPDesignTimeColumnInfo(typedList, (parent != null ? parent.descriptor : new PropertyDescriptor[0]).Union(new[] { property }).ToArray()) {
                    RealName = property.Name,
                    Name = !string.IsNullOrEmpty(property.DisplayName) ? property.DisplayName : property.Name,
                    Description = property.Description,
                    Type = property.PropertyType,
                    Parent = parent
                };
                columns.Add(column);
            }
            return columns;
        }
    }
}
