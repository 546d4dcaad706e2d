/*
 * Holds the named appearance objects a scheduler view uses for its tabs, appointments, navigation
 * buttons, resource header captions and "more" buttons, on top of the header appearances it
 * inherits. CreateAppearances fills every property through CreateAppearance, passing a string
 * equal to the property name, and the private setters mean nothing else in the class reassigns
 * them. Private ShouldSerialize and Reset methods follow the component-model naming pattern, so
 * designers can ask whether a property differs from its default and restore it. Dispose runs the
 * base cleanup before raising the internal Disposed event.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.XtraScheduler {
	#region BaseViewAppearance
	public class BaseViewAppearance: BaseHeaderAppearance {
		#region Tabs
		/// <summary>
		/// The tab properties carry XtraSerializableProperty with Content visibility as well as the
		/// designer attribute, so both serializers store the members of the appearance object
		/// rather than replacing the reference; the properties further down carry only the designer
		/// attribute.
		/// </summary>
		[
		Description(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content)
		]
		public AppearanceObject TabArea { get; private set; }
		[
		Description(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content)
		]
		public AppearanceObject TabHeader { get; private set; }
		/// <summary>
		/// TabAreaButton and TabHeaderButton are internal, yet keep the same serialization
		/// attributes and ShouldSerialize/Reset pair as the public tab properties.
		/// </summary>
		[
		Description(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content)
		]
		internal AppearanceObject TabAreaButton { get; private set; }
		[
		Description(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content)
		]
		internal AppearanceObject TabHeaderButton { get; private set; }
		#endregion
		[Description("Gets the appearance settings used to paint an appointment within the View."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Appointment { get; private set; }
		[Description("Provides access to an object that specifies the appearance settings for the Navigation button."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject NavigationButton { get; private set; }
		[Description("Provides access to an object that specifies the appearance settings for the disabled Navigation button."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject NavigationButtonDisabled { get; private set; }
		[Description("Gets the appearance settings used to paint resource headers."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ResourceHeaderCaption { get; private set; }
		[Description("Gets the appearance settings used to paint the horizontal line under the resource header."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject ResourceHeaderCaptionLine { get; private set; }
		[Description(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject MoreButton { get; private set; }
		[Description(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject MoreButtonHovered { get; private set; }
		/// <summary>
		/// Internal code can subscribe to learn when this instance has been disposed; handlers
		/// receive this object and EventArgs.Empty.
		/// </summary>
		internal event EventHandler Disposed;
		public override void Dispose() {
			base.Dispose();
			// The null check skips raising when no handler is attached; because base.Dispose runs
			// first, handlers see an object whose base cleanup has already finished.
			if(Disposed != null)
				Disposed(this, EventArgs.Empty);
		}
		protected override void CreateAppearances() {
			// Base appearances are created first, then this class adds its own; each
			// CreateAppearance result goes into a property whose private setter is assigned only
			// here.
			base.CreateAppearances();
			this.Appointment = CreateAppearance("Appointment");
			this.NavigationButton = CreateAppearance("NavigationButton");
			this.NavigationButtonDisabled = CreateAppearance("NavigationButtonDisabled");
			this.ResourceHeaderCaption = CreateAppearance("ResourceHeaderCaption");
			this.ResourceHeaderCaptionLine = CreateAppearance("ResourceHeaderCaptionLine");
			this.TabArea = CreateAppearance("TabArea");
			this.TabHeader = CreateAppearance("TabHeader");
			this.TabAreaButton = CreateAppearance("TabAreaButton");
			this.TabHeaderButton = CreateAppearance("TabHeaderButton");
			this.MoreButton = CreateAppearance("MoreButton");
			this.MoreButtonHovered = CreateAppearance("MoreButtonHovered");
		}
		/// <summary>
		/// Designer and property-grid tooling find these private methods through reflection by the
		/// ShouldSerializeX and ResetX naming convention; each one forwards to the matching
		/// appearance object's own ShouldSerialize or Reset, so a property is written out only when
		/// that object reports a change.
		/// </summary>
		private bool ShouldSerializeTabArea() { return TabArea.ShouldSerialize(); }
		private void ResetTabArea() { TabArea.Reset(); }
		private bool ShouldSerializeTabHeader() { return TabHeader.ShouldSerialize(); }
		private void ResetTabHeader() { TabHeader.Reset(); }
		private bool ShouldSerializeTabAreaButton() { return TabAreaButton.ShouldSerialize(); }
		private void ResetTabAreaButton() { TabAreaButton.Reset(); }
		private bool ShouldSerializeTabHeaderButton() { return TabHeaderButton.ShouldSerialize(); }
		private void ResetTabHeaderButton() { TabHeaderButton.Reset(); }
		private bool ShouldSerializeAppointment() { return Appointment.ShouldSerialize(); }
		private void ResetAppointment() { Appointment.Reset(); }
		private bool ShouldSerializeNavigationButton() { return NavigationButton.ShouldSerialize(); }
		private void ResetNavigationButton() { NavigationButton.Reset(); }
		private bool ShouldSerializeNavigationButtonDisabled() { return NavigationButtonDisabled.ShouldSerialize(); }
		private void ResetNavigationButtonDisabled() { NavigationButtonDisabled.Reset(); }
		private bool ShouldSerializeResourceHeaderCaption() { return ResourceHeaderCaption.ShouldSerialize(); }
		private void ResetResourceHeaderCaption() { ResourceHeaderCaption.Reset(); }
		private bool ShouldSerializeResourceHeaderCaptionLine() { return ResourceHeaderCaptionLine.ShouldSerialize(); }
		private void ResetResourceHeaderCaptionLine() { ResourceHeaderCaptionLine.Reset(); }
	}
	#endregion
}
