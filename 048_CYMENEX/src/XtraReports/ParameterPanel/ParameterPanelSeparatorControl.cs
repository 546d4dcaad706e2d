/*
 * A layout separator whose visibility follows the Visible property of a SeparatorItemViewModel
 * through an MVVM context. SetContext registers the model and adds the two-way binding, and
 * Dispose releases the context.
 */
using CYMENEX.Utils.MVVM;
using CYMENEX.XtraLayout;
using System;
using CYMENEX.XtraReports.Parameters;
using CYMENEX.XtraReports.Parameters.ViewModels;

namespace CYMENEX.XtraReports.ParameterPanel
{
    public class ParameterPanelSeparatorControl : SimpleSeparator
    {
        private readonly MVVMContext mvvm;

        public ParameterPanelSeparatorControl()
        {
            mvvm = new MVVMContext();
        }

        public void SetContext(SeparatorItemViewModel separatorItemViewModel)
        {
            // Registering the model under its runtime type lets OfType return a typed view for
            // binding.
            mvvm.SetViewModel(separatorItemViewModel.GetType(), separatorItemViewModel);
            mvvm.OfType<SeparatorItemViewModel>()
                .SetBinding(this, x => x.Visibility, a => a.Visible, BindingConverters.VisibilityConverter.Convert, BindingConverters.VisibilityConverter.ConvertBack);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mvvm.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
