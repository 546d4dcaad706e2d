/*
 * Finds an expression editor UI helper type and a data-access helper type by reflection, caches
 * them, and uses them to build and show an expression editor. Each run first builds an
 * ExpressionEditorContext whose column list holds display names, then gets a view, runs the shared
 * editor, and disposes the view in a finally block. When either reflected type or method is
 * absent, a plain ExpressionEditorContext or a null view is used instead.
 */
using CYMENEX.Data;
using CYMENEX.Data.Internal;
using CYMENEX.Data.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExpressionEditorUIHelper = CYMENEX.Data.Controls.ExpressionEditor.ExpressionEditorUIHelper;
using CYMENEX.Data.ExpressionEditor;
using ExpressionEditorContext = CYMENEX.Data.Controls.ExpressionEditor.ExpressionEditorContext;
using IExpressionEditorView = CYMENEX.Data.Controls.ExpressionEditor.IExpressionEditorView;
using ColumnInfo = CYMENEX.Data.Controls.ExpressionEditor.ColumnInfo;

namespace CYMENEX.XtraEditors.ExpressionEditor {
    public class ExpressionEditorHelper {
        /// <summary>
        /// True when the UI helper type was found, which is all that is needed to create a view.
        /// </summary>
        public static bool IsAutoCompleteExpressionEditorExisted {
            get { return ExpressionEditorContextHelperUIType != null; }
        }

        /// <summary>
        /// Custom expressions need both reflected types, the UI helper and the data-access helper.
        /// </summary>
        public static bool CanAddCustomExpressions {
            get {
                return ExpressionEditorContextHelperUIType != null && ExpressionEditorContextHelperType != null;
            }
        }

        /// <summary>
        /// Cached result of the lookup; a null result is not cached, so the lookup is tried again
        /// on each access.
        /// </summary>
        static Type expressionEditorContextHelperUIType;
        static Type ExpressionEditorContextHelperUIType {
            get {
                if (expressionEditorContextHelperUIType == null)
                    expressionEditorContextHelperUIType = SafeTypeResolver.GetKnownType(DXAssemblies.DataAccessUI, "CYMENEX.DataAccess.UI.ExpressionEditor.ExpressionEditorContextHelperUI");
                return expressionEditorContextHelperUIType;
            }
        }
        static Type expressionEditorContextHelperType;
        static Type ExpressionEditorContextHelperType {
            get {
                if (expressionEditorContextHelperType == null)
                    expressionEditorContextHelperType = SafeTypeResolver.GetKnownType(DXAssemblies.DataAccess, "CYMENEX.DataAccess.ExpressionEditor.ExpressionEditorContextHelper");
                return expressionEditorContextHelperType;
            }
        }

