/*
 * Decodes one cell-style record and registers it in the style sheet. ReadCore reads a 32-bit
 * format index, a 16-bit flag word, the built-in style index, a level byte and an optional name.
 * Execute turns these into an ImportCellStyleInfo, mapping the format index through the style
 * sheet and using int.MinValue for the built-in id and outline level when they don't apply.
 * WriteCore writes the fields back in the same layout.
 */
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbStyleCommand : XlsbCommandBase
    {
        public XlsbStyleCommand() 
        { 
        } 
        public int CellStyleIndex { get; set; } 
        public bool CellHasBuiltinStyle { get; set; } 
        public bool CellsStyleIsHidden { get; set; } 
        public bool CellHasCustomBuiltinStyle { get; set; } 
        public byte BuiltinCellStyleIndex { get; set; } 
        public byte StyleLevel { get; set; } 
        public XLNullableWideString StyleName { get; set; } 
 
        public override IXlsbCommand GetInstance() { 
            return this; 
        } 
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) { 
            CellStyleIndex = (int)reader.ReadUInt32(); 
            // Only the low three bits of the type word are kept: built-in, hidden and custom
            // built-in. Other bits are dropped, and WriteCore writes them as zero.
            ushort styleType = reader.ReadUInt16(); 
            CellHasBuiltinStyle = (styleType & 0x0001) != 0; 
            CellsStyleIsHidden = (styleType & 0x0002) != 0; 
            CellHasCustomBuiltinStyle = (styleType & 0x0004) != 0; 
            BuiltinCellStyleIndex = reader.ReadByte(); 
            StyleLevel = reader.ReadByte();
            // The level range 0..6 is checked only for built-in indexes 1 and 2.
            if(BuiltinCellStyleIndex == 1 || BuiltinCellStyleIndex == 2)
                CheckParameterBounds(StyleLevel, 0, 6, "stylesheets", "style level");//for level name
            StyleName = XLNullableWideString.FromStream(reader); 
        } 
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) { 
            var info = new ImportCellStyleInfo() { 
                StyleFormatId = contentBuilder.StyleSheet.GetCellStyleFormatIndex(CellStyleIndex), 
                IsHidden = CellsStyleIsHidden, 
                CustomBuiltIn = CellHasCustomBuiltinStyle,
                BuiltInId = CellHasBuiltinStyle ? BuiltinCellStyleIndex : int.MinValue,
                OutlineLevel = (BuiltinCellStyleIndex == 1 || BuiltinCellStyleIndex == 2)? StyleLevel + 1 : int.MinValue,//1 for rowlevel, 2 for colLevel
                Name = StyleName.Value
            };
            contentBuilder.StyleSheet.RegisterCellStyle(info);
            return XlsbCommandReturnCode.None; 
        } 
 
         
        protected override void WriteCore(System.IO.BinaryWriter writer) { 
            writer.Write((uint)CellStyleIndex); 
            ushort flags = 0; 
            if (CellHasBuiltinStyle) 
                flags |= 0x0001; 
            if (CellsStyleIsHidden) 
                flags |= 0x0002; 
            if (CellHasCustomBuiltinStyle) 
                flags |= 0x0004; 
            writer.Write(flags); 
            writer.Write(BuiltinCellStyleIndex); 
            writer.Write(StyleLevel); 
            StyleName.Write(writer); 
        } 
         
        protected override int GetSize() { 
            // Eight fixed bytes (4 for the index, 2 for flags, 1 each for built-in index and
            // level), followed by the name's encoded size.
            return 8 + StyleName.Size; 
        } 
    }    
}
