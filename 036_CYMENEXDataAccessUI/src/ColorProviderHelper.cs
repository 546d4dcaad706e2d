/*
 * Picks colors for expression-editor element kinds from the current skin. The public method maps
 * each kind either to a named skin color or, for a selected element, to a skin element's back
 * color with its alpha taken from an integer property. When that skin element is missing, a fixed
 * semi-transparent color is used instead.
 */
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.Skins;
using System;
using System.Drawing;

static class ColorProviderHelper
{
    /// <summary>
    /// Fallback highlight used only when the skin has no selection element; alpha 128 makes it
    /// about half opaque.
    /// </summary>
    static readonly Color defaultParenthesisHighlightColor = Color.FromArgb(128, 105, 147, 211);

    private static Color GetColorForElement(ISkinProvider lookAndFeel, string colorName)
    {
        return CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(colorName);
    }
    private static Color GetColorForElement(ISkinProvider lookAndFeel, string elementName, string opacityPropertyName)
    {
        SkinElement element = CommonSkins.GetSkin(lookAndFeel)[elementName];
        // FromArgb(alpha, color) keeps the back color's RGB and replaces its alpha, so the opacity
        // property must be 0–255 or FromArgb throws.
        return (element != null) ? Color.FromArgb(element.Properties.GetInteger(opacityPropertyName), element.Color.GetBackColor()) : defaultParenthesisHighlightColor;
    }
    public static Color GetColorForElement(ISkinProvider lookAndFeel, ExpressionElementKind elementKind)
    {
        switch (elementKind)
        {
            case ExpressionElementKind.Error:
                return GetColorForElement(lookAndFeel, "Warning");
            case ExpressionElementKind.Function:
                return GetColorForElement(lookAndFeel, "Information");
            case ExpressionElementKind.FunctionOperator:
                return GetColorForElement(lookAndFeel, "Question");
            // Identifiers and operators deliberately share the WindowText color.
            case ExpressionElementKind.Identifier:
                return GetColorForElement(lookAndFeel, "WindowText");
            case ExpressionElementKind.Operator:
                return GetColorForElement(lookAndFeel, "WindowText");
            case ExpressionElementKind.String:
                return GetColorForElement(lookAndFeel, "Critical");
            case ExpressionElementKind.SelectedElement:
                return GetColorForElement(lookAndFeel, CommonSkins.SkinSelection, CommonSkins.SkinSelectionOpacity);
        }
        // Any kind without a case above throws instead of getting a default color.
        throw new ArgumentOutOfRangeException("elementKind");
    }
}
