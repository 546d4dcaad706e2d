/*
 * Opens the interval collection form for the edited ComboBoxItemCollection. When a look-and-feel
 * service is available, the form's skin follows the designer's skin. The transaction is named
 * after the histogram form.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.XtraCharts;
using System.Windows.Forms;
using System;
using CYMENEX.Data.Browsing;

namespace CYMENEX.XtraCharts.Design {
	[ToolboxItem(false)]
	public class ChartIntervalCollectionEditor : ChartEditorBase {
		protected override string TransactionName {
			get { return ChartLocalizer.GetString(ChartStringId.HistogramFormName); }
		}
		protected override Form CreateForm(IServiceProvider provider) {
			// Value must be a ComboBoxItemCollection; any other type makes this cast throw.
			ComboBoxItemCollection items = (ComboBoxItemCollection)Value;
			// A null provider or a missing service leaves the form with its own look and feel.
			var lookAndFeelService = provider != null ? (ILookAndFeelService)provider.GetService(typeof(ILookAndFeelService)) : null;
			IntervalCollectionEditorForm form = new IntervalCollectionEditorForm(items);
			if(lookAndFeelService != null)
				form.LookAndFeel.ParentLookAndFeel = lookAndFeelService.LookAndFeel;
			form.Initialize(null);
			return form;
		}
	}
}
