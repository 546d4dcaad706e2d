/*
 * Builds the base colorizer element, which hands every color, legend-default and value-provider
 * request to a ColorizerBehavior object. The constructor obtains that object from the virtual
 * CreateColorizerBehavior, and subclasses override the factory and cast Behavior back to their own
 * behavior type. The explicit interface members route to protected virtuals, so subclasses change
 * results by overriding those virtuals. Cloning goes through CreateColorizer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap {
	public abstract class TreeMapColorizerBase : TreeMapElement, ITreeMapColorizer, ISupportingPropertyChangedColorizer, ILegendItemProvider {
		protected abstract TreeMapElement CreateColorizer();

		/// <summary>
		/// Handlers are added to and removed from the behavior's own event, so they fire whenever
		/// the behavior raises ColorizerChanged.
		/// </summary>
		public event ColorizerChangedEventHandler ColorizerChanged {
			add { Behavior.ColorizerChanged += value; }
			remove { Behavior.ColorizerChanged -= value; }
		}
		protected ColorizerBehavior Behavior { get; private set; }

		/// <summary>
		/// CreateColorizerBehavior is virtual and is called here, so a derived override runs before
		/// the derived constructor body and must not depend on state that body sets.
		/// </summary>
		public TreeMapColorizerBase() : base() {
			this.Behavior = CreateColorizerBehavior();
		}
		[Description("Gets or sets a provider of values the colorizer uses to determine colors for treemap items.")]
		[DefaultValue(null), XtraSerializableProperty(XtraSerializationVisibility.Cloned)]
		public IColorizerValueProvider ValueProvider {
			get { return Behavior.ValueProvider; }
			set { Behavior.ValueProvider = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NonTestableProperty]
		[XtraSerializableProperty]
		public string TypeNameSerializable {
			get { return Behavior.TypeNameSerializable; }
		}
		/// <summary>
		/// Reads the palette from the grandparent owner. Owner and Owner.Owner must both be set,
		/// and the latter must be an InnerHierarchicalControlBase, or this access throws.
		/// </summary>
		Palette ISupportingPropertyChangedColorizer.DefaultPalette { 
			get { return ((InnerHierarchicalControlBase)Owner.Owner).DefaultPalette; } 
		}
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ApplyPropertyChanged();
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		Color ITreeMapColorizer.GetItemColor(ITreeMapItem item, TreeMapItemGroupInfo group) {
			return GetItemColor(item, group);
		}
		List<ILegendItem> ILegendItemProvider.CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
			return CreateLegendItems(sourceItems);
		}
		/// <summary>
		/// Under the component-model ShouldSerialize naming convention, this makes designers treat
		/// ValueProvider as never changed from its default.
		/// </summary>
		bool ShouldSerializeValueProvider() {
			return false;
		}
		/// <summary>
		/// The base returns the static DefaultColorizerBehavior.Instance; subclasses return their
		/// own behavior type.
		/// </summary>
		protected virtual ColorizerBehavior CreateColorizerBehavior() {
			return DefaultColorizerBehavior.Instance;
		}
		protected virtual Color GetItemColor(ITreeMapItem item, TreeMapItemGroupInfo group) {
			return Behavior.GetItemColor(item, group);
		}
		/// <summary>
		/// Returns null, meaning no legend items; palette-based and range colorizers override it.
		/// </summary>
		protected virtual List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
			return null;
		}
		protected override TreeMapElement CreateObjectForClone() {
			return CreateColorizer();
		}
		protected internal bool CanColorizeItems {
			get { return Behavior.CanColorizeItems; }
		}
		protected internal void UpdateDefaults(Palette paletteFromSkin) {
			Behavior.UpdateDefaults(paletteFromSkin);
		}
	}
}
