/*
 * Applies a character shading property to the current run. The shading descriptor read by the base
 * class is turned into a shading-table index through the container's color provider, and that
 * index is flagged as in use.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Internal;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandBackColor
	public class DocCommandBackColor : DocCommandShadingPropertyValueBase {
		const short opcode = unchecked((short)0xca71);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.CharacterInfo.FormattingInfo.ShadingInfoIndex = DocShadingInfoHelper.GetShadingInfoIndex(propertyContainer.ColorProvider, ShadingDescriptor);
			propertyContainer.CharacterInfo.FormattingOptions.UseShadingInfoIndex = true;
		}
	}
	#endregion
}
