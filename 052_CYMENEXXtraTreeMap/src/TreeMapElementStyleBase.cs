/*
 * Base for element styles that report edits to whichever element owns them, plus the concrete
 * style for hierarchical items. Each setter stores a value only when it differs and then calls
 * StyleChanged. StyleChanged notifies the owner if it implements ITreeMapStyleOwner and does
 * nothing otherwise, including when no owner has been set yet. Font and DXFont are delegated to a
 * font controller that is handed StyleChanged as a callback. Serialization uses
 * ShouldSerialize/Reset pairs, and partial deserialization is hooked in through
 * IXtraPartlyDeserializable.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraTreeMap.Helpers;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap {
#region TreeMapElementStyleBase
	public abstract class TreeMapElementStyleBase : IOwnedElement {
		HierarchicalElement owner;
		/// <summary>
		/// Static entry point to the protected virtual Merge, so code outside the hierarchy can
		/// merge one style into another. The base Merge does nothing, so subclasses decide what is
		/// combined.
		/// </summary>
		public static void MergeStyles(TreeMapElementStyleBase destinationStyle, TreeMapElementStyleBase style) {
			destinationStyle.Merge(style);
		}
		HierarchicalElement IOwnedElement.Owner {
			get { return owner; }
			set {
				// Reassigning the same owner does nothing, and setting an owner does not itself
				// raise StyleChanged.
				if(owner == value)
					return;
				owner = value;
			}
		}
		protected TreeMapElementStyleBase() {
		}
		protected void StyleChanged() {
			ITreeMapStyleOwner styleOwner = owner as ITreeMapStyleOwner;
			if(styleOwner != null)
				styleOwner.OnStyleChanged();
		}
		protected virtual void Merge(TreeMapElementStyleBase style) {
		}
		public override string ToString() {
			// Yields the runtime type name in parentheses, for example "(HierarchicalItemStyle)".
			return string.Format("({0})", GetType().Name);
		}
	}
#endregion
#region HierarchicalItemStyle
	public class HierarchicalItemStyle : TreeMapElementStyleBase, IXtraPartlyDeserializable {
		Color fill;
		Color textColor;
		Color borderColor;
		/// <summary>
		/// Holds both font representations; Font and DXFont read and write through it rather than
		/// through fields of this class.
		/// </summary>
		protected BackCompatibilityFontController fontController;
		internal bool ShowLabel {
			get { return showLabel; }
			set {
				if(showLabel == value)
					return;
				showLabel = value;
				StyleChanged();
			}
		}
		internal float BorderBrightnessCoeff {
			get { return borderBrightnessCoeff; }
			set {
				// This is an exact float comparison, so only an identical value counts as
				// unchanged. For example, setting 1.0F on the default skips notification.
				if(borderBrightnessCoeff == value)
					return;
				borderBrightnessCoeff = value;
				StyleChanged();
			}
		}
		[
		Category("Appearance"),
		Description("Gets or sets the color that is used to fill a treemap / sunburst item."),
		XtraSerializableProperty,
		]
		public Color Fill {
			get { return fill; }
			set {
				if(fill == value)
					return;
				fill = value;
				StyleChanged();
			}
		}
		/// <summary>
		/// The base returns false, so Fill is not written unless a subclass overrides this pair.
		/// </summary>
		protected virtual bool ShouldSerializeFill() { return false; }
		protected virtual void ResetFill() { }
		[
		Category("Appearance"),
		Description("Gets or sets a treemap / sunburst item text color."),
		XtraSerializableProperty,
		]
		public Color TextColor {
			get { return textColor; }
			set {
				if(textColor == value)
					return;
				textColor = value;
				StyleChanged();
			}
		}
		protected virtual bool ShouldSerializeTextColor() { return false; }
		protected virtual void ResetTextColor() { }
		[
		Description("Gets or sets a treemap / sunburst item text font."),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		XtraSerializableProperty(XtraSerializationVisibility.Hidden),
		]
		public System.Drawing.Font Font {
			get { return fontController.Font; }
			set { fontController.Font = value; }
		}
		/// <summary>
		/// Font itself is never serialized; DXFont is the serializable font property.
		/// </summary>
		bool ShouldSerializeFont() { return false; }
		void ResetFont() { }
		[
		Category("Appearance"),
		Description(""),
		XtraSerializableProperty,
		]
		public DXFont DXFont {
			get { return fontController.DXFont; }
			set { fontController.DXFont = value; }
		}
		protected virtual bool ShouldSerializeDXFont() { return false; }
		protected virtual void ResetDXFont() { }
		[
		Category("Appearance"),
		Description("Gets or sets a sunburst item’s border color."),
		XtraSerializableProperty,
		]
		public Color BorderColor {
			get { return borderColor; }
			set {
				if(borderColor == value)
					return;
				borderColor = value;
				StyleChanged();
			}
		}
		/// <summary>
		/// BorderColor is written only when it differs from DefaultItemBorderColor. It is the only
		/// member here whose serialization depends on its value.
		/// </summary>
		bool ShouldSerializeBorderColor() { return borderColor != TreeMapItemStyleProvider.DefaultItemBorderColor; }
		/// <summary>
		/// The reset goes through the property, so the owner is notified if the color actually
		/// changes.
		/// </summary>
		void ResetBorderColor() { BorderColor = TreeMapItemStyleProvider.DefaultItemBorderColor; }
		/// <summary>
		/// Defaults are labels shown and a brightness coefficient of 1.0.
		/// </summary>
		bool showLabel = true;
		float borderBrightnessCoeff = 1.0F;
		public HierarchicalItemStyle() {
		}
		public HierarchicalItemStyle(Color fill, Color textColor, DXFont font, Color borderColor) {
			this.fill = fill;
			this.textColor = textColor;
			this.borderColor = borderColor;
			// The colors are assigned to fields directly, bypassing the setters' notifications.
			// StyleChanged is given to the font controller as its callback.
			this.fontController = new BackCompatibilityFontController(font, null, StyleChanged);
		}
		/// <summary>
		/// The decision here rests solely on the border color; subclasses can widen it by
		/// overriding.
		/// </summary>
		internal virtual bool ShouldSerialize() {
			return ShouldSerializeBorderColor();
		}
		/// <summary>
		/// Each color goes through its setter, so every color that differs triggers its own
		/// StyleChanged call. The controller copies the font state.
		/// </summary>
		protected void Assign(HierarchicalItemStyle style) {
			this.Fill = style.Fill;
			this.TextColor = style.TextColor;
			this.BorderColor = style.BorderColor;
			this.fontController.Assign(style.fontController);
		}
		void IXtraPartlyDeserializable.Deserialize(object rootObject, IXtraPropertyCollection properties) {
			PartlyDeserialize(rootObject, properties);
		}
		protected virtual void PartlyDeserialize(object rootObject, IXtraPropertyCollection properties) {
			// Hands the incoming property collection and the "Font" entry name to
			// SerializationUtils.ConvertFontToDXFont; overrides can extend this step.
			SerializationUtils.ConvertFontToDXFont(properties, "Font");
		}
	}
#endregion
}
