/*
 * Builds expression editor contexts and views for the data access UI. When rich documentation is
 * off, a static constructor reads the function, operator and constant lists once from a temporary
 * query parameter editor form. CreateContext then passes those cached lists into the context; with
 * rich documentation on, the context is built without them. GetView creates a centered editor
 * window and attaches a menu manager when one is given.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.Data.ExpressionEditor;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.DataAccess.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.Sql;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Menu;

namespace CYMENEX.DataAccess.UI.ExpressionEditor {
	public static class ExpressionEditorContextHelperUI {
		static readonly IEnumerable<FunctionInfo> functions;
		static readonly IEnumerable<OperatorInfo> operators;
		static readonly IEnumerable<ConstantInfo> constants;
		/// <summary>
		/// The form is used only as the source of the item lists and is disposed when the using
		/// block ends. If rich documentation is on when the type initializes, all three fields stay
		/// null.
		/// </summary>
		static ExpressionEditorContextHelperUI() {
			if(!ExpressionEditorContext.UseRichDocumentation) {
				using(var editorForm = new QueryParameterExpressionEditorForm(string.Empty, new ServiceContainer(), UserLookAndFeel.Default)) {
					functions = GetFunctions(editorForm);
					operators = GetOperators(editorForm);
					constants = GetConstants(editorForm);
				}
			}
		}
		internal static IEnumerable<FunctionInfo> Functions => functions;
		internal static IEnumerable<OperatorInfo> Operators => operators;
		internal static IEnumerable<ConstantInfo> Constants => constants;
		public static ExpressionEditorContext CreateContext(UserLookAndFeel lookAndFeel, bool includeAggregateFunctions, bool includeLikeOperator) {
			// A null look-and-feel falls back to the default one, so the color provider always has
			// a source.
			var colorProvider = new ExpressionEditorColorProvider(lookAndFeel ?? UserLookAndFeel.Default);
			return ExpressionEditorContext.UseRichDocumentation
				? ExpressionEditorContextHelper.CreateContext(includeAggregateFunctions, includeLikeOperator, colorProvider)
				: ExpressionEditorContextHelper.CreateContext(includeAggregateFunctions, includeLikeOperator, Constants, Functions, Operators, colorProvider);
		}
		/// <summary>
		/// This overload leaves out aggregate functions and the Like operator.
		/// </summary>
		public static ExpressionEditorContext CreateContext(UserLookAndFeel lookAndFeel) => CreateContext(lookAndFeel, false, false);
		public static IExpressionEditorView GetView(UserLookAndFeel lookAndFeel, IDXMenuManager menuManager) {
			return GetView(lookAndFeel, menuManager, null);
		}
		public static IExpressionEditorView GetView(UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, Control ownerControl) {
			// A null owner control is passed straight through, which is what the shorter GetView
			// overload does.
			var view = new ExpressionEditorView(lookAndFeel, ownerControl) { StartPosition = FormStartPosition.CenterParent };
			if(menuManager != null) {
				view.SetMenuManager(menuManager);
			}
			return view;
		}
		public static ExpressionEditorContext CreateContext() => CreateContext(UserLookAndFeel.Default);
		static IEnumerable<FunctionInfo> GetFunctions(IExpressionEditor expressionEditor) {
			return FunctionOperatorHelper
				.GetAllFunctionInfo(expressionEditor)
				.Select(ExpressionEditorContextHelper.ProcessFunction);
		}
		static IEnumerable<OperatorInfo> GetOperators(IExpressionEditor expressionEditor) {
			return GetByCategory<OperatorInfo>(expressionEditor, expressionEditor.GetResourceString("Operators.Text"));
		}
		static IEnumerable<ConstantInfo> GetConstants(IExpressionEditor expressionEditor) {
			return GetByCategory<ConstantInfo>(expressionEditor, expressionEditor.GetResourceString("Constants.Text"));
		}
		/// <summary>
		/// Reads items from the editor's item-click helper for the given localized category
		/// caption. ToArray builds the list while the editor is still alive. Each name has its
		/// spaces trimmed, but its description is looked up with the untrimmed name the helper
		/// returned.
		/// </summary>
		static IEnumerable<T> GetByCategory<T>(IExpressionEditor editor, string category) where T : ItemInfoBase, new() {
			var helper = ItemClickHelper.Instance(category, editor);
			helper.FillItems();
			return ((object[])helper.GetItems()).Select(i => {
				var name = (string)i;
				var item = new T();
				item.Name = name.Trim(' ');
				item.Description = helper.GetDescription(name);
				return item;
			}).ToArray();
		}
	}
}
