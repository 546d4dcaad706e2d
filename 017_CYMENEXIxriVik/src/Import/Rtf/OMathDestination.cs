/*
 * Imports an oMath group, creating an OMath object and accepting the common math keywords. When a
 * math tag is already current at the point where the run would start, this destination skips both
 * its own start insertion and the base pop processing.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region OMathDestination
	internal class OMathDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			CreateMathKeywords(result);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		/// <summary>
		/// Starts true for each new instance and is turned off only by InsertStartRunMathObject.
		/// BeforePopRtfState reads it later, so the skip applies only when the two calls come in
		/// that order.
		/// </summary>
		private bool shouldProcessCurrentDestination = true;
		public OMathDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new OMath(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new OMathDestination(Importer);
		}
		internal override void InsertStartRunMathObject() {
			if (Importer.CurrentMathTag != null) {
				shouldProcessCurrentDestination = false;
			}
			else
				base.InsertStartRunMathObject();
		}
		public override void BeforePopRtfState() {
			if (!shouldProcessCurrentDestination) {
				return;
			}
			else
				base.BeforePopRtfState();
		}
	}
	#endregion
}
