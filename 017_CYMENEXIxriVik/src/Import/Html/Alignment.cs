/*
 * Holds an alignment value together with a flag recording whether it was set explicitly, and each
 * instance keeps the default given to its constructor. The paragraph and table subclasses fix that
 * default to Left.
 */
namespace CYMENEX.IxriVik.Import.Html {
	public abstract class HtmlAlignmentBase<T> {
		#region Fields
		T alignmentValue;
		bool useAlignment;
		#endregion
		public HtmlAlignmentBase(T defaultValue) {
			this.useAlignment = false;
			this.alignmentValue = defaultValue;
			this.DefaultValue = defaultValue;
		}
		#region Properties
		public T AlignmentValue {
			get { return this.alignmentValue; }
			// Any assignment raises the flag, even one that stores the default value itself.
			set {
				this.alignmentValue = value;
				this.useAlignment = true;
			}
		}
		public bool UseAlignment { get { return this.useAlignment; } }
		/// <summary>
		/// Get-only, so it is assigned once in the constructor and stays fixed.
		/// </summary>
		T DefaultValue { get; }
		#endregion
		public void ResetDefaultAlignment() {
			this.alignmentValue = DefaultValue;
			this.useAlignment = false;
		}
		/// <summary>
		/// Copies the value and the flag but not DefaultValue, so a later reset still returns to
		/// this instance's own default.
		/// </summary>
		public void CopyFrom(HtmlAlignmentBase<T> value) {
			this.useAlignment = value.useAlignment;
			this.alignmentValue = value.alignmentValue;
		}
	}
	public class HtmlParagraphAlignment : HtmlAlignmentBase<Model.ParagraphAlignment> {
		public HtmlParagraphAlignment()
			: base(Model.ParagraphAlignment.Left) {
		}
	}
	public class HtmlTableAlignment : HtmlAlignmentBase<Model.TableRowAlignment> {
		public HtmlTableAlignment()
			: base(Model.TableRowAlignment.Left) {
		}
	}
}
