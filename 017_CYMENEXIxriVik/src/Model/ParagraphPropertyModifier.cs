/*
 * Base classes for paragraph property modifiers. The value to apply is fixed at construction and
 * exposed as NewValue, and subclasses read a paragraph's current value. The merged variant adds
 * Merge to combine values read from two paragraphs.
 */
#region Using Directives
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Interfaces;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region ParagraphPropertyModifier<T>
	public abstract class ParagraphPropertyModifier<T> : ParagraphPropertyModifierBase {
		readonly T newValue;
		protected ParagraphPropertyModifier(T newValue) {
			this.newValue = newValue;
		}
		public T NewValue { get { return newValue; } }
		public abstract T GetParagraphPropertyValue(Paragraph paragraph);
	}
	#endregion
	#region MergedParagraphPropertyModifier<T>
	public abstract class MergedParagraphPropertyModifier<T> : ParagraphPropertyModifier<T> {
		protected MergedParagraphPropertyModifier(T newValue)
			: base(newValue) {
		}
		public abstract T Merge(T leftValue, T rightValue);
	}
	#endregion
}
