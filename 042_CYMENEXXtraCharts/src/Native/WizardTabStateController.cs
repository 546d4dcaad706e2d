using System.Collections.Generic;
using CYMENEX.XtraCharts.Wizard;

namespace CYMENEX.XtraCharts.Native
{
/// <summary>
/// Passes the form and pages straight to WizardStateController, and UpdateWizardForm is overridden
/// to do nothing.
/// </summary>
[System.Obsolete]
	class WizardTabStateController : WizardStateController
	{
	public WizardTabStateController(WizardFormBase form, IList<WizardPage> pageData) :
		base(form, pageData)
		{
		}

	public override void UpdateWizardForm()
		{
		}
	}
}
