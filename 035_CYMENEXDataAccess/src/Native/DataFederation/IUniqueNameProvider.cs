/*
 * A contract that gives a new name derived from a given base name.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	internal interface IUniqueNameProvider {
		string NextName(string baseName);
	}
}
