/*
 * Supplies an event-argument base for filter expression editors and a static helper that opens an
 * expression editor. The helper finds a UI helper type and a data-access helper type by name at
 * runtime and calls their static members through reflection. If either type cannot be found, it
 * falls back to an empty context or a null view. Each run builds a context from the column list,
 * gets a view, runs the editor, and disposes the view in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using NorviVias.Data;
using NorviVias.Data.Controls.ExpressionEditor;
using NorviVias.Data.ExpressionEditor;
using NorviVias.Data.Internal;
using NorviVias.Data.Utils;
using NorviVias.LookAndFeel;
using NorviVias.Utils.Menu;
using NorviVias.XtraEditors.Filtering;

namespace NorviVias.XtraEditors.ExpressionEditor {
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class FilterExpressionEditorEventArgsBase : AutoCompleteExpressionEditorEventArgs {
        protected FilterExpressionEditorEventArgsBase(string expressionString, IExpressionEditorView expressionEditorView, ExpressionEditorContext expressionEditorContext) {
            this.ExpressionEditorView = expressionEditorView;
            this.ExpressionEditorContext = expressionEditorContext;
            this.ExpressionString = expressionString;
            // Every derived instance starts with ShowExpressionEditor set to true.
            ShowExpressionEditor = true;
        }

        /// <summary>
        /// The override only forwards to the base property, so its one effect is to hide the member
        /// from property grids and IntelliSense through the attributes.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ConvertExpressionStringToCaption { get => base.ConvertExpressionStringToCaption; set => base.ConvertExpressionStringToCaption = value; }
        public bool ShowExpressionEditor { get; set; }
    }

    public class ExpressionEditorHelper {
        /// <summary>
        /// These fields cache the type lookups. Only non-null results stick, so a failed lookup is
        /// tried again on each access.
        /// </summary>
        static Type expressionEditorContextHelperUIType;
        static Type expressionEditorContextHelperType;

        public static bool IsAutoCompleteExpressionEditorExisted {
            get { return ExpressionEditorContextHelperUIType != null; }
        }
        /// <summary>
        /// This is true only when both helper types resolve; the column-based run needs the second
        /// one to add list-source columns.
        /// </summary>
        public static bool CanAddCustomExpressions {
            get { return ExpressionEditorContextHelperUIType != null && ExpressionEditorContextHelperType != null; }
        }
        static Type ExpressionEditorContextHelperUIType {
            get {
                if(expressionEditorContextHelperUIType == null) {
                    expressionEditorContextHelperUIType = SafeTypeResolver.GetKnownType(DXAssemblies.DataAccessUI, "NorviVias.DataAccess.UI.ExpressionEditor.ExpressionEditorContextHelperUI");
                }
                return expressionEditorContextHelperUIType;
            }
        }
        static Type ExpressionEditorContextHelperType {
            get {
                if(expressionEditorContextHelperType == null) {
                    expressionEditorContextHelperType = SafeTypeResolver.GetKnownType(DXAssemblies.DataAccess, "NorviVias.DataAccess.ExpressionEditor.ExpressionEditorContextHelper");
                }
                return expressionEditorContextHelperType;
            }
        }
        /// <summary>
        /// GetMethod must match these exact parameter types. If the type or method is missing, the
        /// null-conditional chain yields null, and the cast returns a null view instead of
        /// throwing.
        /// </summary>
        public static IExpressionEditorView GetExpressionEditorView(UserLookAndFeel lookAndFeel, IDXMenuManager menuManager) {
            return (IExpressionEditorView)ExpressionEditorContextHelperUIType?.GetMethod("GetView", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(UserLookAndFeel), typeof(IDXMenuManager) }, null)
                ?.Invoke(null, new object[] { lookAndFeel, menuManager });
        }
        public static IExpressionEditorView GetExpressionEditorView(UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, System.Windows.Forms.Control ownerControl) {
            return (IExpressionEditorView)ExpressionEditorContextHelperUIType?.GetMethod("GetView", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(UserLookAndFeel), typeof(IDXMenuManager), typeof(System.Windows.Forms.Control) }, null)
                ?.Invoke(null, new object[] { lookAndFeel, menuManager, ownerControl });
        }
        
        /// <summary>
        /// This uses the context from CreateContext, or a new one if the type or method is missing
        /// or the call returns null.
        /// </summary>
        public static ExpressionEditorContext GetExpressionEditorContext(UserLookAndFeel lookAndFeel, IDataColumnInfo context) {
            ExpressionEditorContext ctx = (ExpressionEditorContext)ExpressionEditorContextHelperUIType?.GetMethod("CreateContext", new Type[] { typeof(UserLookAndFeel) })
                ?.Invoke(null, new object[] { lookAndFeel })
                ?? new ExpressionEditorContext();
            
            // Known columns are listed by caption, not field name.
            ctx.Columns.AddRange(context.Columns.Select(c => new ColumnInfo {
                Name = c.Caption,
                Type = c.FieldType
            }));
            // Columns from the list source are added only if no known column has the same
            // FieldName and the context has no entry with that name yet. For example, a known
            // column with FieldName "Price" and caption "Unit Price" plus source columns "Price"
            // and "Qty" adds only "Qty". A result that is not IEnumerable<ColumnInfo>, including
            // null, adds nothing.
            if(ExpressionEditorContextHelperType?.GetMethod("GetColumns", new Type[] { typeof(object) })?.Invoke(null, new object[] {
                context.Controller?.ListSource
            }) is IEnumerable<ColumnInfo> columns) {
                foreach(ColumnInfo ci in columns
                    .Where(c => context.Columns.All(cc => c.Name != cc.FieldName))) {
                    if(ctx.Columns.Find(c => c.Name == ci.Name) == null) {
                        ctx.Columns.Add(ci);
                    }
                }
            }
            return ctx;
        }
        public static bool RunExpressionEditor(ref string expressionString, IDataColumnInfo context, UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, bool convertExpressionStringToCaption) {
            // The ref argument is rewritten in caption form here. If the editor throws, the caller
            // is left with the caption text.
            expressionString = convertExpressionStringToCaption ? UnboundExpressionConvertHelper.ConvertToCaption(context, expressionString) : expressionString;
            ExpressionEditorContext ctx = GetExpressionEditorContext(lookAndFeel, context);
            IExpressionEditorView view = GetExpressionEditorView(lookAndFeel, menuManager);
            try {
                // The delegate returns null when the text converts to field names and passes field
                // validation. It returns an empty string when either step throws.
                bool result = ExpressionEditorUIHelper.RunExpressionEditor(ref expressionString, view, ctx, delegate (string e) {
                    try {
                        string fExpr = UnboundExpressionConvertHelper.ConvertToFields(context, e);
                        UnboundExpressionConvertHelper.ValidateExpressionFields(context, fExpr);
                        return null;
                    }
                    catch {
                        return string.Empty;
                    }
                });
                // The text is converted back to field names whether the editor returns true or
                // false.
                expressionString = convertExpressionStringToCaption ? UnboundExpressionConvertHelper.ConvertToFields(context, expressionString) : expressionString;
                return result;
            } finally {
                // The pattern match skips a null view, and disposal still runs when the editor
                // throws.
                if(view is IDisposable disposableView)
                    disposableView.Dispose();
            }
        }
        /// <summary>
        /// This overload takes columns only from the filter control's captions. It adds no
        /// list-source columns, does no caption/field conversion and passes no validator.
        /// </summary>
        public static bool RunExpressionEditor(ref string expressionString, FilterControl filterControl) {
            ExpressionEditorContext ctx = (ExpressionEditorContext)ExpressionEditorContextHelperUIType?.GetMethod("CreateContext", new Type[] { typeof(UserLookAndFeel) })
                ?.Invoke(null, new object[] { filterControl.LookAndFeel })
                ?? new ExpressionEditorContext();
            
            foreach(FilterColumn fc in filterControl.FilterColumns) {
                ctx.Columns.Add(new ColumnInfo {
                    Name = fc.ColumnCaption,
                    Type = fc.ColumnType
                });
            }
            var view = GetExpressionEditorView(filterControl.LookAndFeel, filterControl.MenuManager);
            try {
                return ExpressionEditorUIHelper.RunExpressionEditor(ref expressionString, view, ctx);
            } finally {
                if(view is IDisposable disposableView)
                    disposableView.Dispose();
            }
        }
    }
}
