using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.Utils {
/// <summary>
/// Index is the position in the collection that changed, and IsRemoved tells whether the item was
/// removed rather than added.
/// </summary>
public class ItemCollectionChangedEventArgs : EventArgs {
		public ItemCollectionChangedEventArgs(int index, bool isRemoved) { 
			Index = index;
			IsRemoved = isRemoved;
		}
		public int Index { get; private set; }
		public bool IsRemoved { get; private set; }
	}
	/// <summary>
	/// Adds UseOwnerSvgPalette. CreateOptions is overridden so that Clone keeps this subtype and
	/// carries the flag over.
	/// </summary>
	public class ContextItemCollectionOptionsEx: ContextItemCollectionOptions {
		public ContextItemCollectionOptionsEx() : base(null) { }
		public ContextItemCollectionOptionsEx(IContextItemCollectionOptionsOwner owner)
			: base(owner) { 
		}
	   [DefaultValue(false) , XtraSerializableProperty()]
		public bool UseOwnerSvgPalette {
		  get { return useOwnerSvgPalette; }
		  set {
			if (UseOwnerSvgPalette == value) return;
			bool prevValue = UseOwnerSvgPalette;
			useOwnerSvgPalette = value;
			OnOptionsChanged("UseOwnerSvgPalette", prevValue, UseOwnerSvgPalette);
		  }
		}
		protected override ContextItemCollectionOptions CreateOptions() {
			return new ContextItemCollectionOptionsEx();
		}
		/// <summary>
		/// The flag is copied only when the source is also the Ex type; otherwise it keeps its
		/// current value. Base Assign runs last, so the owner's ChangeIndex is bumped once after
		/// all fields are set.
		/// </summary>
		public override void Assign(ContextItemCollectionOptions options) {
			ContextItemCollectionOptionsEx opt = options as ContextItemCollectionOptionsEx;
			if (opt != null) {
				useOwnerSvgPalette = opt.useOwnerSvgPalette;
			}
			base.Assign(options);
		}
		private bool useOwnerSvgPalette;
	}
	
	// Summary:
	//     Represents the options that affect the ContextButtons‘ appearance and behavior.
	public class ContextItemCollectionOptions : BaseOptions {
		
		// Summary:
		//     Initializes a new instance of the ContextItemCollectionOptions class with
		//     default settings.
		public ContextItemCollectionOptions()
			: this(null) {
		}
		
		//
		// Summary:
		//     Initializes a new instance of the ContextItemCollectionOptions class with
		//     the specified owner control.
		//
		// Parameters:
		//   owner:
		//     An IContextItemCollectionOptionsOwner object specifying the owner control
		//     of the ContextItemCollectionOptions.
		public ContextItemCollectionOptions(IContextItemCollectionOptionsOwner owner) {
			Owner = owner;
		}

		// Summary:
		//     An IContextItemCollectionOptionsOwner object that owns ContextItemCollectionOptions.
		[Description("An IContextItemCollectionOptionsOwner object that owns ContextItemCollectionOptions.")]
		[Browsable(false)]
		public IContextItemCollectionOptionsOwner Owner { get; private set; }

		// Summary:
		//     Gets or sets ContextItem opacity.
		[DefaultValue(0.75f), XtraSerializableProperty()]
		[Description("Gets or sets ContextItem opacity.")]
		public float NormalStateOpacity {
			// Each opacity setter compares the raw value before clamping. Setting 2 while the
			// value is already 1 still raises a change event with equal old and new values.
			get { return normalOpacity; }
			set {
				if(NormalStateOpacity == value) return;
				float prevValue = NormalStateOpacity;
				normalOpacity = CheckOpacity(value);
				OnOptionsChanged("NormalStateOpacity", prevValue, NormalStateOpacity);
			}
		}
		/// <summary>
		/// Clamps opacity to the range 0..1.
		/// </summary>
		float CheckOpacity(float value) {
			if(value > 1) return 1f;
			if(value < 0) return 0f;
			return value;
		}
		private float normalOpacity = 0.75f;
		// Summary:
		//     Gets or sets opacity for hovered context items.
		[DefaultValue(1.0f), XtraSerializableProperty()]
		[Description("Gets or sets opacity for hovered context items.")]
		public float HoverStateOpacity {
			get { return hoverOpacity; }
			set {
				if(HoverStateOpacity == value) return;
				float prevValue = HoverStateOpacity;
				hoverOpacity = CheckOpacity(value);
				OnOptionsChanged("HoverStateOpacity", prevValue, HoverStateOpacity);
			}
		}
		private float hoverOpacity = 1f;
		// Summary:
		//     Gets or sets opacity for all disabled context items.
		[DefaultValue(0.6f), XtraSerializableProperty()]
		[Description("Gets or sets opacity for all disabled context items.")]
		public float DisabledStateOpacity {
			get { return disabledOpacity; }
			set {
				if(DisabledStateOpacity == value) return;
				float prevValue = DisabledStateOpacity;
				disabledOpacity = CheckOpacity(value);
				OnOptionsChanged("DisabledStateOpacity", prevValue, DisabledStateOpacity);
			}
		}
		private float disabledOpacity = 0.6f;
		// Summary:
		//     Enables or disables glyph skinning for context items that display images.
		[DefaultValue(false), XtraSerializableProperty()]
		[Description("Enables or disables glyph skinning for context items that display images.")]
		public bool AllowGlyphSkinning {
			get { return allowGlyphSkinning; }
			set {
				if(AllowGlyphSkinning == value) return;
				bool prevValue = AllowGlyphSkinning;
				allowGlyphSkinning = value;
				// The reported name "AllowGlyphColorize" differs from the property name, and
				// owners key on the reported string.
				OnOptionsChanged("AllowGlyphColorize", prevValue, AllowGlyphSkinning);
			}
		}
		private bool allowGlyphSkinning;
		
		/// <summary>
		/// The Reset and ShouldSerialize pairs follow the designer naming pattern, so Padding(5)
		/// and Color.Empty count as defaults without a DefaultValue attribute.
		/// </summary>
		void ResetTopPanelPadding() {
			TopPanelPadding = new Padding(5);
		}
		bool ShouldSerializeTopPanelPadding() {
			return TopPanelPadding != new Padding(5);
		}
		// Summary:
		//     Gets or sets Padding for context items inside the top panel.
		[XtraSerializableProperty()]
		[Description("Gets or sets Padding for context items inside the top panel.")]
		public virtual Padding TopPanelPadding {
			get { return topPanelPadding; }
			set {
				if(TopPanelPadding == value) return;
				Padding prevValue = TopPanelPadding;
				topPanelPadding = value;
				OnOptionsChanged("TopPanelPadding", prevValue, TopPanelPadding);
			}
		}
		private Padding topPanelPadding = new Padding(5);
		
		void ResetBottomPanelPadding() {
			BottomPanelPadding = new Padding(5);
		}
		bool ShouldSerializeBottomPanelPadding() {
			return BottomPanelPadding != new Padding(5);
		}
		// Summary:
		//     Gets or sets Padding for context items inside the bottom panel.
		[XtraSerializableProperty()]
		[Description("Gets or sets Padding for context items inside the bottom panel.")]
		public virtual Padding BottomPanelPadding {
			get { return bottomPanelPadding; }
			set {
				if(BottomPanelPadding == value) return;
				Padding prevValue = BottomPanelPadding;
				bottomPanelPadding = value;
				OnOptionsChanged("BottomPanelPadding", prevValue, BottomPanelPadding);
			}
		}
		private Padding bottomPanelPadding = new Padding(5);
		void ResetCenterPanelPadding() {
			CenterPanelPadding = new Padding(5);
		}
		bool ShouldSerializeCenterPanelPadding() {
			return CenterPanelPadding != new Padding(5);
		}
		// Summary:
		//     Gets or sets Padding for context items inside the center panel.
		[XtraSerializableProperty()]
		[Description("Gets or sets Padding for context items inside the center panel.")]
		public virtual Padding CenterPanelPadding {
			get { return centerPanelPadding; }
			set {
				if(CenterPanelPadding == value) return;
				Padding prevValue = CenterPanelPadding;
				centerPanelPadding = value;
				OnOptionsChanged("CenterPanelPadding", prevValue, CenterPanelPadding);
			}
		}
		private Padding centerPanelPadding = new Padding(5);
		void ResetNearPanelPadding() {
			NearPanelPadding = new Padding(5);
		}
		bool ShouldSerializeNearPanelPadding() {
			return NearPanelPadding != new Padding(5);
		}
		// Summary:
		//     Gets or sets Padding for context items inside the near panel.
		[XtraSerializableProperty()]
		[Description("Gets or sets Padding for context items inside the near panel.")]
		public virtual Padding NearPanelPadding {
			get { return nearPanelPadding; }
			set {
				if(NearPanelPadding == value) return;
				Padding prevValue = NearPanelPadding;
				nearPanelPadding = value;
				OnOptionsChanged("NearPanelPadding", prevValue, NearPanelPadding);
			}
		}
		private Padding nearPanelPadding = new Padding(5);
		void ResetFarPanelPadding() {
			FarPanelPadding = new Padding(5);
		}
		bool ShouldSerializeFarPanelPadding() {
			return FarPanelPadding != new Padding(5);
		}
		// Summary:
		//     Gets or sets Padding for context items inside the far panel.
		[XtraSerializableProperty()]
		[Description("Gets or sets Padding for context items inside the far panel.")]
		public virtual Padding FarPanelPadding {
			get { return farPanelPadding; }
			set {
				if(FarPanelPadding == value) return;
				Padding prevValue = FarPanelPadding;
				farPanelPadding = value;
				OnOptionsChanged("FarPanelPadding", prevValue, FarPanelPadding);
			}
		}
		Padding farPanelPadding = new Padding(5);

		void ResetTopPanelColor() {
			TopPanelColor = Color.Empty;
		}
		bool ShouldSerializeTopPanelColor() {
			return !TopPanelColor.IsEmpty;
		}
		// Summary:
		//     Gets or sets a Color for a control’s top panel that contains context items.
		[XtraSerializableProperty()]
		[Description("Gets or sets a Color for a control’s top panel that contains context items.")]
		public Color TopPanelColor {
			get { return topPanelColor; }
			set {
				if(TopPanelColor == value) return;
				Color prevValue = TopPanelColor;
				topPanelColor = value;
				OnOptionsChanged("TopPanelColor", prevValue, TopPanelColor);
			}
		}
		private Color topPanelColor = Color.Empty;
		void ResetBottomPanelColor() {
			BottomPanelColor = Color.Empty;
		}
		bool ShouldSerializeBottomPanelColor() {
			return !BottomPanelColor.IsEmpty;
		}
		// Summary:
		//     Gets or sets a Color for a control’s bottom panel that contains context items.
		[XtraSerializableProperty()]
		[Description("Gets or sets a Color for a control’s bottom panel that contains context items.")]
		public Color BottomPanelColor {
			get { return bottomPanelColor; }
			set {
				if(BottomPanelColor == value) return;
				Color prevValue = BottomPanelColor;
				bottomPanelColor = value;
				OnOptionsChanged("BottomPanelColor", prevValue, BottomPanelColor);
			}
		}
		private Color bottomPanelColor = Color.Empty;
		void ResetCenterPanelColor() {
			CenterPanelColor = Color.Empty;
		}
		bool ShouldSerializeCenterPanelColor() {
			return !CenterPanelColor.IsEmpty;
		}
		// Summary:
		//     Gets or sets a Color for a control’s center panel that contains context items.
		[XtraSerializableProperty()]
		[Description("Gets or sets a Color for a control’s center panel that contains context items.")]
		public Color CenterPanelColor {
			get { return centerPanelColor; }
			set {
				if(CenterPanelColor == value) return;
				Color prevValue = CenterPanelColor;
				centerPanelColor = value;
				OnOptionsChanged("CenterPanelColor", prevValue, CenterPanelColor);
			}
		}
		private Color centerPanelColor = Color.Empty;
		void ResetNearPanelColor() {
			NearPanelColor = Color.Empty;
		}
		bool ShouldSerializeNearPanelColor() {
			return !NearPanelColor.IsEmpty;
		}
		// Summary:
		//     Gets or sets a Color for a control’s near panel that contains context items.
		[XtraSerializableProperty()]
		[Description("Gets or sets a Color for a control’s near panel that contains context items.")]
		public Color NearPanelColor {
			get { return nearPanelColor; }
			set {
				if(NearPanelColor == value) return;
				Color prevValue = NearPanelColor;
				nearPanelColor = value;
				OnOptionsChanged("NearPanelColor", prevValue, NearPanelColor);
			}
		}
		private Color nearPanelColor = Color.Empty;
		void ResetFarPanelColor() {
			FarPanelColor = Color.Empty;
		}
		bool ShouldSerializeFarPanelColor() {
			return !FarPanelColor.IsEmpty;
		}
		// Summary:
		//     Gets or sets a Color for a control’s far panel that contains context items.
		[XtraSerializableProperty()]
		[Description("Gets or sets a Color for a control’s far panel that contains context items.")]
		public Color FarPanelColor {
			get { return farPanelColor; }
			set {
				if(FarPanelColor == value) return;
				Color prevValue = FarPanelColor;
				farPanelColor = value;
				OnOptionsChanged("FarPanelColor", prevValue, FarPanelColor);
			}
		}
		private Color farPanelColor = Color.Empty;
		
		// Summary:
		//     Gets or sets the distance between context items.
		[DefaultValue(0)]
		[XtraSerializableProperty()]
		[Description("Gets or sets the distance between context items.")]
		public int Indent {
			get { return indent; }
			set {
				if(Indent == value) return;
				int prevValue = Indent;
				indent = value;
				OnOptionsChanged("Indent", prevValue, Indent);
			}
		}
		private int indent;
		
		// Summary:
		//     Gets or sets the time required to show or hide context items.
		[DefaultValue(200)]
		[XtraSerializableProperty()]
		[Description("Gets or sets the time required to show or hide context items.")]
		public int AnimationTime {
			get { return animationTime; }
			set {
				// Negative times are clamped to 0 before the equality test, so setting -5 while
				// the value is 0 raises no event.
				value = Math.Max(value, 0);
				if(AnimationTime == value) return;
				int prevValue = AnimationTime;
				animationTime = value;
				OnOptionsChanged("AnimationTime", prevValue, AnimationTime);
			}
		}
		private int animationTime = 200;

		// Summary:
		//     Gets or sets the ContextItem animation type. The animation is displayed to
		//     show or hide context items.
		[DefaultValue(ContextAnimationType.Default)]
		[XtraSerializableProperty()]
		[Description("Gets or sets the ContextItem animation type. The animation is displayed to show or hide context items.")]
		public ContextAnimationType AnimationType {
			get { return animationType; }
			set {
				if(AnimationType == value) return;
				ContextAnimationType prevValue = AnimationType;
				animationType = value;
				OnOptionsChanged("AnimationType", prevValue, AnimationType);
			}
		}
		private ContextAnimationType animationType;
		/// <summary>
		/// Default defers to the owner's animation type. With no owner, Default itself is returned.
		/// </summary>
		internal protected virtual ContextAnimationType GetAnimationType() {
			if(AnimationType != ContextAnimationType.Default || Owner == null) return AnimationType;
			return Owner.AnimationType;
		}
		// Summary:
		//     Gets or sets whether context items support HTML tags.
		[DefaultValue(false)]
		[XtraSerializableProperty()]
		[Description("Gets or sets whether context items support HTML tags.")]
		public bool AllowHtmlText {
			get { return allowHtmlText; }
			set {
				if(AllowHtmlText == value) return;
				bool prevValue = AllowHtmlText;
				allowHtmlText = value;
				OnOptionsChanged("AllowHtmlText", prevValue, AllowHtmlText);
			}
		}
		private bool allowHtmlText;
		
		// Summary:
		//     Gets or sets whether tooltips are shown when the mouse pointer hovers over
		//     context buttons.
		[DefaultValue(true)]
		[XtraSerializableProperty()]
		[Description("Gets or sets whether tooltips are shown when the mouse pointer hovers over context buttons.")]
		public bool ShowToolTips {
			// This setter, and the tooltip and cursor setters below, never call OnOptionsChanged,
			// so the owner's ChangeIndex does not move and the owner is not notified.
			get { return showToolTips; }
			set {
				if(showToolTips == value) return;
				showToolTips = value;
			}
		}
		private bool showToolTips = true;
		
		DefaultBoolean allowHtmlTextInToolTip = DefaultBoolean.Default;
		// Summary:
		//     Gets or sets whether context items‘ tooltips support HTML tags.
		[DefaultValue(DefaultBoolean.Default)]
		[XtraSerializableProperty()]
		[Description("Gets or sets whether context items‘ tooltips support HTML tags.")]
		public DefaultBoolean AllowHtmlTextInToolTip {
			get { return allowHtmlTextInToolTip; }
			set {
				if(allowHtmlTextInToolTip == value) return;
				allowHtmlTextInToolTip = value;
			}
		}

		bool ShouldSerializePanelCursor() {
			return panelCursor != Cursors.Arrow;
		}
		void ResetPanelCursor() {
			panelCursor = Cursors.Arrow;
		}
		// Summary:
		//     Gets or sets a Cursor displayed when the mouse pointer hovers over a panel
		//     that contains context items
		[Description("Gets or sets a Cursor displayed when the mouse pointer hovers over a panel that contains context items")]
		public Cursor PanelCursor {
			get { return panelCursor; }
			set {
				if(panelCursor == value) return;
				panelCursor = value;
			}
		}
		private Cursor panelCursor = Cursors.Arrow;

		bool ShouldSerializeItemCursor() {
			return itemCursor != Cursors.Arrow;
		}
		void ResetItemCursor() {
			itemCursor = Cursors.Arrow;
		}
		// Summary:
		//     Gets or sets a cursor type for ContextItem interaction.
		[Description("Gets or sets a cursor type for ContextItem interaction.")]
		public Cursor ItemCursor {
			get { return itemCursor; }
			set {
				if(itemCursor == value) return;
				itemCursor = value;
			}
		}
		private Cursor itemCursor = Cursors.Arrow;
		
		// Summary:
		//     Creates a new ContextItemCollectionOptions object with default settings.
		//
		// Returns:
		//     A new ContextItemCollectionOptions object.
		protected virtual ContextItemCollectionOptions CreateOptions() {
			return new ContextItemCollectionOptions();
		}
		//
		// Summary:
		//     Creates a clone of the ContextItemCollectionOptions object.
		//
		// Returns:
		//     A ContextItemCollectionOptions object representing the clone of the ContextItemCollectionOptions.
		public virtual ContextItemCollectionOptions Clone() {
			ContextItemCollectionOptions options = CreateOptions();
			options.Assign(this);
			return options;
		}
		//
		// Summary:
		//     Assigns the settings from the specified ContextItemCollectionOptions object
		//     to the current one.
		//
		// Parameters:
		//   options:
		//     A ContextItemCollectionOptions object to assign to the current one.
		public virtual void Assign(ContextItemCollectionOptions options) {
			allowHtmlText = options.AllowHtmlText;
			animationTime = options.AnimationTime;
			animationType = options.AnimationType;
			bottomPanelColor = options.BottomPanelColor;
			topPanelColor = options.TopPanelColor;
			centerPanelColor = options.CenterPanelColor;
			nearPanelColor = options.NearPanelColor;
			farPanelColor = options.FarPanelColor;
			
			bottomPanelPadding = options.BottomPanelPadding;
			indent = options.Indent;
			topPanelPadding = options.TopPanelPadding;
			centerPanelPadding = options.CenterPanelPadding;
			nearPanelPadding = options.NearPanelPadding;
			farPanelPadding = options.FarPanelPadding;
			
			showToolTips = options.ShowToolTips;
			allowHtmlTextInToolTip = options.AllowHtmlTextInToolTip;
			panelCursor = options.PanelCursor;
			itemCursor = options.ItemCursor;
			normalOpacity = options.NormalStateOpacity;
			hoverOpacity = options.HoverStateOpacity;
			disabledOpacity = options.DisabledStateOpacity;
			allowGlyphSkinning = options.AllowGlyphSkinning;
			if(Owner != null)
				Owner.ChangeIndex++;
		}
		/// <summary>
		/// ChangeIndex is bumped before the owner is notified, so handlers already see the new
		/// index. Without an owner, changes are silent.
		/// </summary>
		protected virtual void OnOptionsChanged(string propertyName, object oldValue, object newValue) {
			if(Owner != null) {
				Owner.ChangeIndex++;
				Owner.OnOptionsChanged(propertyName, oldValue, newValue);
			}
		} 
   }
 }
