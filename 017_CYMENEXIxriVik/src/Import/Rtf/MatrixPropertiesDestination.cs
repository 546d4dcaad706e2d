/*
 * Reads a matrix's property group and applies it to the matrix currently being imported.
 * MatrixPropertiesDestination sets numeric spacing and gap values directly from keyword parameters
 * and hands nested groups to dedicated destinations. \mplcHide goes to the placeholder flag
 * reader, and \mmcs starts a chain that descends through \mmc and \mmcPr to the column count and
 * column justification readers. The leaf destinations capture the MatrixObject from the importer's
 * current math tag when they are created and pass that same object to their clones, so every copy
 * writes to one matrix. If no matrix is current, they ignore their input.
 */
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region MatrixPropertiesDestination
	public class MatrixPropertiesDestination : MathPropertiesDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mbaseJc", OnJustificationPr);
			result.Add("mcGp", OnColumnGap);
			result.Add("mcGpRule", OnColumnGapRule);
			result.Add("mcSp", OnMatrixColumnSpacing);
			result.Add("mmcs", OnColumnGroup);
			result.Add("mplcHide", OnMatrixHidePlaceholder);
			result.Add("mrSp", OnMatrixRowSpacing);
			result.Add("mrSpRule", OnMatrixRowSpacingRule);
			// The common math parameter keywords are added after the matrix-specific ones, so both
			// sets are recognised in this group.
			CreateMathParamsKeywords(result);
			return result;
		}
		public MatrixPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new MatrixPropertiesDestination(Importer);
		}
		static void OnColumnGap(RtfImporter importer, int parameterValue, bool hasParameter) {
			// A setting is applied only when the current math object is a MatrixObject and the
			// keyword carried a number: a bare \mcGp leaves the gap unchanged, and \mcGp2 sets it
			// to 2. The other numeric handlers in this class follow the same rule.
			var matrix = GetMathObject(importer) as MatrixObject;
			if (matrix != null && hasParameter)
				matrix.MatrixColumnGap = parameterValue;
		}
		static void OnColumnGapRule(RtfImporter importer, int parameterValue, bool hasParameter) {
			var matrix = GetMathObject(importer) as MatrixObject;
			if (matrix != null && hasParameter)
				matrix.MatrixColumnGapRule = parameterValue;
		}
		static void OnMatrixColumnSpacing(RtfImporter importer, int parameterValue, bool hasParameter) {
			var matrix = GetMathObject(importer) as MatrixObject;
			if (matrix != null && hasParameter)
				matrix.MatrixColumnSpacing = parameterValue;
		}
		static void OnColumnGroup(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Column groups are not read here. The importer switches to a column-group
			// destination, which switches on \mmc to a column destination, which in turn switches
			// on \mmcPr to the column properties reader.
			importer.Destination = new MatrixColumnGroupDestination(importer);
		}
		static void OnMatrixHidePlaceholder(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MatrixHidePlaceholderPropertyDestination(importer);
		}
		static void OnMatrixRowSpacing(RtfImporter importer, int parameterValue, bool hasParameter) {
			var matrix = GetMathObject(importer) as MatrixObject;
			if (matrix != null && hasParameter)
				matrix.RowSpacing = parameterValue;
		}
		static void OnMatrixRowSpacingRule(RtfImporter importer, int parameterValue, bool hasParameter) {
			var matrix = GetMathObject(importer) as MatrixObject;
			if (matrix != null && hasParameter)
				matrix.RowSpacingRule = parameterValue;
		}
	}
    #endregion
	#region MatrixHidePlaceholderPropertyDestination
	/// <summary>
	/// Sets the matrix's HidePlaceholders flag from the text of its group, using IsOn to interpret
	/// that text.
	/// </summary>
	public class MatrixHidePlaceholderPropertyDestination : PropertiesDestinationBase {
		#region Fields
		readonly MatrixObject matrixObject;
		#endregion
		public MatrixHidePlaceholderPropertyDestination(RtfImporter importer)
			: base(importer) {
			// Captured once at construction. The value is null when there is no current math tag
			// or when its object is not a matrix, and in that case the text is ignored.
			matrixObject = Importer.CurrentMathTag?.MathObject as MatrixObject;
		}
		MatrixHidePlaceholderPropertyDestination(RtfImporter importer, MatrixObject matrixObject)
			: base(importer) {
			this.matrixObject = matrixObject;
		}
		protected override DestinationBase CreateClone() {
			// The clone reuses the captured matrix instead of looking it up again, so copies made
			// later still target the same object.
			return new MatrixHidePlaceholderPropertyDestination(Importer, matrixObject);
		}
		protected override void ProcessTextCore(string text) {
			if (matrixObject != null)
				matrixObject.HidePlaceholders = IsOn(text);
		}
	}
    #endregion
	#region MatrixColumnGroupDestination
	/// <summary>
	/// Intermediate level between the matrix properties and single columns; it recognises only \mmc
	/// and has no control-character table.
	/// </summary>
	internal class MatrixColumnGroupDestination : DestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mmc", OnMatrixColumn);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override DestinationBase CreateClone() {
			return new MatrixColumnGroupDestination(Importer);
		}
		public MatrixColumnGroupDestination(RtfImporter importer)
			: base(importer) {
		}		
		static void OnMatrixColumn(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MatrixColumnDestination(importer);
		}
	}
    #endregion
	#region MatrixColumnDestination
	/// <summary>
	/// Recognises only \mmcPr, which moves on to the per-column properties reader.
	/// </summary>
	internal class MatrixColumnDestination : DestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mmcPr", OnMatrixColumnProperties);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override DestinationBase CreateClone() {
			return new MatrixColumnDestination(Importer);
		}
		public MatrixColumnDestination(RtfImporter importer)
			: base(importer) {
		}
		static void OnMatrixColumnProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MatrixColumnPropertiesDestination(importer);
		}
	}
	#endregion
	#region MatrixColumnPropertiesDestination
	/// <summary>
	/// Neither keyword carries its value as a parameter; \mcount and \mmcJc each switch to a
	/// destination that reads the value from the group's text. Unlike the matrix-level table, this
	/// one does not add the common math parameter keywords.
	/// </summary>
	public class MatrixColumnPropertiesDestination : MathPropertiesDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mcount", OnCount);
			result.Add("mmcJc", OnMatrixColumnJc);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public MatrixColumnPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new MatrixColumnPropertiesDestination(Importer);
		}
		static void OnCount(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MatrixColumnCountPropertyDestination(importer);
		}
		static void OnMatrixColumnJc(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MatrixColumnJsPropertyDestination(importer);
		}
	}
	#endregion
	#region MatrixColumnCountPropertyDestination
	/// <summary>
	/// Parses the column count from the group's text and stores it on the captured matrix.
	/// </summary>
	public class MatrixColumnCountPropertyDestination : PropertiesDestinationBase {
		readonly MatrixObject matrixObject;
		public MatrixColumnCountPropertyDestination(RtfImporter importer)
			: base(importer) {
			matrixObject = Importer.CurrentMathTag?.MathObject as MatrixObject;
		}
		MatrixColumnCountPropertyDestination(RtfImporter importer, MatrixObject matrixObject)
			: base(importer) {
			this.matrixObject = matrixObject;
		}
		protected override DestinationBase CreateClone() {
			return new MatrixColumnCountPropertyDestination(Importer, matrixObject);
		}
		protected override void ProcessCharCore(char val) {
			// A single character is parsed on its own, so a lone digit such as '4' sets
			// ColumnCount to 4, while a non-digit leaves the count as it was.
			ProcessInt(val.ToString());
		}
		protected override void ProcessTextCore(string text) {
			ProcessInt(text);
		}
		void ProcessInt(string val) {
			int valParsed;
			// TryParse rejects empty, non-numeric or out-of-range text, such as "abc" or
			// "99999999999", and then nothing is assigned; "3" assigns 3.
			bool parseSucceeded = int.TryParse(val, out valParsed);
			if (matrixObject != null && parseSucceeded)
				matrixObject.ColumnCount = valParsed;
		}
	}
	#endregion
	#region MatrixColumnJsPropertyDestination
	public class MatrixColumnJsPropertyDestination : PropertiesDestinationBase {
		readonly MatrixObject matrixObject;
		public MatrixColumnJsPropertyDestination(RtfImporter importer)
			: base(importer) {
			matrixObject = Importer.CurrentMathTag?.MathObject as MatrixObject;
		}
		MatrixColumnJsPropertyDestination(RtfImporter importer, MatrixObject matrixObject)
			: base(importer) {
			this.matrixObject = matrixObject;
		}
		protected override DestinationBase CreateClone() {
			return new MatrixColumnJsPropertyDestination(Importer, matrixObject);
		}
		protected override void ProcessTextCore(string text) {
			if (matrixObject != null) {
				MatrixColumnJustification justification = MatrixColumnJustification.Center;
				// Matching is exact and case-sensitive: "left" and "right" select those sides,
				// while "center", "Left" or any other text falls back to Center.
				switch (text) {
					case "left":
						justification = MatrixColumnJustification.Left;
						break;
					case "right":
						justification = MatrixColumnJustification.Right;
						break;
					case "center":
					default:
						justification = MatrixColumnJustification.Center;
						break;
				}
				matrixObject.ColumnJustification = justification;
			}
		}
	}
	#endregion
	#region MatrixRowDestination
	/// <summary>
	/// Builds one matrix row: CreateMathObject supplies a MatrixRowObject, and each \me inside the
	/// row is handed to the base element handler.
	/// </summary>
	internal class MatrixRowDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("me", OnBaseElement);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public MatrixRowDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new MatrixRowObject(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new MatrixRowDestination(Importer);
		}
	}
	#endregion
}
