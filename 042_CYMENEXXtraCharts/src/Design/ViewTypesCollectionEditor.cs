/*
 * Edits the collection of view types in a modal form. The ComboBoxItemCollection is copied into a
 * list of ViewType for the form. After an OK result, the collection's contents are replaced in
 * place with the form's result. The form's skin follows the designer's when a look-and-feel
 * service exists.
 */
namespace CYMENEX.XtraCharts.Design {
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Linq;
	using System.Windows.Forms;
	using CYMENEX.XtraCharts.Localization;
	using CYMENEX.XtraCharts.Native;
	using CYMENEX.XtraEditors.Controls;
	using System;
	using CYMENEX.XtraEditors;
	using CYMENEX.LookAndFeel.DesignService;
    using CYMENEX.Data.Browsing;

    [ToolboxItem(false)]
	public class ViewTypesCollectionEditor : ChartEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.MultiViewTypesFormName); }
		}
		protected override Form CreateForm(IServiceProvider provider) {
			ComboBoxItemCollection items = (ComboBoxItemCollection)Value;
			var lookAndFeelService = provider != null ? (ILookAndFeelService)provider.GetService(typeof(ILookAndFeelService)) : null;
			// Every item must be a ViewType, or Cast throws during enumeration.
			MultiViewTypesForm form = new MultiViewTypesForm(items.Cast<ViewType>().ToList());
			if(lookAndFeelService != null)
				form.LookAndFeel.ParentLookAndFeel = lookAndFeelService.LookAndFeel;
			return form;
		}
		protected override void AfterShowDialog(Form form, DialogResult dialogResult) {
			if(dialogResult == DialogResult.OK) {
				ComboBoxItemCollection items = (ComboBoxItemCollection)Value;
				// Clears and refills the same collection rather than assigning a new one; other
				// results leave it untouched.
				items.Clear();
				items.AddRange(((MultiViewTypesForm)form).EditValue);
			}
		}
	}
}
