/*
 * Contract for a host of HTML input elements: it supplies repository items and field types, shows
 * and closes in-place editors over element bounds, updates inputs, invalidates areas and provides
 * appearances. GetCustomRepository receives a default repository item alongside the element.
 * CloseEditor defaults focusLeave to false when called without an argument.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Html;
using CYMENEX.Utils;
using CYMENEX.Utils.Html.ViewInfo;
namespace CYMENEX.XtraEditors {
	public interface IDxHtmlRepositoryOwner {
		RepositoryItemCollection RepositoryItems { get; }
		RepositoryItem GetColumnRepository(DxHtmlInputElement element);
		RepositoryItem GetCustomRepository(DxHtmlInputElement element, RepositoryItem defaultRepository);
		Type GetFieldType(string fieldName);
		void ShowEditor(RepositoryItem item, BaseEditViewInfo editViewInfo, string fieldName, object value, Rectangle bounds,
			AppearanceObject appearance, bool shouldSendMouseEvent);
		bool CloseEditor(bool focusLeave=false);
		DxHtmlElement CheckUpdateInput(DxHtmlInputElement element);
		void Invalidate(Rectangle bounds);
		AppearanceObject GetAppearance(DxHtmlInputElementInfo info);
	}
}
