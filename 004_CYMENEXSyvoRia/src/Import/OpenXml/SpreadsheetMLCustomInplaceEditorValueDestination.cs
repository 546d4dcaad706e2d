/*
 * Converts the text content of a leaf XML element into a VariantValue and stores it on a custom
 * cell in-place editor info object. The base class handles ProcessText by passing the element's
 * text to an abstract GetValue. It then hands the result to the editor info together with the
 * importer's document model. Each subclass supplies one conversion: number, decoded text, boolean
 * or cell error. The numeric and error conversions call Importer.ThrowInvalidFile when the text
 * cannot be parsed.
 */
using System.Globalization;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml;

public abstract class CustomInplaceEditorValueDestinationBase : LeafElementDestination<SpreadsheetMLBaseImporter>
{
    /// <summary>
    /// Target supplied by the caller. Every text node this destination receives overwrites its
    /// value through SetValue.
    /// </summary>
    readonly CustomCellInplaceEditorInfo editorInfo;

    internal CustomInplaceEditorValueDestinationBase(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo) : base(importer)
    {
        this.editorInfo = editorInfo;
    }

    public override bool ProcessText(XmlReader reader)
    {
        // The value is converted first and then set, so a parse failure inside GetValue reaches
        // ThrowInvalidFile before SetValue runs.
        editorInfo.SetValue(GetValue(reader.Value), Importer.DocumentModel);
        return true;
    }

    protected abstract VariantValue GetValue(string stringValue);
}

public class CustomInplaceEditorNumericValueDestination : CustomInplaceEditorValueDestinationBase
{
    public CustomInplaceEditorNumericValueDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo) : base(importer, editorInfo)
    {
    }

    protected override VariantValue GetValue(string stringValue)
    {
        VariantValue result = new VariantValue();
        double numericValue;
        // NumberStyles.Float with the invariant culture accepts a sign, a '.' decimal point and an
        // exponent, so "-1.5E3" yields -1500. It rejects thousands separators, so "1,500" goes to
        // ThrowInvalidFile.
        if (double.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
            result.NumericValue = numericValue;
        else
            Importer.ThrowInvalidFile();
        return result;
    }
}

public class CustomInplaceEditorTextValueDestination : CustomInplaceEditorValueDestinationBase
{
    public CustomInplaceEditorTextValueDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo) : base(importer, editorInfo)
    {
    }

    protected override VariantValue GetValue(string stringValue)
    {
        // The text goes through the importer's XML character decoding rather than being stored
        // exactly as read.
        return Importer.DecodeXmlChars(stringValue);
    }
}

public class CustomInplaceEditorBooleanValueDestination : CustomInplaceEditorValueDestinationBase
{
    public CustomInplaceEditorBooleanValueDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo) : base(importer, editorInfo)
    {
    }

    protected override VariantValue GetValue(string stringValue)
    {
        return Importer.ConvertToBool(stringValue);
    }
}

public class CustomInplaceEditorErrorValueDestination : CustomInplaceEditorValueDestinationBase
{
    public CustomInplaceEditorErrorValueDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo) : base(importer, editorInfo)
    {
    }

    protected override VariantValue GetValue(string stringValue)
    {
        ICellError error;
        // The text is matched against the error names known to CellErrorFactory in invariant form.
        // Any other text goes to ThrowInvalidFile, and VariantValue.Empty is returned if that call
        // returns.
        if (CellErrorFactory.TryCreateErrorByInvariantName(stringValue, out error))
            return error.Value;

        Importer.ThrowInvalidFile();
        return VariantValue.Empty;
    }
}