        /// <summary>
        /// Picks the public static GetView overload by its exact parameter types and returns null
        /// when the type or that overload is absent.
        /// </summary>
        public static IExpressionEditorView GetExpressionEditorView(UserLookAndFeel lookAndFeel, IDXMenuManager menuManager) {
            return (IExpressionEditorView)ExpressionEditorContextHelperUIType?.GetMethod("GetView",
                        BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(UserLookAndFeel), typeof(IDXMenuManager) }, null)?.Invoke(null, new object[] { lookAndFeel, menuManager });
        }
        /// <summary>
        /// Same as the two-argument overload, but it looks up the GetView overload that also takes
        /// the owner control.
        /// </summary>
        public static IExpressionEditorView GetExpressionEditorView(UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, Control ownerControl) {
            return (IExpressionEditorView)ExpressionEditorContextHelperUIType?.GetMethod("GetView",
                        BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(UserLookAndFeel), typeof(IDXMenuManager), typeof(Control) }, null)?.Invoke(null, new object[] { lookAndFeel, menuManager, ownerControl });
        }

        public static ExpressionEditorContext GetExpressionEditorContext(UserLookAndFeel lookAndFeel, IDataColumnInfo context) {
            // Falls back to an empty ExpressionEditorContext when CreateContext is missing or
            // returns null.
            var result = (ExpressionEditorContext)ExpressionEditorContextHelperUIType?.GetMethod("CreateContext", new Type[] { typeof(UserLookAndFeel) })?.Invoke(null, new object[] { lookAndFeel }) ?? new ExpressionEditorContext();
            // Editor columns are named by caption, not field name, so expressions shown in the
            // editor must be in caption form.
            result.Columns.AddRange(context.Columns.Select(c => {
                ColumnInfo column = new ColumnInfo() { Name = c.Caption, Type = c.FieldType };
                return column;
            }));
            // The list source is passed even when Controller is null, in which case null is
            // passed.
            var columns = ExpressionEditorContextHelperType?.GetMethod("GetColumns", new Type[] { typeof(object) })?.Invoke(null, new object[] { context.Controller?.ListSource }) as IEnumerable<ColumnInfo>;
            if (columns != null) {
                foreach (var ci in columns.Where(c => context.Columns.All(cc => c.Name != cc.FieldName))) {
                    if (result.Columns.Find(c => c.Name == ci.Name) == null) result.Columns.Add(ci);
                }
            }
            return result;
        }



        public static bool RunExpressionEditor(ref string expressionString, IDataColumnInfo context, UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, bool convertExpressionStringToCaption) {
            // Converting to captions matches the caption-named columns built by
            // GetExpressionEditorContext.
            expressionString = convertExpressionStringToCaption ? UnboundExpressionConvertHelper.ConvertToCaption(context, expressionString) : expressionString;
            ExpressionEditorContext expressionEditorContext = GetExpressionEditorContext(lookAndFeel, context);
            IExpressionEditorView view = GetExpressionEditorView(lookAndFeel, menuManager);
            try {
                // The validator returns null when the edited text converts to field names and
                // passes field validation, and returns an empty string when either step throws.
                bool result = ExpressionEditorUIHelper.RunExpressionEditor(ref expressionString, view, expressionEditorContext, (e) => {
                    try {
                        string eeStr = UnboundExpressionConvertHelper.ConvertToFields(context, e);
                        UnboundExpressionConvertHelper.ValidateExpressionFields(context, eeStr);
                        return null;
                    }
                    catch {
                        return string.Empty;
                    }
                });
                // Converts back to field names whatever the editor result is, so the caller
                // receives field-based text.
                expressionString = convertExpressionStringToCaption ? UnboundExpressionConvertHelper.ConvertToFields(context, expressionString) : expressionString;
                return result;
            }
            finally {
                // A null view fails this type test, so nothing is disposed in that case.
                if (view is IDisposable) {
                    ((IDisposable)view).Dispose();
                }
            }
        }

        /// <summary>
        /// Variant for a FilterControl: the columns come from its filter columns under their
        /// captions, and the expression is neither converted nor validated.
        /// </summary>
        public static bool RunExpressionEditor(ref string expressionString, FilterControl filterControl) {
            var expressionEditorContext = (ExpressionEditorContext)ExpressionEditorContextHelperUIType?.GetMethod("CreateContext", new Type[] { typeof(UserLookAndFeel) })?.Invoke(null, new object[] { filterControl.LookAndFeel }) ?? new ExpressionEditorContext();
            foreach (var column in filterControl.FilterColumns) {
                expressionEditorContext.Columns.Add(new ColumnInfo() { Name = column.ColumnCaption, Type = column.ColumnType });
            }
            IExpressionEditorView view = GetExpressionEditorView(filterControl.LookAndFeel, filterControl.MenuManager);
            try {
                return ExpressionEditorUIHelper.RunExpressionEditor(ref expressionString, view, expressionEditorContext);
            }
            finally {
                if (view is IDisposable) {
                    ((IDisposable)view).Dispose();
                }
            }
        }
    }
}
