/*
 * Trims the design-time smart tag for the HTML lookup editor and supplies its one custom action.
 * The filter hides the listed action methods and the Text property and defers to the base filter
 * for everything else. The two-argument FilterProperty rejects the listed action properties
 * without consulting the base filter. The action class opens the HtmlTemplate property's editor
 * through the component's designer.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Internal {
	partial class HtmlLookUpBase {

		public class HtmlLookUpBaseFilter : ControlFilter, ISmartTagFilter2 {

			readonly HashSet<string> hiddenActions = new HashSet<string>() { "EditMask", "Buttons", "Columns", "PopulateColumns", "CreateDataSource" };

			readonly HashSet<string> hiddenProperties = new HashSet<string>() { nameof(Text) };
			readonly HashSet<string> hiddenActionProperties = new HashSet<string>() { "EditorType", "DataSource", "DisplayMember", "ValueMember" };

			public override bool FilterMethod(string methodName, object actionMethodItem) {
				if(hiddenActions.Contains(methodName))
					return false;
				return base.FilterMethod(methodName, actionMethodItem);
			}
			public override bool FilterProperty(MemberDescriptor descriptor) {
				if(hiddenProperties.Contains(descriptor.Name))
					return false;
				return base.FilterProperty(descriptor);
			}
			public bool FilterProperty(MemberDescriptor descriptor, object actionPropertyItem) {
				return !hiddenActionProperties.Contains(descriptor.Name);
			}
		}

		public class HtmlLookUpActions : ControlActions {
			public void HtmlTemplate(IComponent component) {
				// Without a designer there is nothing to host the property editor, so the action
				// silently does nothing.
				IDesigner designer = GetDesigner(component);
				if(designer != null)
					EditorContextHelper.EditValue(designer, component, nameof(CYMENEX.XtraEditors.Internal.HtmlLookUpBase.HtmlTemplate));
			}
		}

	}
}
