/*
 * Sets the character of a GroupCharacter object from the val attribute, in the math namespace,
 * when its element opens.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using System;
	using System.Xml;
	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Model;
	#region GroupCharacterCharacterDestination
	public class GroupCharacterCharacterDestination : ElementDestination {
		readonly GroupCharacter mathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public GroupCharacterCharacterDestination(WordProcessingMLBaseImporter importer, GroupCharacter mathObject) : base(importer) {
			this.mathObject = mathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// A missing or empty val leaves Character unchanged; for a longer value only the first
			// char is kept, so "ab" stores 'a'.
			if(!String.IsNullOrEmpty(value))
				mathObject.Character = value.ToCharArray()[0];
		}
	}
	#endregion
}
