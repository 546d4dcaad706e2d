/*
 * Holds the shared open and close logic for tags that shift the HTML font size by one step.
 * Subclasses supply the direction, and this class writes the resulting size into the current
 * formatting.
 */
namespace CYMENEX.IxriVik.Import.Html {
    public abstract class TextSizeTagBase : SupportRtlTagBase {
        bool isTagOpen = false;
        bool sizeChanged = false;
 
        protected TextSizeTagBase(HtmlImporter importer) : base(importer) {
        }
        protected internal override void ApplyTagProperties() {
            base.ApplyTagProperties();
            // The flag keeps repeated ApplyTagProperties calls from stepping the size twice before
            // the tag closes.
            if(!isTagOpen) {
                sizeChanged = GetNextFontSizeValue();
                Importer.Position.CharacterFormatting.DoubleFontSize = Importer.HtmlFontSize.GetDoubleFontSize(Importer.HtmlFontSize.FontSize);
                isTagOpen = true;
            }
        }

        protected internal override void OnClose() {
            base.OnClose();
            if(isTagOpen) {
                // Only a step that actually happened is reverted, but the size is rewritten to the
                // formatting either way.
                if (sizeChanged)
                    GetPrevFontSize();
                Importer.Position.CharacterFormatting.DoubleFontSize = Importer.HtmlFontSize.GetDoubleFontSize(Importer.HtmlFontSize.FontSize);
                isTagOpen = false;
            }
        }
        protected abstract bool GetNextFontSizeValue();
        protected abstract bool GetPrevFontSize();
    }
}
