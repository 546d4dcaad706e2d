/*
 * Paragraph border commands for Doc import, in two parallel families: one parses a
 * BorderDescriptor97 operand, the other an eight-byte BorderDescriptor, and each family has a
 * subclass for the top, left, bottom, right and between borders with its own opcode. Read stores
 * the parsed descriptor. Execute returns at once when the document model's capabilities disallow
 * paragraph borders; otherwise the subclass builds a fresh BorderInfo through
 * ApplyBorderProperties, stores it on the matching side of the container's paragraph formatting
 * and turns on the matching Use flag. The two families differ in the descriptor type, the color
 * property they read and the size byte only the newer one writes.
 */
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using System.IO;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandParagraphBorder97
	/// <summary>
	/// Base for the BorderDescriptor97 family; currentBorder stays null until Read runs, so Read
	/// has to come before Write or Execute.
	/// </summary>
	public abstract class DocCommandParagraphBorder97 : IDocCommand {
		BorderDescriptor97 currentBorder;
		protected DocCommandParagraphBorder97() {
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		#region Properties
		public abstract short Opcode { get; }
		public BorderDescriptor97 CurrentBorder { get { return currentBorder; } }
		/// <summary>
		/// Every command in both families reports the Paragraph change action.
		/// </summary>
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		#endregion
		public void Read(byte[] data) {
			this.currentBorder = BorderDescriptor97.FromByteArray(data, 0);
		}
		/// <summary>
		/// Writes the opcode, then the descriptor with no size byte: the opcode marks a fixed
		/// 4-byte operand.
		/// </summary>
		public void Write(BinaryWriter writer) {
			writer.Write(this.Opcode);
			this.currentBorder.Write(writer);
		}
		/// <summary>
		/// The capability check runs before any subclass code, so with paragraph borders disallowed
		/// nothing in the container changes and dataStreamReader is not touched.
		/// </summary>
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (!propertyContainer.DocumentModel.DocumentCapabilities.ParagraphBordersAllowed)
				return;
			ExecuteCore(propertyContainer, dataStreamReader);
		}
		protected abstract void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		/// <summary>
		/// Fills every BorderInfo field from the current descriptor: width and offset are converted
		/// to model units, style goes through DocBorderCalculator, the color becomes an index in
		/// the color cache, and shadow and frame are copied.
		/// </summary>
		protected internal void ApplyBorderProperties(IColorProvider colorProvider, BorderInfo border, DocumentModelUnitConverter unitConverter) {
			// Integer math multiplies before dividing: a stored width of 3 becomes 3 * 5 = 15,
			// then 15 / 2 = 7 twips (the half is dropped) before conversion.
			border.Width = unitConverter.TwipsToModelUnits(this.CurrentBorder.Width * 5 / 2);
			border.Style = DocBorderCalculator.MapToBorderLineStyle(this.CurrentBorder.Style);
			border.ColorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, this.CurrentBorder.BorderColor);
			// Unlike the width, the offset is taken as points.
			border.Offset = unitConverter.PointsToModelUnits(this.CurrentBorder.Offset);
			border.Shadow = this.CurrentBorder.Shadow;
			border.Frame = this.CurrentBorder.Frame;
		}
	}
	#endregion
	#region DocCommandParagraphTopBorder
	public class DocCommandParagraphTopBorder : DocCommandParagraphBorder97 {
		/// <summary>
		/// Each side subclass differs only in its opcode and in which FormattingInfo border and Use
		/// flag it sets; the 97 family uses opcodes 0x6424 to 0x6428.
		/// </summary>
		const short opcode = unchecked((short)0x6424);
		public DocCommandParagraphTopBorder() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		/// <summary>
		/// A new BorderInfo is built on each call and all of its fields come from this command's
		/// descriptor, none from a border set earlier.
		/// </summary>
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.TopBorder = border;
			info.FormattingOptions.UseTopBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphLeftBorder
	public class DocCommandParagraphLeftBorder : DocCommandParagraphBorder97 {
		const short opcode = unchecked((short)0x6425);
		public DocCommandParagraphLeftBorder() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.LeftBorder = border;
			info.FormattingOptions.UseLeftBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphBottomBorder
	public class DocCommandParagraphBottomBorder : DocCommandParagraphBorder97 {
		const short opcode = unchecked((short)0x6426);
		public DocCommandParagraphBottomBorder() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.BottomBorder = border;
			info.FormattingOptions.UseBottomBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphRightBorder
	public class DocCommandParagraphRightBorder : DocCommandParagraphBorder97 {
		const short opcode = unchecked((short)0x6427);
		public DocCommandParagraphRightBorder() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.RightBorder = border;
			info.FormattingOptions.UseRightBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphBetweenBorder
	/// <summary>
	/// The between border goes to BetweenBorder and UseBetweenBorder, following the same steps as
	/// the four outer sides.
	/// </summary>
	public class DocCommandParagraphBetweenBorder : DocCommandParagraphBorder97 {
		const short opcode = unchecked((short)0x6428);
		public DocCommandParagraphBetweenBorder() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.BetweenBorder = border;
			info.FormattingOptions.UseBetweenBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphBorder
	/// <summary>
	/// Base for the BorderDescriptor family; unlike the 97 base it starts with a default descriptor
	/// and exposes a setter, so a command can be filled in code and written without Read.
	/// </summary>
	public abstract class DocCommandParagraphBorder : IDocCommand {
		#region Fields
		/// <summary>
		/// Operand length written after the opcode, the same 8-byte step TableBordersOperand uses
		/// between BorderDescriptor values.
		/// </summary>
		const byte paragraphBorderOperandSize = 8;
		BorderDescriptor currentBorder;
		#endregion
		protected DocCommandParagraphBorder() {
			currentBorder = new BorderDescriptor();
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		#region Properties
		public abstract short Opcode { get; }
		/// <summary>
		/// Both this setter and Read replace the descriptor, so whichever runs last decides what
		/// Execute and Write use.
		/// </summary>
		public BorderDescriptor CurrentBorder { get { return currentBorder; } set { currentBorder = value; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		#endregion
		public void Read(byte[] data) {
			this.currentBorder = BorderDescriptor.FromByteArray(data, 0);
		}
		public void Write(BinaryWriter writer) {
			writer.Write(this.Opcode);
			writer.Write(paragraphBorderOperandSize);
			this.currentBorder.Write(writer);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (!propertyContainer.DocumentModel.DocumentCapabilities.ParagraphBordersAllowed)
				return;
			ExecuteCore(propertyContainer, dataStreamReader);
		}
		protected abstract void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		/// <summary>
		/// Same mapping as the 97 base, except the color comes from the descriptor's Color property
		/// instead of BorderColor; the width takes the same 5/2 integer scaling, so 4 becomes 10
		/// twips.
		/// </summary>
		protected internal void ApplyBorderProperties(IColorProvider colorProvider, BorderInfo border, DocumentModelUnitConverter unitConverter) {
			border.Width = unitConverter.TwipsToModelUnits(this.CurrentBorder.Width * 5 / 2);
			border.Style = DocBorderCalculator.MapToBorderLineStyle(this.CurrentBorder.Style);
			border.ColorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, this.CurrentBorder.Color);
			border.Offset = unitConverter.PointsToModelUnits(this.CurrentBorder.Offset);
			border.Shadow = this.CurrentBorder.Shadow;
			border.Frame = this.CurrentBorder.Frame;
		}
	}
	#endregion
	#region DocCommandParagraphTopBorderNew
	public class DocCommandParagraphTopBorderNew : DocCommandParagraphBorder {
		/// <summary>
		/// The newer family's opcodes run from 0xC64E for the top border to 0xC652 for the between
		/// border, in the same side order as the 97 family.
		/// </summary>
		const short opcode = unchecked((short)0xC64E);
		public DocCommandParagraphTopBorderNew() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		/// <summary>
		/// Same steps as DocCommandParagraphTopBorder, with the descriptor parsed from the
		/// eight-byte operand.
		/// </summary>
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.TopBorder = border;
			info.FormattingOptions.UseTopBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphLeftBorderNew
	public class DocCommandParagraphLeftBorderNew : DocCommandParagraphBorder {
		const short opcode = unchecked((short)0xC64F);
		public DocCommandParagraphLeftBorderNew() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.LeftBorder = border;
			info.FormattingOptions.UseLeftBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphBottomBorderNew
	public class DocCommandParagraphBottomBorderNew : DocCommandParagraphBorder {
		const short opcode = unchecked((short)0xC650);
		public DocCommandParagraphBottomBorderNew() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.BottomBorder = border;
			info.FormattingOptions.UseBottomBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphRightBorderNew
	public class DocCommandParagraphRightBorderNew : DocCommandParagraphBorder {
		const short opcode = unchecked((short)0xC651);
		public DocCommandParagraphRightBorderNew() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.RightBorder = border;
			info.FormattingOptions.UseRightBorder = true;
		}
	}
	#endregion
	#region DocCommandParagraphBetweenBorderNew
	/// <summary>
	/// Between border in the newer family, paired with DocCommandParagraphBetweenBorder.
	/// </summary>
	public class DocCommandParagraphBetweenBorderNew : DocCommandParagraphBorder {
		const short opcode = unchecked((short)0xC652);
		public DocCommandParagraphBetweenBorderNew() {
		}
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override void ExecuteCore(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ParagraphInfo info = propertyContainer.ParagraphInfo;
			BorderInfo border = new BorderInfo();
			this.ApplyBorderProperties(propertyContainer.ColorProvider, border, propertyContainer.UnitConverter);
			info.FormattingInfo.BetweenBorder = border;
			info.FormattingOptions.UseBetweenBorder = true;
		}
	}
	#endregion
}
