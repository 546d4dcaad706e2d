/*
 * Base model combining IWizardModel with ICloneable; Clone returns object, so callers cast the
 * copy back, and DataSchema is likewise typed only as object.
 */
using CYMENEX.Data.WizardFramework;
using System;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IDataComponentModel : IWizardModel, ICloneable
    {
        object DataSchema { get; set; }
    }
}
