/*
 * Exposes the document model's character styles through the public CharacterStyleCollection
 * interface. NativeStyleCollectionBase does the collection work; this class supplies the model's
 * style list, wraps model styles, creates new ones for the same DocumentModel and unwraps API
 * styles again.
 */
using CYMENEX;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
    public class NativeCharacterStyleCollection : NativeStyleCollectionBase<CharacterStyle, CYMENEX.IxriVik.Model.CharacterStyle>, CharacterStyleCollection {
        internal NativeCharacterStyleCollection(NativeDocument document)
            : base(document) {
        }
        protected internal override StyleCollectionBase<CYMENEX.IxriVik.Model.CharacterStyle> InnerStyles { get { return DocumentModel.CharacterStyles; } }
        protected internal override CharacterStyle CreateNew(CYMENEX.IxriVik.Model.CharacterStyle style) {
            return new NativeCharacterStyle(this.Document, style);
        }
        protected internal override CYMENEX.IxriVik.Model.CharacterStyle CreateModelStyle() {
            return new CYMENEX.IxriVik.Model.CharacterStyle(DocumentModel);
        }
        protected internal override CYMENEX.IxriVik.Model.CharacterStyle GetModelStyle(CharacterStyle style) {
            // The cast expects a style made by CreateNew; a different CharacterStyle
            // implementation raises InvalidCastException.
            return ((NativeCharacterStyle)style).InnerStyle;
        }
    }
}
