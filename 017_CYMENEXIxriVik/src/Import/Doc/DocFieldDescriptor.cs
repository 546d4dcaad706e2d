using System.IO;
#if !SL
#endif
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Characters;

namespace CYMENEX.IxriVik.Import.Doc {
	public sealed class  DocFieldDescriptorFactory
	{
		static readonly DocFieldDescriptorFactory instance = new DocFieldDescriptorFactory();
		#region Static properties
		public static DocFieldDescriptorFactory Instance { get { return instance; } }
		#endregion
		public IDocFieldDescriptor CreateInstance(BinaryReader reader) {
			byte fieldBoundary = reader.ReadByte();
			byte properties = reader.ReadByte();
			switch (fieldBoundary & 7) { 
				case 3:
					return new DocFieldBeginDescriptor(properties);
				case 4:
					return new DocFieldSeparatorDescriptor();
				case 5:
					return new DocFieldEndDescriptor(properties);
				default:
					Import.Doc.DocImporter.ThrowInvalidDocFile();
					break;
			}
			return null;
		}
	}
	public class DocFieldSeparatorDescriptor : IDocFieldDescriptor
	{
		public char BoundaryType { get { return TextCodes.FieldSeparator; } }
		private const byte separatorValue = 0xff;
		public void Write(BinaryWriter writer) {
			writer.Write(BoundaryType);
			writer.Write(separatorValue);
		}
		#region IDocFieldDescriptor Members
		public bool Accept(IDocFieldDescriptorProcessor processor, DocPropertyContainer propertyContainer) {
			return processor.ProcessFieldSeparator(this, propertyContainer);
		}
		#endregion
	}
}
