/*
 * A VariantValue that reads from either a BinaryReader or a BinaryDataReaderBase, writes to a
 * BinaryWriter, and reports its size as an int.
 */
using System.IO;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.FunctionLibrary;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region IPtgExtraArrayValue
	public interface IPtgExtraArrayValue {
		VariantValue Value { get; set; }
		void Read(BinaryReader reader);
		void Read(BinaryDataReaderBase reader);
		void Write(BinaryWriter writer);
		int GetSize();
	}
	#endregion
}
