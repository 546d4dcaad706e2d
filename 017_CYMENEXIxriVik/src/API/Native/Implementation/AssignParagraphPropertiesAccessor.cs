/*
 * Applies a set of optional paragraph formatting values to a list of paragraphs, copying only the
 * values that are set and leaving the rest unchanged. The accessor runs the whole assignment
 * inside one document update and, for each paragraph, hands that paragraph's properties to a copy
 * helper. The helper opens a batch update on those properties, sends each non-null source value
 * through a small setter, and reports whether anything was assigned. Lengths go through the
 * document's unit conversion before they reach the model, and line spacing is copied as a type and
 * value pair. Reading a value back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ModelParagraph = CYMENEX.IxriVik.Model.Paragraph;
using CYMENEX.IxriVik.Model;
using ModelParagraphProperties = CYMENEX.IxriVik.Model.ParagraphProperties;
using ModelParagraphAlignment = CYMENEX.IxriVik.Model.ParagraphAlignment;
using ModelParagraphFirstLineIndent = CYMENEX.IxriVik.Model.ParagraphFirstLineIndent;
using ModelParagraphLineSpacing = CYMENEX.IxriVik.Model.ParagraphLineSpacing;
using System.Linq.Expressions;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region AssignParagraphPropertiesAccessor
	public class AssignParagraphPropertiesAccessor : ParagraphPropertyAccessor<ParagraphPropertiesBase> {
		readonly NativeSubDocument document;
		public AssignParagraphPropertiesAccessor(NativeSubDocument document, CYMENEX.Office.Utils.List<ModelParagraph, ParagraphIndex> paragraphs) : base(paragraphs) {
			this.document = document;
		}
		NativeSubDocument Document { get { return document; } }
		/// <summary>
		/// Whatever the base does with the paragraph list runs between BeginUpdate and EndUpdate,
		/// so the edits are grouped into one update; the finally block closes the update even if a
		/// paragraph throws.
		/// </summary>
		protected internal override bool SetValueCore(ParagraphPropertiesBase value) {
			Document.BeginUpdate();
			try {
				return base.SetValueCore(value);
			}
			finally {
				Document.EndUpdate();
			}
		}
		/// <summary>
		/// Throws NotSupportedException, so this accessor can assign values but cannot read a
		/// paragraph's current value.
		/// </summary>
		protected internal override ParagraphPropertiesBase CalculateValueCore(ModelParagraph paragraph) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// A new helper is created for each paragraph; the result is true only if at least one
		/// source value was non-null and was assigned.
		/// </summary>
		protected internal override bool SetValueCore(ModelParagraph paragraph, ParagraphPropertiesBase value) {
			ModelParagraphProperties properties = paragraph.ParagraphProperties;
			CopyParagraphPropertiesHelper helper = new CopyParagraphPropertiesHelper(Document);
			return helper.Copy(properties, value);
		}
	}
	#endregion

	#region CopyPropertiesHelper (abstract class)
	/// <summary>
	/// Copy brackets CopyCore with the target's BeginUpdate and EndUpdate, so subclasses only have
	/// to set fields.
	/// </summary>
	abstract class CopyPropertiesHelper<TTarget, TSource> where TTarget : CYMENEX.Utils.IBatchUpdateable {
		protected abstract bool CopyCore(TTarget target, TSource source);
		protected CopyPropertiesHelper() {
		}
		public bool Copy(TTarget target, TSource source) {
			target.BeginUpdate();
			try {
				return CopyCore(target, source);
			}
			finally {
				target.EndUpdate();
			}
		}
		/// <summary>
		/// A null value means "leave unchanged": the setter is skipped and false is returned.
		/// </summary>
		protected bool SetProperty<T>(TTarget target, PropertySetter<T> setter, T? value) where T : struct {
			if (value != null) {
				setter(target, value.Value);
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// Overload for reference-type values, with the same rule that null skips the setter.
		/// </summary>
		protected bool SetProperty<T>(TTarget target, PropertySetter<T> setter, T value) where T : class {
			if (value != null) {
				setter(target, value);
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// Used when the value to copy depends on several source fields, so a getter computes it
		/// from the whole source object.
		/// </summary>
		protected bool SetProperty<T>(TTarget target, TSource source, PropertySetter<T> setter, PropertyGetter<T> getter) where T : struct {
			return SetProperty(target, setter, getter(source));
		}
		protected delegate void PropertySetter<T>(TTarget properties, T value);
		protected delegate T? PropertyGetter<T>(TSource properties) where T : struct;
	}
	#endregion

	#region CopyParagraphPropertiesHelper
	class CopyParagraphPropertiesHelper : CopyPropertiesHelper<ModelParagraphProperties, ParagraphPropertiesBase> {
		readonly NativeSubDocument document;
		public CopyParagraphPropertiesHelper(NativeSubDocument document) {
			this.document = document;
		}
		/// <summary>
		/// Uses |= rather than || so every setter runs, because short-circuiting would skip all
		/// properties after the first change. The line spacing type must be set before the line
		/// spacing, because SetLineSpacing reads the target's type to choose how to convert.
		/// </summary>
		protected override bool CopyCore(ModelParagraphProperties target, ParagraphPropertiesBase source) {
			bool changed = false;
			changed |= SetProperty(target, SetAlignment, source.Alignment);
			changed |= SetProperty(target, SetRightToLeft, source.RightToLeft);
			changed |= SetProperty(target, SetBackColor, source.BackColor);
			changed |= SetProperty(target, SetContextualSpacing, source.ContextualSpacing);
			changed |= SetProperty(target, SetFirstLineIndent, source.FirstLineIndent);
			changed |= SetProperty(target, SetFirstLineIndentType, source.FirstLineIndentType);
			changed |= SetProperty(target, SetWidowOrphanControl, source.WidowOrphanControl);
			changed |= SetProperty(target, SetKeepWithNext, source.KeepWithNext);
			changed |= SetProperty(target, SetKeepLinesTogether, source.KeepLinesTogether);
			// The spacing type is copied only when a spacing value is also present; see
			// GetLineSpacingType.
			changed |= SetProperty(target, source, SetLineSpacingType, GetLineSpacingType);
			changed |= SetProperty(target, source, SetLineSpacing, GetLineSpacing);
			changed |= SetProperty(target, SetLeftIndent, source.LeftIndent);
			changed |= SetProperty(target, SetRightIndent, source.RightIndent);
			changed |= SetProperty(target, SetOutlineLevel, source.OutlineLevel);
			changed |= SetProperty(target, SetPageBreakBefore, source.PageBreakBefore);
			changed |= SetProperty(target, SetSuppressHyphenation, source.SuppressHyphenation);
			changed |= SetProperty(target, SetSuppressLineNumbers, source.SuppressLineNumbers);
			changed |= SetProperty(target, SetSpacingAfter, source.SpacingAfter);
			changed |= SetProperty(target, SetSpacingBefore, source.SpacingBefore);
			// DivId is not on ParagraphPropertiesBase and is copied only when the source also
			// implements IInternalParagraphProperties.
			IInternalParagraphProperties internalSource = source as IInternalParagraphProperties;
			if (internalSource != null)
				changed |= SetProperty(target, SetDivId, internalSource.DivId);
			return changed;
		}
		void SetAlignment(ModelParagraphProperties paragraphProperties, ParagraphAlignment value) {
			// Cast between the API and model enums, which relies on their underlying values
			// matching.
			paragraphProperties.Alignment = (ModelParagraphAlignment)value;
		}
		void SetRightToLeft(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.RightToLeft = value;
		}
		void SetBackColor(ModelParagraphProperties paragraphProperties, Color value) {
			paragraphProperties.BackColor = value;
		}
		void SetContextualSpacing(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.ContextualSpacing = value;
		}
		void SetFirstLineIndent(ModelParagraphProperties paragraphProperties, float value) {
			paragraphProperties.FirstLineIndent = UnitsToModelUnits(value);
		}
		void SetFirstLineIndentType(ModelParagraphProperties paragraphProperties, ParagraphFirstLineIndent value) {
			paragraphProperties.FirstLineIndentType = (ModelParagraphFirstLineIndent)value;
		}
		void SetWidowOrphanControl(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.WidowOrphanControl = value;
		}
		void SetKeepWithNext(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.KeepWithNext = value;
		}
		void SetKeepLinesTogether(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.KeepLinesTogether = value;
		}
		void SetLineSpacingType(ModelParagraphProperties paragraphProperties, ParagraphLineSpacing value) {
			paragraphProperties.LineSpacingType = (ModelParagraphLineSpacing)value;
		}
		ParagraphLineSpacing? GetLineSpacingType(ParagraphPropertiesBase paragraphProperties) {
			// Pairs the type with the value: if the source has LineSpacingType Double but
			// LineSpacing is null, this returns null and the target's type is left as it was.
			return paragraphProperties.LineSpacing == null ? null : paragraphProperties.LineSpacingType;
		}
		/// <summary>
		/// A Multiple spacing is a ratio and is stored as given, while other types are lengths and
		/// are converted. For example, 1.5 with Multiple is stored as 1.5.
		/// </summary>
		void SetLineSpacing(ModelParagraphProperties paragraphProperties, float value) {
			if (paragraphProperties.LineSpacingType == ModelParagraphLineSpacing.Multiple)
				paragraphProperties.LineSpacing = value;
			else
				paragraphProperties.LineSpacing = UnitsToModelUnitsF(value);
		}
		/// <summary>
		/// Returns null when no type is given, so the spacing is not touched. For Multiple it
		/// returns the multiplier; for other types it returns the length.
		/// </summary>
		float? GetLineSpacing(ParagraphPropertiesBase paragraphProperties) {
			if (!paragraphProperties.LineSpacingType.HasValue) return null;
			switch (paragraphProperties.LineSpacingType.Value) {
				case ParagraphLineSpacing.Multiple:
					return paragraphProperties.LineSpacingMultiplier;
				default:
					return paragraphProperties.LineSpacing;
			}
		}
		void SetLeftIndent(ModelParagraphProperties paragraphProperties, float value) {
			paragraphProperties.LeftIndent = UnitsToModelUnits(value);
		}
		void SetRightIndent(ModelParagraphProperties paragraphProperties, float value) {
			paragraphProperties.RightIndent = UnitsToModelUnits(value);
		}
		void SetOutlineLevel(ModelParagraphProperties paragraphProperties, int value) {
			paragraphProperties.OutlineLevel = value;
		}
		void SetPageBreakBefore(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.PageBreakBefore = value;
		}
		void SetSuppressHyphenation(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.SuppressHyphenation = value;
		}
		void SetSuppressLineNumbers(ModelParagraphProperties paragraphProperties, bool value) {
			paragraphProperties.SuppressLineNumbers = value;
		}
		void SetSpacingAfter(ModelParagraphProperties paragraphProperties, float value) {
			paragraphProperties.SpacingAfter = UnitsToModelUnits(value);
		}
		void SetSpacingBefore(ModelParagraphProperties paragraphProperties, float value) {
			paragraphProperties.SpacingBefore = UnitsToModelUnits(value);
		}
		void SetDivId(ModelParagraphProperties paragraphProperties, int value) {
			paragraphProperties.DivId = value;
		}
		/// <summary>
		/// Integer conversion from the document's units to model units, used for indents and
		/// paragraph spacing.
		/// </summary>
		int UnitsToModelUnits(float value) {
			return document.UnitsToModelUnits(value);
		}
		/// <summary>
		/// Float conversion, used for non-multiple line spacing, where fractional model units are
		/// kept.
		/// </summary>
		float UnitsToModelUnitsF(float value) {
			return document.UnitsToModelUnitsF(value);
		}
	}
	#endregion
}
