/*
 * Constructor parameter editor: Initialize loads IParameter items and GetParameters returns a
 * sequence of them.
 */
using CYMENEX.Data;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IObjectConstructorParametersPageView
    {
        void Initialize(IEnumerable<IParameter> parameters);
        IEnumerable<IParameter> GetParameters();
    }
}
