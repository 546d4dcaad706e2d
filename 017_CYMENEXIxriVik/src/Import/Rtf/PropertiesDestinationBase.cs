/*
 * Base for math property groups whose value arrives as text. It has no keyword or
 * control-character tables and accepts text, which subclasses parse in ProcessTextCore.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public abstract class PropertiesDestinationBase : DestinationBase {
		protected PropertiesDestinationBase(RtfImporter importer) : base(importer) {
		}
		protected MathObject MathObject { get { return Importer.CurrentMathTag?.MathObject; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		protected internal override bool CanAppendText { get { return true; } }
		/// <summary>
		/// Trims before a case-sensitive comparison, so " on " gives true and "On" gives false.
		/// </summary>
		protected bool IsOn(string text) {
			return text.Trim() == "on";
		}
	}
}
