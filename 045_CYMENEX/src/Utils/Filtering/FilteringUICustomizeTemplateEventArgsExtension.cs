/*
 * Pulls the filter value view model out of the editor that hosts a customized filtering template.
 * Every public method delegates to GetValueViewModelCore with a different interface type. That
 * method takes the template's parent control, requires it to be a BaseEdit and casts the editor's
 * EditValue to the requested interface. A null Template, a parent that is not a BaseEdit, or a
 * value of another type all yield null instead of throwing.
 */
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors;
using System.Windows.Forms;

namespace CYMENEX.Utils.Filtering
{
    public static class FilteringUICustomizeTemplateEventArgsExtension
    {
        static TViewModel GetValueViewModelCore<TViewModel>(this FilteringUICustomizeTemplateEventArgs args)
            where TViewModel : class, IValueViewModel
        {
            // The null-conditional handles a missing Template, and the 'as' cast handles a parent
            // of any other control type; both lead to the null return below.
            var control = args.Template?.Parent as BaseEdit;

            if (control == null)
                return null;

            // 'as' returns null when EditValue holds a different model, so asking for an
            // IBooleanValueViewModel on a range editor's value gives null.
            return control.EditValue as TViewModel;
        }

        public static IValueViewModel GetValueViewModel(this FilteringUICustomizeTemplateEventArgs args)
        {
            return args.GetValueViewModelCore<IValueViewModel>();
        }

        public static IRangeValueViewModel<T> GetRangeValueViewModel<T>(this FilteringUICustomizeTemplateEventArgs args) where T : struct
        {
            return args.GetValueViewModelCore<IRangeValueViewModel<T>>();
        }

        public static ICollectionValueViewModel<T> GetCollectionValueViewModel<T>(this FilteringUICustomizeTemplateEventArgs args)
        {
            return args.GetValueViewModelCore<ICollectionValueViewModel<T>>();
        }

        public static IEnumValueViewModel<T> GetEnumValueViewModel<T>(this FilteringUICustomizeTemplateEventArgs args) where T : struct
        {
            return args.GetValueViewModelCore<IEnumValueViewModel<T>>();
        }

        public static IBooleanValueViewModel GetBooleanValueViewModel(this FilteringUICustomizeTemplateEventArgs args)
        {
            return args.GetValueViewModelCore<IBooleanValueViewModel>();
        }
    }
}
