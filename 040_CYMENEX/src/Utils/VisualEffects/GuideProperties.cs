/*
 * Stores the guide settings shared by every guide of an adorner manager: the shortcut that shows
 * guides and the look, position and behaviour of their flyout panels. The constructor registers a
 * default for each key, and every property reads and writes the value bag by that same string key
 * through GetValue and SetValueCore. Properties whose type has an Empty value rely on paired
 * ShouldSerialize and Reset methods, while the rest use DefaultValue attributes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects {
	public class GuideProperties : AdornerElementProperties {
		/// <summary>
		/// The keys and defaults here must match the property getters and the DefaultValue
		/// attributes below; for example FlyoutBorderThickness defaults to 1 in both places, and
		/// changing only one would make the designer's written-or-skipped decision disagree with
		/// the actual default.
		/// </summary>
		public GuideProperties()
			: base() {
			SetDefaultValueCore("FlyoutBorderColor", Color.Empty);
			SetDefaultValueCore("FlyoutBorderThickness", 1);
			SetDefaultValueCore("FlyoutBackColor", Color.Empty);
			SetDefaultValueCore("FlyoutLocation", GuideFlyoutLocation.Default);
			SetDefaultValueCore("FlyoutOffset", Point.Empty);
			SetDefaultValueCore("FlyoutOpacity", 1.0);
			SetDefaultValueCore("KeepFlyoutWithinScreenBounds", true);
			SetDefaultValueCore("AllowFlyoutPanel", true);
			SetDefaultValueCore("ShowGuidesShortcut", KeyShortcut.Empty);
		}
		#region ShowGuidesShortcut
		[Editor("CYMENEX.XtraEditors.Design.EditorButtonShortcutEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor))]
		[Description("Gets or sets a keyboard shortcut that can be pressed at runtime to display guides."), DXCategory("Behavior")]
		public KeyShortcut ShowGuidesShortcut {
			get { return GetValue<KeyShortcut>("ShowGuidesShortcut"); }
			set { SetValueCore("ShowGuidesShortcut", value); }
		}
		/// <summary>
		/// Serialized only when a shortcut is set; Reset puts back KeyShortcut.Empty, the same
		/// value the constructor registers.
		/// </summary>
		bool ShouldSerializeShowGuidesShortcut() { return ShowGuidesShortcut != KeyShortcut.Empty; }
		void ResetShowGuidesShortcut() { SetValueCore("ShowGuidesShortcut", KeyShortcut.Empty); }
		#endregion #ShowGuidesShortcut
		#region AllowFlyoutPanel
		[DefaultValue(true)]
		[Description("Gets or sets whether any guide owned by this Adorner UI Manager can display flyout panels."), DXCategory("Behavior")]
		public bool AllowFlyoutPanel {
			get { return GetValue<bool>("AllowFlyoutPanel"); }
			set { SetValueCore("AllowFlyoutPanel", value); }
		}
		#endregion #AllowFlyoutPanel
		#region FlyoutBorderColor
		[Description("Gets or sets the flyout panel border color for any guide owned by this Adorner UI Manager."), DXCategory("Appearance")]
		public Color FlyoutBorderColor {
			get { return GetValue<Color>("FlyoutBorderColor"); }
			set { SetValueCore("FlyoutBorderColor", value); }
		}
		/// <summary>
		/// Only a non-empty color is written; Reset restores Color.Empty, the constructor default.
		/// </summary>
		bool ShouldSerializeFlyoutBorderColor() { return !FlyoutBorderColor.IsEmpty; }
		void ResetFlyoutBorderColor() { SetValueCore("FlyoutBorderColor", Color.Empty); }
		#endregion #FlyoutBorderColor
		#region FlyoutBorderThickness
		[Description("Gets or sets the border thickness of all flyout panels displayed by adorner guides."), DXCategory("Appearance")]
		[DefaultValue(1)]
		public int FlyoutBorderThickness {
			get { return GetValue<int>("FlyoutBorderThickness"); }
			set { SetValueCore("FlyoutBorderThickness", value); }
		}
		#endregion #FlyoutBorderThickness
		#region FlyoutBackColor
		[Description("Gets or sets the background flyout panel color for any guide owned by this Adorner UI Manager."), DXCategory("Appearance")]
		public Color FlyoutBackColor {
			get { return GetValue<Color>("FlyoutBackColor"); }
			set { SetValueCore("FlyoutBackColor", value); }
		}
		bool ShouldSerializeFlyoutBackColor() { return !FlyoutBackColor.IsEmpty; }
		void ResetFlyoutBackColor() { SetValueCore("FlyoutBackColor", Color.Empty); }
		#endregion #FlyoutBackColor
		#region FlyoutLocation
		/// <summary>
		/// An enum default can sit in an attribute, so no ShouldSerialize/Reset pair is needed
		/// here.
		/// </summary>
		[DefaultValue(GuideFlyoutLocation.Default)]
		[Description("Gets or sets the flyout panel relative position for any guide owned by this Adorner UI Manager."), DXCategory("Layout")]
		public GuideFlyoutLocation FlyoutLocation {
			get { return GetValue<GuideFlyoutLocation>("FlyoutLocation"); }
			set { SetValueCore("FlyoutLocation", value); }
		}
		#endregion #FlyoutLocation
		#region FlyoutOffset
		[Description("Gets or sets the offset for all flyout panels displayed by adorner guides."), DXCategory("Layout")]
		public Point FlyoutOffset {
			get { return GetValue<Point>("FlyoutOffset"); }
			set { SetValueCore("FlyoutOffset", value); }
		}
		/// <summary>
		/// Point.Empty is (0,0), so an offset of exactly (0,0) is not serialized while (0,5) is.
		/// </summary>
		bool ShouldSerializeFlyoutOffset() { return !FlyoutOffset.IsEmpty; }
		void ResetFlyoutOffset() { SetValueCore("FlyoutOffset", Point.Empty); }
		#endregion #FlyoutOffset
		#region KeepFlyoutWithinScreenBounds
		[DefaultValue(true)]
		[Description("Specifies whether guide flyouts should always stay within the current screen bounds."), DXCategory("Behavior")]
		public bool KeepFlyoutWithinScreenBounds {
			get { return GetValue<bool>("KeepFlyoutWithinScreenBounds"); }
			set { SetValueCore("KeepFlyoutWithinScreenBounds", value); }
		}
		#endregion #KeepFlyoutWithinScreenBounds
		#region FlyoutOpacity
		/// <summary>
		/// OpacityConverter shows the stored fraction as a percentage in the property grid, so the
		/// default 1.0 appears as 100%.
		/// </summary>
		[DefaultValue(1.0), TypeConverter(typeof(OpacityConverter))]
		[Description("Gets or sets the flyout panel opacity for any guide owned by this Adorner UI Manager."), DXCategory("Behavior")]
		public double FlyoutOpacity {
			get { return GetValue<double>("FlyoutOpacity"); }
			set { SetValueCore("FlyoutOpacity", value); }
		}
		#endregion #FlyoutOpacity
		/// <summary>
		/// Returns a fresh instance carrying only the constructor defaults; no current values are
		/// copied in this method.
		/// </summary>
		protected override IBaseProperties CloneCore() {
			return new GuideProperties();
		}
	}
}
