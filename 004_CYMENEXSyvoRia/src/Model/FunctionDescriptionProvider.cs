/*
 * Builds help text for spreadsheet functions: a description and a short signature such as
 * NAME(a,b,...). For a CustomFunction, the description comes from the document's custom-function
 * table. For any other function, it comes from a culture-specific resource keyed by the function
 * code. The signature looks for each parameter name in three sources in turn, and joins the names
 * with the data context's list separator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Model
{
    /// <summary>
    /// Represents standart provider that allow obtaining function definition either by culture specific or by user specified name or by function id.
    /// </summary>
    public static class FunctionDescriptionProvider
    {
        /// <summary>
        /// Get function description
        /// </summary>
        /// <param name="function">Function to get description for</param>
        /// <param name="documentModel">Document model in whish the function is to apply</param>
        /// <returns>Function description</returns>
        public static string GetFunctionDescription(ISpreadsheetFunction function, DocumentModel documentModel)
        {
            // The type test alone picks the source. A custom function missing from the table
            // yields an empty string, with no fallback to the resources.
            CustomFunction customFunction = function as CustomFunction;

            if (customFunction != null)
                return GetDescriptionCustomFunction(function, documentModel);

            return GetDescriptionBuiltInFunction(function, documentModel);

        }

        static string GetDescriptionCustomFunction(ISpreadsheetFunction function, DocumentModel documentModel)
        {
           
            CustomFunctionDescription customFunctionDescription;

            // The lookup key is the function's Name, so the table entry must match it as the
            // dictionary compares keys.
            if (!documentModel.CustomFunctionsDescriptions.TryGetValue(function.Name, out customFunctionDescription))
            {
                return String.Empty;
            }

            return customFunctionDescription.Description;
        }

        static string GetDescriptionBuiltInFunction(ISpreadsheetFunction function, DocumentModel documentModel)
        {
            int functionId = function.Code;

            // The code is cast directly to the resource id enum. For example, CFMAX with code
            // 16649 reads the entry with id value 16649 in the document culture.
            string description = SyvoRiaFunctionDescriptionResLocalizer.GetString((SyvoRiaFunctionDescriptionStringId)functionId, documentModel.Culture);
            
            return description;
        }

        /// <summary>
        /// Get function definition in form Name[Param1,Param2,...]
        /// </summary>
        /// <param name="function">Function to get definition for</param>
        /// <param name="documentModel">Document model in whish the function is to apply</param>
        /// <returns>Function description</returns>
        public static string GetFunctionShortDescription(ISpreadsheetFunction function, DocumentModel documentModel)
        {
            List<string> parametersNames = new List<string>();
            char separator = documentModel.DataContext.GetListSeparator();
            FillParametersNames(function, documentModel, parametersNames);
            // The name is localized through the data context before the parameter list is
            // appended.
            StringBuilder functionDescription = new StringBuilder(FormulaCalculator.GetLocalizedFunctionName(function.Name, documentModel.DataContext));
            functionDescription.Append("(");
            functionDescription.Append(string.Join(separator.ToString(), parametersNames));
            functionDescription.Append(")");
            return functionDescription.ToString();
        }

        static void FillParametersNames(ISpreadsheetFunction function, DocumentModel documentModel, List<string> parametersNames)
        {
            int functionCode = function.Code;
            CultureInfo currentCulture = documentModel.Culture;
            for (int i = 0; i < function.Parameters.Count; i++)
            {
                FunctionParameter parameter = function.Parameters[i];
                string parameterName = parameter.Name;
                if (String.IsNullOrEmpty(parameterName))
                {
                    // The resource id packs function and position together. Code 16649 with
                    // parameter index 1 gives 16649 * 1000 + 1 = 16649001.
                    parameterName = SyvoRiaFunctionArgumentsNamesResLocalizer.GetString((SyvoRiaFunctionArgumentNameStringId)(functionCode * 1000 + i), currentCulture);
                }

                // The custom-function table is tried only when both the parameter's own name and
                // the resource came back empty, and only if that table holds a name at index i.
                if (String.IsNullOrEmpty(parameterName))
                {
                    CustomFunctionDescription customFunctionDescription;
                    if (documentModel.CustomFunctionsDescriptions.TryGetValue(function.Name, out customFunctionDescription))
                        if (customFunctionDescription.ParametersName.Count > i)
                            parameterName = customFunctionDescription.ParametersName[i];
                }
                // Stops at the first parameter with no name from any source, so no later parameter
                // is listed, even one that has a name.
                if (String.IsNullOrEmpty(parameterName))
                    break;

                parametersNames.Add(parameterName);
            }

            // Only the last parameter's Unlimited flag matters, and the ellipsis is added even if
            // the loop stopped early. Names a and b with separator ',' give NAME(a,b,...).
            if (function.Parameters.Count > 0 && function.Parameters[function.Parameters.Count - 1].Unlimited)
            {
                parametersNames.Add("...");
            }
        }
    }
}
