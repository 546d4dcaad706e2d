/*
 * Reads and writes one paragraph formatting value across a list of paragraphs. Reading yields the
 * value shared by all of them, or null when the list is empty, when the paragraphs differ, or when
 * a paragraph's value cannot be used. Writing applies one value to every paragraph. One abstract
 * base handles struct values wrapped as Nullable<T>, the other handles reference values, and each
 * concrete accessor supplies only the per-paragraph read and write.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region ParagraphNullablePropertyAccessor
	/// <summary>
	/// Base for struct-typed properties; the nullable wrapper lets the getter return null when
	/// there is no single common value.
	/// </summary>
	public abstract class ParagraphNullablePropertyAccessor<T> : SmartPropertyAccessor<Nullable<T>> where T : struct {
		/// <summary>
		/// Set once in the constructor; the accessor reads and writes the paragraphs through this
		/// list on every call.
		/// </summary>
		readonly List<Paragraph, ParagraphIndex> paragraphs;
		protected ParagraphNullablePropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs) {
			Guard.ArgumentNotNull(paragraphs, "paragraphs");
			this.paragraphs = paragraphs;
		}
		#region Properties
		public List<Paragraph, ParagraphIndex> Paragraphs { get { return paragraphs; } }
		#endregion
		protected internal abstract T CalculateValueCore(Paragraph paragraph);
		/// <summary>
		/// Reads the first paragraph, then compares each later one against it, stopping at the
		/// first difference. Example: left indents 100, 100, 200 give 100 after the second
		/// paragraph, then the third differs and null is returned. An empty list, or any paragraph
		/// rejected by CanUseValue, also gives null.
		/// </summary>
		protected internal override Nullable<T> CalculateValueCore() {
			// The count is wrapped as a ParagraphIndex so it can be compared with the loop's index
			// values.
			ParagraphIndex paragraphsCount = new ParagraphIndex(Paragraphs.Count);
			if (paragraphsCount <= ParagraphIndex.Zero)
				return null;
			Paragraph firstParagraph = Paragraphs[new ParagraphIndex(0)];
			// The first paragraph is checked before it is read, so a value that cannot be used
			// never becomes the reference result.
			if(!CanUseValue(firstParagraph))
				return null;
			T result = CalculateValueCore(firstParagraph);
			for (ParagraphIndex i = (new ParagraphIndex(1)); i < paragraphsCount; i++) {
				Paragraph paragraph = Paragraphs[i];
				if (!CanUseValue(paragraph))
					return null;
				T value = CalculateValueCore(paragraph);
				// Equality uses the value type's Equals, so matches are exact, with no tolerance
				// for float or Color values.
				if (!value.Equals(result))
					return null;
			}
			return result;
		}
		protected internal abstract void SetValueCore(Paragraph paragraph, Nullable<T> value);
		/// <summary>
		/// Null is refused before any paragraph is touched unless the subclass allows it. An empty
		/// list returns false. Otherwise every paragraph is written and the method returns true,
		/// even when the values were already equal.
		/// </summary>
		protected internal override bool SetValueCore(Nullable<T> value) {
			if (!value.HasValue && !CanSetNullValue())
				return false;
			ParagraphIndex paragraphsCount = new ParagraphIndex(Paragraphs.Count);
			if (paragraphsCount <= ParagraphIndex.Zero)
				return false;
			for (ParagraphIndex i = (new ParagraphIndex(0)); i < paragraphsCount; i++)
				SetValueCore(Paragraphs[i], value);
			return true;
		}
		/// <summary>
		/// By default every paragraph takes part in the common-value check.
		/// </summary>
		protected virtual bool CanUseValue(Paragraph paragraph) {
			return true;
		}
		/// <summary>
		/// Defaults to false, so subclasses that keep this default never see a null value in their
		/// per-paragraph setter.
		/// </summary>
		protected virtual bool CanSetNullValue() {
			return false;
		}
	}
	#endregion
	#region ParagraphLeftIndentPropertyAccessor
	/// <summary>
	/// Like the other simple accessors below, this maps one Paragraph property directly to the
	/// shared read and write loops.
	/// </summary>
	public class ParagraphLeftIndentPropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphLeftIndentPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.LeftIndent;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			// value.Value cannot be null here, because this class keeps the default
			// CanSetNullValue and the base setter refuses null first.
			paragraph.LeftIndent = value.Value;
		}
	}
	#endregion
	#region ParagraphRightIndentPropertyAccessor
	public class ParagraphRightIndentPropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphRightIndentPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.RightIndent;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			paragraph.RightIndent = value.Value;
		}
	}
	#endregion
	#region ParagraphSpacingBeforePropertyAccessor
	public class ParagraphSpacingBeforePropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphSpacingBeforePropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.SpacingBefore;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			paragraph.SpacingBefore = value.Value;
		}
	}
	#endregion
	#region ParagraphSpacingAfterPropertyAccessor
	public class ParagraphSpacingAfterPropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphSpacingAfterPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.SpacingAfter;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			paragraph.SpacingAfter = value.Value;
		}
	}
	#endregion
	#region ParagraphAlignmentPropertyAccessor
	/// <summary>
	/// Alignment converts between the API enum and the model enum by a plain cast, which maps
	/// members by underlying numeric value. The two enums must keep matching numbers for each
	/// member.
	/// </summary>
	public class ParagraphAlignmentPropertyAccessor : ParagraphNullablePropertyAccessor<API.Native.ParagraphAlignment> {
		public ParagraphAlignmentPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override API.Native.ParagraphAlignment CalculateValueCore(Paragraph paragraph) {
			return (API.Native.ParagraphAlignment)paragraph.Alignment;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<API.Native.ParagraphAlignment> value) {
			// The cast is by number, so a value with no model member is still stored as that
			// number.
			Model.ParagraphAlignment alignment = (Model.ParagraphAlignment)value.Value;
			paragraph.Alignment = alignment;
		}
	}
	#endregion
	#region ParagraphRightToLeftPropertyAccessor
	public class ParagraphRightToLeftPropertyAccessor : ParagraphNullablePropertyAccessor<Boolean> {
		public ParagraphRightToLeftPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override Boolean CalculateValueCore(Paragraph paragraph) {
			return paragraph.RightToLeft;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<Boolean> value) {
			paragraph.RightToLeft = value.Value;
		}
	}
	#endregion
	#region ParagraphLineSpacingTypePropertyAccessor
	/// <summary>
	/// Converts line spacing type between the API and model enums by numeric cast, the same way as
	/// alignment.
	/// </summary>
	public class ParagraphLineSpacingTypePropertyAccessor : ParagraphNullablePropertyAccessor<API.Native.ParagraphLineSpacing> {
		public ParagraphLineSpacingTypePropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override API.Native.ParagraphLineSpacing CalculateValueCore(Paragraph paragraph) {
			return (API.Native.ParagraphLineSpacing)paragraph.LineSpacingType;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<API.Native.ParagraphLineSpacing> value) {
			Model.ParagraphLineSpacing spacing = (Model.ParagraphLineSpacing)value.Value;
			paragraph.LineSpacingType = spacing;
		}
	}
	#endregion
	#region ParagraphLineSpacingPropertyAccessor
	/// <summary>
	/// Line spacing is a float, and the getter's Equals comparison requires bit-exact agreement, so
	/// 1.5 and 1.5000001 count as different.
	/// </summary>
	public class ParagraphLineSpacingPropertyAccessor : ParagraphNullablePropertyAccessor<float> {
		public ParagraphLineSpacingPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override float CalculateValueCore(Paragraph paragraph) {
			return paragraph.LineSpacing;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<float> value) {
			paragraph.LineSpacing = value.Value;
		}
	}
	#endregion
	#region ParagraphFirstLineIndentTypePropertyAccessor
	/// <summary>
	/// Converts the first-line indent type by numeric cast between the API and model enums.
	/// </summary>
	public class ParagraphFirstLineIndentTypePropertyAccessor : ParagraphNullablePropertyAccessor<API.Native.ParagraphFirstLineIndent> {
		public ParagraphFirstLineIndentTypePropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override API.Native.ParagraphFirstLineIndent CalculateValueCore(Paragraph paragraph) {
			return (API.Native.ParagraphFirstLineIndent)paragraph.FirstLineIndentType;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<API.Native.ParagraphFirstLineIndent> value) {
			Model.ParagraphFirstLineIndent indent = (Model.ParagraphFirstLineIndent)value.Value;
			paragraph.FirstLineIndentType = indent;
		}
	}
	#endregion
	#region ParagraphFirstLineIndentPropertyAccessor
	/// <summary>
	/// Reads and writes the first-line indent amount; the indent type has its own accessor above.
	/// </summary>
	public class ParagraphFirstLineIndentPropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphFirstLineIndentPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.FirstLineIndent;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			paragraph.FirstLineIndent = value.Value;
		}
	}
	#endregion
	#region ParagraphSuppressHyphenationPropertyAccessor
	public class ParagraphSuppressHyphenationPropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphSuppressHyphenationPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.SuppressHyphenation;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.SuppressHyphenation = value.Value;
		}
	}
	#endregion
	#region ParagraphSuppressLineNumbersPropertyAccessor
	public class ParagraphSuppressLineNumbersPropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphSuppressLineNumbersPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.SuppressLineNumbers;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.SuppressLineNumbers = value.Value;
		}
	}
	#endregion
	#region ParagraphOutlineLevelPropertyAccessor
	/// <summary>
	/// Outline level is passed through as an int; no range check is made here.
	/// </summary>
	public class ParagraphOutlineLevelPropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphOutlineLevelPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.OutlineLevel;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			paragraph.OutlineLevel = value.Value;
		}
	}
	#endregion
	#region ParagraphWidowOrphanControlPropertyAccessor
	public class ParagraphWidowOrphanControlPropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphWidowOrphanControlPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.WidowOrphanControl;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.WidowOrphanControl = value.Value;
		}
	}
	#endregion
	#region ParagraphKeepWithNextPropertyAccessor
	public class ParagraphKeepWithNextPropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphKeepWithNextPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.KeepWithNext;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.KeepWithNext = value.Value;
		}
	}
	#endregion
	#region ParagraphKeepLinesTogetherPropertyAccessor
	public class ParagraphKeepLinesTogetherPropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphKeepLinesTogetherPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.KeepLinesTogether;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.KeepLinesTogether = value.Value;
		}
	}
	#endregion
	#region ParagraphPageBreakBeforePropertyAccessor
	public class ParagraphPageBreakBeforePropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphPageBreakBeforePropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.PageBreakBefore;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.PageBreakBefore = value.Value;
		}
	}
	#endregion
	#region ParagraphBackColorPropertyAccessor
	/// <summary>
	/// System.Drawing.Color equality also compares how a color was created, so a named color and an
	/// ARGB color with the same channels are not equal, and the getter returns null for them.
	/// </summary>
	public class ParagraphBackColorPropertyAccessor : ParagraphNullablePropertyAccessor<Color> {
		public ParagraphBackColorPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override Color CalculateValueCore(Paragraph paragraph) {
			return paragraph.BackColor;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<Color> value) {
			paragraph.BackColor = value.Value;
		}
	}
	#endregion
	#region ParagraphPropertyAccessor
	/// <summary>
	/// Base for reference-typed properties, where null itself means "no common value" and is
	/// refused on write.
	/// </summary>
	public abstract class ParagraphPropertyAccessor<T> : SmartPropertyAccessor<T> where T : class {
		readonly List<Paragraph, ParagraphIndex> paragraphs;
		protected ParagraphPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs) {
			Guard.ArgumentNotNull(paragraphs, "paragraphs");
			this.paragraphs = paragraphs;
		}
		#region Properties
		public List<Paragraph, ParagraphIndex> Paragraphs { get { return paragraphs; } }
		#endregion
		protected internal abstract T CalculateValueCore(Paragraph paragraph);
		/// <summary>
		/// Same first-then-compare scheme as the nullable base, but comparisons go through the
		/// overridable Compare. There is no CanUseValue gate, so every paragraph is read.
		/// </summary>
		protected internal override T CalculateValueCore() {
			ParagraphIndex paragraphsCount = new ParagraphIndex(Paragraphs.Count);
			if (paragraphsCount <= ParagraphIndex.Zero)
				return null;
			T result = CalculateValueCore(Paragraphs[new ParagraphIndex(0)]);
			for (ParagraphIndex i = (new ParagraphIndex(1)); i < paragraphsCount; i++) {
				T value = CalculateValueCore(Paragraphs[i]);
				if (!Compare(value, result))
					return null;
			}
			return result;
		}
		/// <summary>
		/// Subclasses can override this to loosen or tighten what counts as the same value; by
		/// default it uses the instance's Equals.
		/// </summary>
		protected internal virtual bool Compare(T value, T result) {
			return value.Equals(result);
		}
		protected internal abstract bool SetValueCore(Paragraph paragraph, T value);
		/// <summary>
		/// Returns true if at least one paragraph reports a change. Example: per-paragraph results
		/// false, true, false give false, then true, then true.
		/// </summary>
		protected internal override bool SetValueCore(T value) {
			if (value == null)
				return false;
			ParagraphIndex paragraphsCount = new ParagraphIndex(Paragraphs.Count);
			if (paragraphsCount <= ParagraphIndex.Zero)
				return false;
			bool result = SetValueCore(Paragraphs[new ParagraphIndex(0)], value);
			for (ParagraphIndex i = (new ParagraphIndex(1)); i < paragraphsCount; i++)
				result = SetValueCore(Paragraphs[i], value) || result;
			return result;
		}
	}
	#endregion
	#region ParagraphOwnTabsPropertyAccessor
	/// <summary>
	/// Works on the tabs stored on each paragraph itself, through GetOwnTabs and SetOwnTabs.
	/// </summary>
	public class ParagraphOwnTabsPropertyAccessor : ParagraphPropertyAccessor<TabFormattingInfo> {
		public ParagraphOwnTabsPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override TabFormattingInfo CalculateValueCore(Paragraph paragraph) {
			return paragraph.GetOwnTabs();
		}
		protected internal override bool SetValueCore(Paragraph paragraph, TabFormattingInfo value) {
			// An equal tab set is not written again, and the false result keeps the base setter's
			// combined result accurate about real changes.
			if (value.Equals(paragraph.GetOwnTabs()))
				return false;
			paragraph.SetOwnTabs(value);
			return true;
		}
	}
	#endregion
	#region ParagraphTabsPropertyAccessor
	/// <summary>
	/// Reads the tabs from GetTabs but keeps the inherited setter, which compares against and
	/// writes the paragraph's own tabs.
	/// </summary>
	public class ParagraphTabsPropertyAccessor : ParagraphOwnTabsPropertyAccessor {
		public ParagraphTabsPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override TabFormattingInfo CalculateValueCore(Paragraph paragraph) {
			return paragraph.GetTabs();
		}
	}
	#endregion
	#region ParagraphResetUseAccessor
	/// <summary>
	/// Reads true only when a paragraph's formatting option mask is exactly UseNone.
	/// </summary>
	public class ParagraphResetUseAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphResetUseAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.ParagraphProperties.Info.Options.Value == Model.ParagraphFormattingOptions.Mask.UseNone;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			// The incoming value is ignored, so writing true or false both call ResetAllUse. Null
			// never reaches here because CanSetNullValue keeps its default.
			paragraph.ParagraphProperties.ResetAllUse();
		}
	}
	#endregion
	#region ParagraphResetUseMaskAccessor
	/// <summary>
	/// The getter reports a mask only if every paragraph has an identical option mask; a single
	/// differing bit gives null.
	/// </summary>
	public class ParagraphResetUseMaskAccessor : ParagraphNullablePropertyAccessor<Model.ParagraphFormattingOptions.Mask> {
		public ParagraphResetUseMaskAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override Model.ParagraphFormattingOptions.Mask CalculateValueCore(Paragraph paragraph) {
			return paragraph.ParagraphProperties.Info.Options.Value;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<Model.ParagraphFormattingOptions.Mask> value) {
			// Passes the given mask to ResetUse instead of storing it, so a write resets the
			// selected bits rather than making the mask equal to the value.
			paragraph.ParagraphProperties.ResetUse(value.Value);
		}
	}
	#endregion
	#region ParagraphContextualSpacingPropertyAccessor
	public class ParagraphContextualSpacingPropertyAccessor : ParagraphNullablePropertyAccessor<bool> {
		public ParagraphContextualSpacingPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override bool CalculateValueCore(Paragraph paragraph) {
			return paragraph.ContextualSpacing;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<bool> value) {
			paragraph.ContextualSpacing = value.Value;
		}
	}
	#endregion
	#region ParagraphDivIdPropertyAccessor
	/// <summary>
	/// The only accessor here that accepts null on write and gates reads on a per-paragraph flag.
	/// </summary>
	public class ParagraphDivIdPropertyAccessor : ParagraphNullablePropertyAccessor<int> {
		public ParagraphDivIdPropertyAccessor(List<Paragraph, ParagraphIndex> paragraphs)
			: base(paragraphs) {
		}
		protected internal override int CalculateValueCore(Paragraph paragraph) {
			return paragraph.DivId;
		}
		protected internal override void SetValueCore(Paragraph paragraph, Nullable<int> value) {
			// A concrete value is stored as the div id. Null instead resets the UseDivId option,
			// leaving the stored number alone.
			if (value.HasValue)
				paragraph.DivId = value.Value;
			else
				paragraph.ParagraphProperties.ResetUse(Model.ParagraphFormattingOptions.Mask.UseDivId);
		}
		/// <summary>
		/// Any paragraph without UseDivId set makes the getter return null, even if its stored id
		/// matches the others.
		/// </summary>
		protected override bool CanUseValue(Paragraph paragraph) {
			return paragraph.ParagraphProperties.UseDivId;
		}
		/// <summary>
		/// Allowing null lets the base setter pass null down so the UseDivId flag can be cleared on
		/// every paragraph.
		/// </summary>
		protected override bool CanSetNullValue() {
			return true;
		}
	}
	#endregion
}
