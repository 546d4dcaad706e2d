/*
 * Keeps the scroll annotation settings: a flag-style Type that selects which annotation kinds are
 * active, plus a color and an alignment for each of five kinds. The per-kind settings live in
 * nested objects held in a dictionary keyed by the enum's int value. Each change to them is
 * reported back through OnObjectChanged with the kind's name. GetTypesCore expands Type into the
 * selected kinds, and its ascending order pairs kinds with array positions in Assign, AssignCore,
 * GetSerializerParameters and ShouldSerializeCore. The five kind properties are hidden from
 * designer serialization; their values travel as the color and alignment arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;

namespace CYMENEX.Utils.Behaviors {
	public sealed class ScrollAnnotationsBehaviorProperties : BehaviorProperties, IScrollAnnotationsBehaviorProperties {
		/// <summary>
		/// Enum.GetValues returns values sorted by unsigned magnitude. GetTypesCore can therefore
		/// skip index 0, the smallest value, and walk the rest in ascending order.
		/// </summary>
		static readonly ScrollAnnotationType[] AllTypes = (ScrollAnnotationType[])Enum.GetValues(typeof(ScrollAnnotationType));
		/// <summary>
		/// Holds the color and alignment of one annotation kind. The owner reference lets each
		/// change be reported to the parent properties.
		/// </summary>
		sealed class ScrollAnnotationProperties : IScrollAnnotationProperties {
			readonly string name;
			readonly ScrollAnnotationsBehaviorProperties owner;
			Color colorCore = Color.Empty;
			ScrollAnnotationAlignment alignmentCore = ScrollAnnotationAlignment.Default;
			public ScrollAnnotationProperties(ScrollAnnotationType type, ScrollAnnotationsBehaviorProperties owner) {
				// For a single defined enum value, ToString gives the member name, which is used
				// as the property name in change notifications.
				name = type.ToString();
				this.owner = owner;
			}
			[Browsable(false)]
			public string Name { get { return name; } }
			[XtraEditors.DXCategory("Appearance")]
			[Description("")]
			public Color Color {
				get { return colorCore; }
				set {
					// An equal value returns early, so assigning the current color sends no
					// notification.
					if (colorCore == value)
						return;
					colorCore = value;
					owner.OnObjectChanged(Name);
				}
			}
			bool ShouldSerializeColor() { return !Color.IsEmpty; }
			void ResetColor() { Color = Color.Empty; }
			[DefaultValue(ScrollAnnotationAlignment.Default)]
			[XtraEditors.DXCategory("Appearance")]
			[Description("")]
			public ScrollAnnotationAlignment Alignment {
				get { return alignmentCore; }
				set {
					if (alignmentCore == value)
						return;
					alignmentCore = value;
					owner.OnObjectChanged(Name);
				}
			}
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public bool ShouldSerialize() { return !Color.IsEmpty || Alignment != ScrollAnnotationAlignment.Default; }
			/// <summary>
			/// Writes the fields directly and then notifies once, even when both were already at
			/// their defaults.
			/// </summary>
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public void Reset() {
				colorCore = Color.Empty;
				alignmentCore = ScrollAnnotationAlignment.Default;
				owner.OnObjectChanged(Name);
			}
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public sealed override string ToString() { return Controls.OptionsHelper.GetObjectText(this, false); }
		}
		readonly IDictionary<int, ScrollAnnotationProperties> annotationProperties;
		public ScrollAnnotationsBehaviorProperties() {
			// One entry per kind. NotSet has no entry, so GetColor and GetAlignment answer for it
			// without a lookup.
			annotationProperties = new Dictionary<int, ScrollAnnotationProperties>(2);
			annotationProperties.Add((int)ScrollAnnotationType.SearchResult, new ScrollAnnotationProperties(ScrollAnnotationType.SearchResult, this));
			annotationProperties.Add((int)ScrollAnnotationType.Selection, new ScrollAnnotationProperties(ScrollAnnotationType.Selection, this));
			annotationProperties.Add((int)ScrollAnnotationType.Focus, new ScrollAnnotationProperties(ScrollAnnotationType.Focus, this));
			annotationProperties.Add((int)ScrollAnnotationType.Checks, new ScrollAnnotationProperties(ScrollAnnotationType.Checks, this));
			annotationProperties.Add((int)ScrollAnnotationType.Errors, new ScrollAnnotationProperties(ScrollAnnotationType.Errors, this));
		}
		IEnumerable<ScrollAnnotationType> IScrollAnnotationsBehaviorProperties.GetTypes() { return GetTypesCore(Type); }
		Color IScrollAnnotationsBehaviorProperties.GetColor(ScrollAnnotationType type) {
			if (type == ScrollAnnotationType.NotSet)
				return Color.Empty;
			// Any other value that has no entry in the dictionary makes the indexer throw
			// KeyNotFoundException.
			return annotationProperties[(int)type].Color;
		}
		ScrollAnnotationAlignment IScrollAnnotationsBehaviorProperties.GetAlignment(ScrollAnnotationType type) {
			if (type == ScrollAnnotationType.NotSet)
				return ScrollAnnotationAlignment.Default;
			return annotationProperties[(int)type].Alignment;
		}
		/// <summary>
		/// Reads and writes go through the base value store. RefreshProperties.All makes a property
		/// grid refresh every property after a change.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[XtraEditors.DXCategory("Behavior")]
		[Description("")]
		[Editor("CYMENEX.Utils.Behavior.Design.ScrollAnnotationTypeEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
		public ScrollAnnotationType Type {
			get { return GetValue<ScrollAnnotationType>("Type"); }
			set { SetValueCore("Type", value); }
		}
		/// <summary>
		/// NotSet counts as the default, so Type is serialized only when a value has been chosen.
		/// </summary>
		bool ShouldSerializeType() { return Type != ScrollAnnotationType.NotSet; }
		void ResetType() { Reset("Type"); }
		/// <summary>
		/// The getter returns the live nested object, so edits made through it change this instance
		/// directly.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IScrollAnnotationProperties SearchResult { get { return annotationProperties[(int)ScrollAnnotationType.SearchResult]; } }
		bool ShouldSerializeSearchResult() { return annotationProperties[(int)ScrollAnnotationType.SearchResult].ShouldSerialize(); }
		void ResetSearchResult() { annotationProperties[(int)ScrollAnnotationType.SearchResult].Reset(); }
		[RefreshProperties(RefreshProperties.All)]
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IScrollAnnotationProperties Selection { get { return annotationProperties[(int)ScrollAnnotationType.Selection]; } }
		bool ShouldSerializeSelection() { return annotationProperties[(int)ScrollAnnotationType.Selection].ShouldSerialize(); }
		void ResetSelection() { annotationProperties[(int)ScrollAnnotationType.Selection].Reset(); }
		[RefreshProperties(RefreshProperties.All)]
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IScrollAnnotationProperties Focus { get { return annotationProperties[(int)ScrollAnnotationType.Focus]; } }
		bool ShouldSerializeFocus() { return annotationProperties[(int)ScrollAnnotationType.Focus].ShouldSerialize(); }
		void ResetFocus() { annotationProperties[(int)ScrollAnnotationType.Focus].Reset(); }
		[RefreshProperties(RefreshProperties.All)]
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IScrollAnnotationProperties Checks { get { return annotationProperties[(int)ScrollAnnotationType.Checks]; } }
		bool ShouldSerializeChecks() { return annotationProperties[(int)ScrollAnnotationType.Checks].ShouldSerialize(); }
		void ResetChecks() { annotationProperties[(int)ScrollAnnotationType.Checks].Reset(); }
		[RefreshProperties(RefreshProperties.All)]
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IScrollAnnotationProperties Errors { get { return annotationProperties[(int)ScrollAnnotationType.Errors]; } }
		bool ShouldSerializeErrors() { return annotationProperties[(int)ScrollAnnotationType.Errors].ShouldSerialize(); }
		void ResetErrors() { annotationProperties[(int)ScrollAnnotationType.Errors].Reset(); }
		/// <summary>
		/// Applies Type and the per-kind arrays between BeginUpdate and CancelUpdate. It takes the
		/// same three values that GetSerializerParameters produces.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Assign(ScrollAnnotationType type, Color[] colors, ScrollAnnotationAlignment[] alignments) {
			BeginUpdate();
			AssignAnnotationProperties(type, colors, alignments);
			CancelUpdate();
		}
		protected sealed override Base.IBaseProperties CloneCore() { return new ScrollAnnotationsBehaviorProperties(); }
		protected override void AssignCore(Base.IPropertiesProvider source) {
			base.AssignCore(source);
			var prov = source as ScrollAnnotationsBehaviorProperties;
			if (prov != null) {
				var colors = new List<Color>();
				var alignments = new List<ScrollAnnotationAlignment>();
				// Filtered by prov.Type, the same type the arrays are applied against below, so
				// the arrays line up by position.
				foreach (var annotationType in prov.GetTypesCore(prov.Type)) {
					var properties = prov.annotationProperties[(int)annotationType];
					colors.Add(properties.Color);
					alignments.Add(properties.Alignment);
				}
				// Kinds outside prov.Type are neither read nor written, so this instance keeps its
				// own values for them.
				AssignAnnotationProperties(prov.Type, colors.ToArray(), alignments.ToArray());
			}
		}
		void AssignAnnotationProperties(ScrollAnnotationType type, Color[] colors, ScrollAnnotationAlignment[] alignments) {
			// Type is set first. Kinds that type does not select keep their current color and
			// alignment.
			Type = type;
			int i = 0;
			foreach (var annotationType in GetTypesCore(type)) {
				var properties = annotationProperties[(int)annotationType];
				// Example: with two selected kinds and a one-element colors array, the first kind
				// gets colors[0] and the second gets Color.Empty. A missing alignment is cast from
				// -1.
				properties.Color = i < colors.Length ? colors[i] : Color.Empty;
				properties.Alignment = (ScrollAnnotationAlignment)(i < alignments.Length ? (int)alignments[i] : -1);
				i++;
			}
		}
		/// <summary>
		/// Color and alignment are emitted only for kinds selected by Type, in GetTypesCore order,
		/// so the arrays line up with Assign's parameters.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal sealed override object[] GetSerializerParameters() {
			var colors = new List<Color>();
			var alignments = new List<ScrollAnnotationAlignment>();
			foreach (var annotationType in GetTypesCore(Type)) {
				var properties = annotationProperties[(int)annotationType];
				colors.Add(properties.Color);
				alignments.Add(properties.Alignment);
			}
			return new object[] { Type, colors.ToArray(), alignments.ToArray() };
		}
		/// <summary>
		/// Unlike serialization, reset clears all five kinds, including those Type does not select.
		/// Each nested Reset sends its own notification.
		/// </summary>
		protected sealed override void ResetCore() {
			Reset("Type");
			foreach (var pair in annotationProperties)
				pair.Value.Reset();
		}
		protected sealed override bool ShouldSerializeCore() {
			// A chosen Type alone is enough. Otherwise, only a selected kind with non-default
			// values forces serialization.
			if (ShouldSerializeType())
				return true;
			foreach (var annotationType in GetTypesCore(Type)) {
				if (annotationProperties[(int)annotationType].ShouldSerialize())
					return true;
			}
			return false;
		}
		IEnumerable<ScrollAnnotationType> GetTypesCore(ScrollAnnotationType type) {
			// Yields each value whose bits are all contained in type. Example: for type = A | B,
			// with A and B single flags, A and B are yielded in ascending order and every other
			// value is skipped.
			for (int i = 1; i < AllTypes.Length; i++)
				if ((type & AllTypes[i]) == AllTypes[i])
					yield return AllTypes[i];
		}
	}
}
