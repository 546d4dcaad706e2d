/*
 * Adds a Style property to the range formatting of NativeCharacterPropertiesBaseImpl, translating
 * between the character style index held on the runs and the API style objects of the main
 * document's style collection.
 */
using System;
using System.Linq;
using CYMENEX.IxriVik.API.Native.Implementation.UnitConverters;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
    [System.CLSCompliant(false)]
	public class NativeCharacterProperties : NativeCharacterPropertiesBaseImpl, CharacterProperties {
		readonly NativeSubDocument document;
		internal NativeCharacterProperties(NativeSubDocument document, DocumentLogPosition from, int length)
			: base(document?.PieceTable, from, length) {
			this.document = document;
		}
		public CharacterStyle Style {
			get {
				CheckValid();
				int? styleIdx = StyleIndex.GetValue();
				// A null index, from an empty range or runs with different styles, gives no style.
				if (!styleIdx.HasValue) return null;
				return ((NativeCharacterStyleCollection)document.MainDocument.CharacterStyles).GetStyle(DocumentModel.CharacterStyles[styleIdx.Value]);
			}
			set {
				CheckValid();
				if (value == null)
					return;
				int styleIdx = DocumentModel.CharacterStyles.IndexOf(((NativeCharacterStyle)value).InnerStyle);
				// Changed is raised only when the write reports success; a null value leaves the
				// runs untouched.
				if (StyleIndex.SetValue(styleIdx)) RaiseChanged();
			}
		}
	}
}
