/*
 * Factory that maps a thing type to an int type code and creates parsed things from a code or from
 * either reader kind. A second contract carries a settable sheet definition index.
 */
using System;
using CYMENEX.Office.Utils;
using System.IO;

namespace CYMENEX.SyvoRia.Model {
	#region IParsedThingFactory
	public interface IParsedThingFactory {
		int GetTypeCodeByType(Type thingType);
		IParsedThing CreateParsedThing(int typeCode);
		IParsedThing CreateParsedThing(BinaryReader reader);
		IParsedThing CreateParsedThing(BinaryDataReaderBase reader);
	}
	#endregion
	#region IParsedThingWithSheetDefinition
	public interface IParsedThingWithSheetDefinition {
		int SheetDefinitionIndex { get; set; }
	}
	#endregion
}
