#pragma warning disable 1591

namespace CYMENEX.XtraFilterEditor {
    /// <summary>
    /// The delegate that describes a method to check if the filter criteria can be shown in the visual editor and returns the value in a converted form.
    /// </summary>
    /// <param name="filterColumn">A <see cref="CYMENEX.XtraEditors.Filtering.FilterColumn"/> object that represents the validated criterion's lefthand operand (the column to which it applies).</param>
    /// <param name="curValue">A string that contains the value of the criterion's righthand operand to check.</param>
    /// <param name="newValue">When the method returns, it contains the value of the <paramref name="curValue"/> parameter converted to an object that is suitable for use by the visual editor to display filter criteria.</param>
    /// <returns><b>true</b>, to indicate that the current filter criteria can be properly visualized; otherwise, <b>false</b>.</returns>
    public delegate bool ErrorsEvaluatorCriteriaEditorValidatorGetCorrectValue(CYMENEX.XtraEditors.Filtering.FilterColumn filterColumn, string curValue, out object newValue);
}
namespace CYMENEX.XtraFilterEditor.Native {
    using CYMENEX.Data.Filtering;
    using CYMENEX.Data.Filtering.Helpers;
    using CYMENEX.Data.Helpers;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.DXErrorProvider;
    using CYMENEX.XtraEditors.Filtering;
    using Helpers;
    using CYMENEX.XtraEditors.Filtering.Templates;

    /// <summary>
    /// Lets the text view of the filter editor reach the visual tree, write column values as text,
    /// and run criteria parsing through the implementer.
    /// </summary>
    public interface ISupportEditorTextConverter {
        FilterControl Tree { get; }
        string SerializeFilterValue(FilterColumn column, object value);
        /// <summary>
        /// The implementer decides how func is run; the caller gets back whatever object it
        /// returns.
        /// </summary>
        object WrapParseCriteria(TextConverterPredicate func);
    }
    /// <summary>
    /// Parameterless callback that produces the parsed result for WrapParseCriteria.
    /// </summary>
    public delegate object TextConverterPredicate();
}
namespace CYMENEX.XtraFilterEditor {
    
    using System.Windows.Forms;
    using CYMENEX.XtraFilterEditor.Native;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.DXErrorProvider;
    using CYMENEX.XtraEditors.Filtering.Templates;
    using CYMENEX.XtraEditors.Texts;
    using CYMENEX.XtraEditors.Filtering;

    /// <summary>
    /// Which editing surface is active: the criteria text or the visual tree.
    /// </summary>
    public enum FilterEditorActiveView { Text, Visual }
}
