/*
 * Base for commands whose operand is a one-byte index into the default Word colour table. Read
 * turns the index into a Color, and Write finds the index again through the predefinedMSWordColor
 * lookup.
 */
using System.IO;
using System.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandIcoPropertyValueBase : IDocCommand {
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public void Read(byte[] sprm) {
			// An index inside the table gives that entry. An index past its end gives
			// DXColor.Empty.
			byte colorIndex = sprm[0];
			if (colorIndex < DocConstants.DefaultMSWordColor.Length)
				Color = DocConstants.DefaultMSWordColor[colorIndex];
			else
				Color = DXColor.Empty;
		}
		public Color Color { get; set; }
		public void Write(BinaryWriter writer) {
			byte predefinedColorIndex = GetPredefinedColorIndex(Color);
			byte[] rawPropertyValue = DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { predefinedColorIndex });
			writer.Write(rawPropertyValue);
		}
		#endregion
		/// <summary>
		/// If the lookup has no match, the result falls back to index 0.
		/// </summary>
		byte GetPredefinedColorIndex(Color color) {
			// The colour is rebuilt from its ARGB value. System.Drawing.Color equality also
			// compares known-colour identity and name, so without this a named colour such as
			// Color.Red would not match an equal ARGB key.
			color = Color.FromArgb(color.ToArgb());
			byte result;
			if (!DocShadingInfoHelper.predefinedMSWordColor.Value.TryGetValue(color, out result))
				result = 0;
			return result;
		}
	}
}
