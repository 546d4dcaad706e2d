/*
 * Binds a "FilterCriteria" property on any source object to a CriteriaOperator property on a
 * destination by delegating to the MVVM BindingHelper with fixed arguments. Generic overloads take
 * a destination plus selector, while client overloads bind the FilterCriteria of the client's
 * BindingTarget.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

using CYMENEX.Data.Filtering;

namespace CYMENEX.Utils.Filtering
{
    /// <summary>
    /// These two attributes hide the class from editor completion lists and designer property
    /// grids.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public static class FilterCriteriaBindingHelper
    {
        public static CYMENEX.Utils.MVVM.IPropertyBinding Bind<TDestination>(object source, Type sourceType, TDestination dest, Expression<Func<TDestination, CriteriaOperator>> selectorExpression) where TDestination : class
        {
            return CYMENEX.Utils.MVVM.BindingHelper.SetBinding(dest, selectorExpression, source, sourceType, "FilterCriteria", null, null);
        }

        public static CYMENEX.Utils.MVVM.IPropertyBinding Bind(object source, Type sourceType, IFilterCriteriaBindingAware client)
        {
            // The client must not be null, since reading client.BindingTarget on null throws
            // before any binding is made.
            Expression<Func<IFilterCriteriaBindingTarget, CriteriaOperator>> expression = x => x.FilterCriteria;
            return CYMENEX.Utils.MVVM.BindingHelper.SetBinding(client.BindingTarget, expression, source, sourceType, "FilterCriteria", null, null);
        }
        
        public static CYMENEX.Utils.MVVM.IPropertyBinding BindToSource<TDestination>(object source, Type sourceType, TDestination dest, Expression<Func<TDestination, CriteriaOperator>> selectorExpression) where TDestination : class
        {
            // This takes the same arguments as the generic Bind but routes them through
            // SetSourceBinding instead of SetBinding.
            return CYMENEX.Utils.MVVM.BindingHelper.SetSourceBinding<TDestination, CriteriaOperator>(dest, selectorExpression, source, sourceType, "FilterCriteria", null, null);
        }

        public static CYMENEX.Utils.MVVM.IPropertyBinding BindToSource(object source, Type sourceType, IFilterCriteriaBindingAware client)
        {
            // This mirrors the client overload of Bind, using SetSourceBinding in place of
            // SetBinding.
            Expression<Func<IFilterCriteriaBindingTarget, CriteriaOperator>> expression = x => x.FilterCriteria;
            return CYMENEX.Utils.MVVM.BindingHelper.SetSourceBinding(client.BindingTarget, expression, source, sourceType, "FilterCriteria", null, null);            
        }
    }
}
