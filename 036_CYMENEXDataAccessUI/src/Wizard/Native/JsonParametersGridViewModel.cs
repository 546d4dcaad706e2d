/*
 * A parameter grid view model for parameters of type TParameter. It hands its model and services
 * to the base, then gives each newly created parameter a string type and an empty value.
 */
namespace CYMENEX.DataAccess.UI.Wizard.Native
{
    using CYMENEX.DataAccess.Native.ParametersGrid;
    using CYMENEX.DataAccess.UI;
    using CYMENEX.DataAccess.UI.Wizard;
    using CYMENEX.DataAccess.Wizard.Services;

    class JsonParametersGridViewModel<TParameter> : ParametersGridViewModel where TParameter : DataSourceParameterBase
    {
        /// <summary>
        /// The base receives the simple name of TParameter, without its namespace.
        /// </summary>
        public JsonParametersGridViewModel(ParametersGridModel model, IParameterService parameterService, IParameterEditorService parameterEditorService)
            : base(model, parameterService, parameterEditorService, null, false, null, typeof(TParameter).Name)
        {
        }

        protected override ParameterViewModel CreateNewParameterViewModel(string generatedName, string queryName)
        {
            ParameterViewModel result = base.CreateNewParameterViewModel(generatedName, queryName);
            // These run after the base builds the view model, so they replace whatever type and
            // value the base set.
            result.Type = typeof(string);
            result.Value = "";
            return result;
        }
    }
}
