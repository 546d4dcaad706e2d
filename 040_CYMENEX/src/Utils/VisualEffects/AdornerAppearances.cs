/*
 * Defines the named appearance sets that adorner elements use: badges get one, guides get a layer
 * plus element states, a single guide gets four interaction states, and validation hints get three
 * validity states. Each set overrides CreateAppearances to build its AppearanceObjects through
 * CreateAppearance and keep them in fields, then exposes them as getter-only properties. Paired
 * private ResetX and ShouldSerializeX methods follow the WinForms designer naming convention, so
 * each property is reset or written to code according to what its AppearanceObject reports.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects{
	/// <summary>
	/// Adds nothing to BadgeAppearances; it exposes the same single Normal appearance under a
	/// second type name.
	/// </summary>
	public class BadgesAppearances : BadgeAppearances {
	}
	public class BadgeAppearances : AdornerAppearanceCollection {
		AppearanceObject normalCore;
		/// <summary>
		/// The fields are assigned only here, so the getters below return null until
		/// CreateAppearances has run, and the Reset and ShouldSerialize helpers need it to have run
		/// first because they call through the properties.
		/// </summary>
		protected override void CreateAppearances() {
			this.normalCore = CreateAppearance("Normal");
		}

		#region Normal
		/// <summary>
		/// Content visibility makes the designer serialize the settings inside the AppearanceObject
		/// rather than assign a new object, which fits a property with no setter.
		/// </summary>
		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Normal { get { return normalCore; } }
		void ResetNormal() { Normal.Reset(); }
		/// <summary>
		/// Delegates to the appearance, so Normal is written out only when the AppearanceObject's
		/// own ShouldSerialize returns true.
		/// </summary>
		bool ShouldSerializeNormal() { return Normal.ShouldSerialize(); }
		#endregion
	}
	/// <summary>
	/// Holds five appearances: one for the guide layer and one per element state (normal, hovered,
	/// pressed, selected).
	/// </summary>
	public class GuidesAppearances : AdornerAppearanceCollection {
		AppearanceObject layerCore;
		AppearanceObject elementNormalCore;
		AppearanceObject elementHoveredCore;
		AppearanceObject elementPressedCore;
		AppearanceObject elementSelectedCore;
		protected override void CreateAppearances() {
			this.layerCore = CreateAppearance("Layer");
			this.elementNormalCore = CreateAppearance("ElementNormal");
			this.elementHoveredCore = CreateAppearance("ElementHovered");
			this.elementPressedCore = CreateAppearance("ElementPressed");
			this.elementSelectedCore = CreateAppearance("ElementSelected");
		}

		#region Layer
		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Layer { get { return layerCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ElementNormal { get { return elementNormalCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ElementHovered { get { return elementHoveredCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ElementPressed { get { return elementPressedCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ElementSelected { get { return elementSelectedCore; } }
		/// <summary>
		/// Each Reset/ShouldSerialize pair is matched to its property purely by name, so renaming a
		/// property without renaming its pair stops the designer from finding that pair.
		/// </summary>
		void ResetLayer() { Layer.Reset(); }
		void ResetElementNormal() { ElementNormal.Reset(); }
		void ResetElementHovered() { ElementHovered.Reset(); }
		void ResetElementPressed() { ElementPressed.Reset(); }
		void ResetElementSelected() { ElementSelected.Reset(); }
		bool ShouldSerializeLayer() { return Layer.ShouldSerialize(); }
		bool ShouldSerializeElementNormal() { return ElementNormal.ShouldSerialize(); }
		bool ShouldSerializeElementHovered() { return ElementHovered.ShouldSerialize(); }
		bool ShouldSerializeElementPressed() { return ElementPressed.ShouldSerialize(); }
		bool ShouldSerializeElementSelected() { return ElementSelected.ShouldSerialize(); }
		#endregion
	}
	/// <summary>
	/// Same four interaction states as the Element appearances of GuidesAppearances, but without a
	/// layer appearance.
	/// </summary>
	public class GuideAppearances : AdornerAppearanceCollection {
		AppearanceObject normalCore;
		AppearanceObject hoveredCore;
		AppearanceObject pressedCore;
		AppearanceObject selectedCore;
		protected override void CreateAppearances() {
			this.normalCore = CreateAppearance("Normal");
			this.hoveredCore = CreateAppearance("Hovered");
			this.pressedCore = CreateAppearance("Pressed");
			this.selectedCore = CreateAppearance("Selected");
		}

		#region Normal
		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Normal { get { return normalCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Hovered { get { return hoveredCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Pressed { get { return pressedCore; } }

		[Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Selected { get { return selectedCore; } }
		void ResetNormal() { Normal.Reset(); }
		void ResetHovered() { Hovered.Reset(); }
		void ResetPressed() { Pressed.Reset(); }
		void ResetSelected() { Selected.Reset(); }
		bool ShouldSerializeNormal() { return Normal.ShouldSerialize(); }
		bool ShouldSerializeHovered() { return Hovered.ShouldSerialize(); }
		bool ShouldSerializePressed() { return Pressed.ShouldSerialize(); }
		bool ShouldSerializeSelected() { return Selected.ShouldSerialize(); }
		#endregion
	}
	/// <summary>
	/// Adds nothing; exposes the three validity-state appearances of ValidationHintAppearances
	/// under a plural type name.
	/// </summary>
	public class ValidationHintsAppearances : ValidationHintAppearances {
	}
	public class ValidationHintAppearances : AdornerAppearanceCollection {
		AppearanceObject invalidStateCore;
		AppearanceObject validStateCore;
		AppearanceObject indeterminateStateCore;
		/// <summary>
		/// The three names match the Invalid, Valid and Indeterminate values of ValidationHintState
		/// used by ValidationHint.
		/// </summary>
		protected override void CreateAppearances() {
			this.invalidStateCore = CreateAppearance("InvalidState");
			this.validStateCore = CreateAppearance("ValidState");
			this.indeterminateStateCore = CreateAppearance("IndeterminateState");
		}
		#region InvalidState
		[Description("Provides access to appearance settings used by a ValidationHint when its target control is in the invalid state."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject InvalidState { get { return invalidStateCore; } }
		#endregion #InvalidState
		#region ValidState
		[Description("Provides access to appearance settings used by a ValidationHint when its target control is in the valid state."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ValidState { get { return validStateCore; } }
		#endregion #ValidState
		#region IndeterminateState
		[Description("Provides access to appearance settings used by a ValidationHint when its target control is in the indeterminate state."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject IndeterminateState { get { return indeterminateStateCore; } }
		#endregion #IndeterminateState
		/// <summary>
		/// These pairs are listed in a different order than the properties, which does not matter
		/// because the designer looks them up by name.
		/// </summary>
		void ResetValidState() { ValidState.Reset(); }
		void ResetInvalidState() { InvalidState.Reset(); }
		void ResetIndeterminateState() { IndeterminateState.Reset(); }
		bool ShouldSerializeValidState() { return ValidState.ShouldSerialize(); }
		bool ShouldSerializeInvalidState() { return InvalidState.ShouldSerialize(); }
		bool ShouldSerializeIndeterminateState() { return IndeterminateState.ShouldSerialize(); }
	}
}
