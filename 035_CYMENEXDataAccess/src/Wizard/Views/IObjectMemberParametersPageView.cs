/*
 * Same two-method shape as the constructor parameter contract, for member parameters.
 */
using System.Collections.Generic;
using CYMENEX.Data;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IObjectMemberParametersPageView
    {
        void Initialize(IEnumerable<IParameter> parameters);
        IEnumerable<IParameter> GetParameters();
    }
}
