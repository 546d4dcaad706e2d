/*
 * Holds an HTML template and its CSS styles as a designer component. Property setters go through
 * SetValue, which ignores equal values, brackets the change with the designer's change service in
 * design mode, recomputes the key from Template and Styles, and raises PropertyChanged. Set,
 * Assign and the copy constructor write the backing fields directly, so they skip the designer
 * notifications. GetKey exposes the combined hash, so callers can tell whether the template
 * content changed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using CYMENEX.Utils.Editors;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.Html
{
	[DesignerSerializer("CYMENEX.Utils.Design.HtmlTemplateCodeDomSerializer, CYMENEX.Design, Culture=neutral",
		"System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class HtmlTemplate : Component, INotifyPropertyChanged, ISupportDxHtmlContent {
		/// <summary>
		/// Key for the PropertyChanged handlers stored in the component's Events list.
		/// </summary>
		private static readonly object propertyChanged = new object();

		public HtmlTemplate() : this(string.Empty, string.Empty) { }

		string nameCore;
		string stylesCore = string.Empty;
		string templateCore = string.Empty;

		object tag;
		Type previewType;
		int hashCodeCore;

		/// <summary>
		/// Both setters run before the hash is computed again; with no site yet, no designer
		/// service is contacted.
		/// </summary>
		public HtmlTemplate(string template, string styles){
			Template = template;
			Styles = styles;
			CalcHashCode();
			this.nameCore = "";
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public HtmlTemplate(HtmlTemplate source) {
			this.stylesCore = source.stylesCore;
			this.templateCore = source.templateCore;
			this.hashCodeCore = source.hashCodeCore;
		}

		[
		Description("Gets or sets the template’s CSS code that specifies the appearance settings, size, padding, and layout options of UI elements."),
		Category("Data"),
		DefaultValue(""),
		Localizable(true)]
		public string Styles {
			get { return stylesCore; }
			set {
				if(value == null) value = string.Empty;
				SetValue(ref stylesCore, value, "Styles");
			}
		}

		[
		Description("Gets or sets the template’s HTML markup used to build a control’s UI."),
		Category("Data"),
		DefaultValue(""),
		Localizable(true)]
		public string Template {
		 	get { return templateCore; }
			set {
				if(value == null) value = string.Empty;
				SetValue(ref templateCore, value, "Template"); 
			}
		}

		[
		DefaultValue(""),
		Browsable(false)]
		public virtual string Name {
			get {
				// While the template is sited, the site's name takes precedence and is copied into
				// nameCore on each read.
				if(Site != null)
					nameCore = Site.Name;
				return nameCore;
			}
			set {
				if(value == null) value = string.Empty;
				if(Site != null) {
					RaiseComponentChanging();
					Site.Name = value;
					// Read back so that nameCore matches the name the site now holds.
					nameCore = Site.Name;
					RaiseComponentChanged();
				}
				else
					nameCore = value;
			}
		}

		[
		Description("Gets or sets an object that stores custom data."),
		Category("Data"),
		DefaultValue(null),
		Editor(typeof(UIObjectEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(ObjectEditorTypeConverter))]
		public object Tag
		{
			get { return tag; }
			set { SetValue(ref tag, value, nameof(Tag)); }
		}

		[
		DefaultValue(null),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
		public Type PreviewType
		{
			get { return previewType; }
			set
			{
				if(previewType == value)
					return;
				SetValue(ref previewType, value, nameof(PreviewType));
			}
		}

		public HtmlTemplate Clone() {
			return new HtmlTemplate(this);
		}
		
		public void Assign(HtmlTemplate source) {
			this.stylesCore = source.stylesCore;
			this.templateCore = source.templateCore;
			this.hashCodeCore = source.hashCodeCore;
			this.nameCore = source.Name;
			this.tag = source.Tag;
			this.previewType = source.PreviewType;
			// An empty property name tells listeners that all properties may have changed.
			this.RaisePropertyChanged(string.Empty);
		}

		public void Set(string template, string styles){
			styles = styles ?? string.Empty;
			template = template ?? string.Empty;

			// Equal content after null-to-empty normalisation is a no-op, so Set(null, null) on an
			// empty template raises nothing.
			if(styles == stylesCore && template == templateCore) return;

			stylesCore = styles;
			templateCore = template;
			CalcHashCode();
			RaisePropertyChanged(string.Empty);
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty {
			get { return string.IsNullOrEmpty(Template); }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShouldSerialize() {
			// True when either string is non-empty, so a template that has only styles is still
			// serialized.
			return !string.IsNullOrEmpty(Styles) || !string.IsNullOrEmpty(Template);
		}

		[Browsable(false)]
		public int GetKey() {
			return hashCodeCore;
		}

		/// <summary>
		/// Only Template and Styles feed the key, so two templates built from the same markup and
		/// CSS get equal keys.
		/// </summary>
		void CalcHashCode() {
			hashCodeCore =
				HashCodeHelper.Calculate(
					(Template ?? string.Empty).GetHashCode(),
					(Styles ?? string.Empty).GetHashCode());
		}

		[
		Description("Fires when the HtmlTemplate.Template or HtmlTemplate.Styles property is changed."),
		DXCategory("Property Changed")
		]
		public event PropertyChangedEventHandler PropertyChanged {
			add { this.Events.AddHandler(propertyChanged, value); }
			remove { this.Events.RemoveHandler(propertyChanged, value); }
		}

		protected void SetValue<T>(ref T field, T value, string propertyName)
		{
			// object.Equals compares strings by value, so assigning the same text raises no
			// events.
			if (object.Equals(field, value)) return;

			RaiseComponentChanging();
			field = value;
			// Recomputed on every change, including Tag and PreviewType, which leave the key
			// unchanged.
			CalcHashCode();
			RaiseComponentChanged();
			RaisePropertyChanged(propertyName);
		}

		void RaiseComponentChanging() {
			// Outside design mode no change service is informed.
			if(!DesignMode) return;
			IComponentChangeService svc = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(svc != null)
				svc.OnComponentChanging(this, null);
		}

		void RaiseComponentChanged() {
			if(!DesignMode) return;
			IComponentChangeService svc = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(svc != null)
				svc.OnComponentChanged(this, null, null, null);
		}

		void RaisePropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = this.Events[propertyChanged] as PropertyChangedEventHandler;
			if(handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
