/*
 * Holds a fill color, border color and border thickness for an SVG image item or box, kept in the
 * base class's named-property store and able to inherit from a parent appearance. Reading with
 * inheritance falls back to the parent chain for any property this instance has not specified. A
 * set raises PropertyChanged for the property name and, when the effective value changes, also for
 * the "Actual"-prefixed name. SetParent subscribes a child to its parent, so parent "Actual"
 * notifications travel down to children that do not override the property. Control resolves the
 * owning box so that notifications and bulk assignment are wrapped in BeginUpdate/EndUpdate.
 */
using CYMENEX.Utils.Colors;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;

namespace CYMENEX.XtraEditors {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DesignerSerializer("CYMENEX.Utils.Design.DXSkinColorsCodeDomSerializer, CYMENEX.Design, Culture=neutral", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	public class SvgImageItemAppearance : SvgImageBoxBaseOptions, INotifyPropertyChanged, ISupportDXSkinColorsSerialization, ISupportDXSkinColorsProvider {
		/// <summary>
		/// Only SetParent changes this field, so each subscription to a parent's PropertyChanged is
		/// paired with an unsubscription.
		/// </summary>
		SvgImageItemAppearance parentAppearance;
		/// <summary>
		/// Prefix marking effective-value notifications, for example "ActualFillColor".
		/// </summary>
		const string ActualPropertyPrefix = "Actual";
		/// <summary>
		/// An SvgImageItem or an SvgImageBox, as passed by the public constructors; Owner and
		/// Control cast it back.
		/// </summary>
		object owner;
		#region Fields
		/// <summary>
		/// These defaults are registered first and are what the Reset methods restore.
		/// </summary>
		internal SvgImageItemAppearance(object owner) {
			this.owner = owner;
			InitPropertyDefaultValue<Color>(nameof(FillColor), Color.Empty);
			InitPropertyDefaultValue<Color>(nameof(BorderColor), Color.Empty);
			InitPropertyDefaultValue<float>(nameof(BorderThickness), -1f);
		}
		public SvgImageItemAppearance(SvgImageItem owner) : this(owner as object) { }
		public SvgImageItemAppearance(SvgImageBox owner) : this(owner as object) { }
		public void Assign(SvgImageItemAppearance appearance) {
			Assign(appearance, false);
		}
		/// <summary>
		/// The method copies every property name known to both appearances through
		/// SetPropertyValue, so values that did not change raise nothing. When assignActualValues
		/// is set, the source is read with inheritance, so the target receives the source's
		/// effective values. The optional converter can rewrite each value before it is stored.
		/// </summary>
		internal void Assign(SvgImageItemAppearance appearance, bool assignActualValues = false, Func<SvgImageItemAppearance, string, object, object> converter = null) {
			Control?.BeginUpdate();
			string[] propertyNames = GetPropertyNames();
			string[] targetPropertyNames = appearance.GetPropertyNames();
			string[] conssistPropertyNames = propertyNames.Intersect(targetPropertyNames).ToArray();
			foreach(string propertyName in conssistPropertyNames) {
				object value = appearance.GetPropertyValue<object>(propertyName, assignActualValues);
				if(converter != null) {
					value = converter(this, propertyName, value);
				}
				SetPropertyValue(propertyName, value);
			}
			Control?.EndUpdate();
		}
		/// <summary>
		/// The old parent is detached before the swap, so an appearance listens to at most one
		/// parent; passing null detaches it entirely.
		/// </summary>
		internal void SetParent(SvgImageItemAppearance parentAppearance) {
			if(this.parentAppearance != null) {
				this.parentAppearance.PropertyChanged -= OnParentAppearanceChanged;
			}
			this.parentAppearance = parentAppearance;
			if(this.parentAppearance != null) {
				this.parentAppearance.PropertyChanged += OnParentAppearanceChanged;
			}
		}
		/// <summary>
		/// For example, a parent raises "ActualBorderColor". If this instance has not specified
		/// BorderColor, it re-raises that name, which reaches its own children in turn; a value
		/// specified here hides the parent's change.
		/// </summary>
		void OnParentAppearanceChanged(object sender, PropertyChangedEventArgs ea) {
			if(CheckIsActualProperty(ea.PropertyName) && !CheckPropertyIsSpecified(GetActualPropertyBaseName(ea.PropertyName))) {
				RaisePropertyChanged(ea.PropertyName);
			}
		}
		#endregion Fields
		#region Properties
		[Description("Gets or sets a custom background color applied to an image item."), Localizable(true)]
		[DXDisplayName(typeof(CYMENEX.Utils.ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.SvgImageItemAppearance.FillColor")]
		[TypeConverter(typeof(DXSkinColorConverter))]
		[Editor("CYMENEX.Utils.Design.DXIconSkinColorEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public Color FillColor {
			get { return GetPropertyValue<Color>(nameof(FillColor)); }
			set { SetPropertyValue(nameof(FillColor), value); }
		}
		/// <summary>
		/// The designer serializes only specified values, and Reset writes the registered default
		/// through the setter so that notifications still fire.
		/// </summary>
		bool ShouldSerializeFillColor() { return CheckPropertyIsSpecified(nameof(FillColor)); }
		void ResetFillColor() { FillColor = GetPropertyDefaultValue<Color>(nameof(FillColor)); }

		[Description("Gets or sets a custom border color applied to an image item."), Localizable(true)]
		[DXDisplayName(typeof(CYMENEX.Utils.ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.SvgImageItemAppearance.BorderColor")]
		[Editor("CYMENEX.Utils.Design.DXIconSkinColorEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		[TypeConverter(typeof(DXSkinColorConverter))]
		public Color BorderColor {
			get { return GetPropertyValue<Color>(nameof(BorderColor)); }
			set { SetPropertyValue(nameof(BorderColor), value); }
		}
		bool ShouldSerializeBorderColor() { return CheckPropertyIsSpecified(nameof(BorderColor)); }
		void ResetBorderColor() { BorderColor = GetPropertyDefaultValue<Color>(nameof(BorderColor)); }

		[Description("Gets or sets the custom border’s thickness, in pixels. When the image is scaled based on the SvgImageBox.SizeMode setting, the custom borders are scaled as well."), Localizable(true)]
		[DXDisplayName(typeof(CYMENEX.Utils.ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.SvgImageItemAppearance.BorderThickness")]
		public float BorderThickness {
			get { return GetPropertyValue<float>(nameof(BorderThickness)); }
			set { SetPropertyValue(nameof(BorderThickness), value); }
		}
		bool ShouldSerializeBorderThickness() { return CheckPropertyIsSpecified(nameof(BorderThickness)); }
		void ResetBorderThickness() { BorderThickness = GetPropertyDefaultValue<float>(nameof(BorderThickness)); }

		/// <summary>
		/// This is null when the owner is an SvgImageBox.
		/// </summary>
		protected SvgImageItem Owner { get { return owner as SvgImageItem; } }
		protected override SvgImageBox Control {
			get {
				if(owner == null) { return null; }
				// An item owner yields the item's box; otherwise the owner itself is used if it is
				// a box.
				return Owner?.Control ?? owner as SvgImageBox;
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Throws on a null name.
		/// </summary>
		internal static bool CheckIsActualProperty(string propertyName) {
			return propertyName.StartsWith(ActualPropertyPrefix);
		}
		/// <summary>
		/// Strips the prefix by length, so "ActualFillColor" becomes "FillColor"; callers check
		/// CheckIsActualProperty first.
		/// </summary>
		internal static string GetActualPropertyBaseName(string actualPropertyName) {
			return actualPropertyName.Substring(ActualPropertyPrefix.Length);
		}
		#endregion Methods

		#region InteritablePropertyImplementation
		/// <summary>
		/// Plain reads ignore the parent, so the public getters return this instance's own store
		/// rather than inherited values.
		/// </summary>
		protected internal override T GetPropertyValue<T>(string propertyName) {
			return GetPropertyValue<T>(propertyName, false);
		}
		/// <summary>
		/// With inherit set, an unspecified property is read from the parent recursively, so the
		/// nearest ancestor that specifies it wins. For example, a child without FillColor whose
		/// parent has Red returns Red.
		/// </summary>
		protected internal T GetPropertyValue<T>(string propertyName, bool inherit) {
			if(inherit && parentAppearance != null) {
				bool temp = CheckPropertyIsSpecified(propertyName);
				if(!temp) {
					return parentAppearance.GetPropertyValue<T>(propertyName, inherit);
				}
			}
			return base.GetPropertyValue<T>(propertyName);
		}
		/// <summary>
		/// The old effective value is captured before storing. If the parent's BorderThickness is 2
		/// and the child is unspecified, setting the child to 2 raises "BorderThickness" but not
		/// "ActualBorderThickness", because the visible value stays 2.
		/// </summary>
		protected internal override void SetPropertyValue<T>(string propertyName, T value) {
			if(Equals(GetPropertyValue<T>(propertyName), value)) { return; }
			var oldActualValue = GetPropertyValue<T>(propertyName, true);
			SetPropertyValueCore<T>(propertyName, value);
			RaisePropertyChanged(propertyName);
			if(!Equals(oldActualValue, value)) {
				var svgImageBox = Control;
				svgImageBox?.BeginUpdate();
				RaisePropertyChanged(ActualPropertyPrefix + propertyName);
				svgImageBox?.EndUpdate();
			}
		}
		#endregion InteritablePropertyImplementation

		#region ISupportDXSkinColorsSerialization
		/// <summary>
		/// Prefers an owner that supplies skin colors itself, and otherwise uses the owning item's
		/// box.
		/// </summary>
		ISupportDXSkinColors ISupportDXSkinColorsProvider.Component {
			get { return (owner as ISupportDXSkinColors) ?? (owner as SvgImageItem)?.Control; }
		}
		bool ISupportDXSkinColorsSerialization.ShouldSerialize {
			get { return true; }
		}
		string[] ISupportDXSkinColorsSerialization.SuppressedLocalizableProperties {
			get { return new[] { nameof(FillColor), nameof(BorderColor) }; }
		}
		#endregion
	}
}
