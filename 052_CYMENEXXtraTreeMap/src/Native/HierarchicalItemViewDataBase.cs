/*
 * Abstract view data for one node of a hierarchical chart. It wraps one IHierarchicalItem, builds
 * its child view data through the abstract CreateChildrenCollection during construction, and
 * exposes itself through the colorizer, hit-test, group-value, interaction and legend interfaces,
 * most of which forward to Item or Children. Derived classes set Fill from styles, while a
 * colorizer writes a separate color that takes priority in ActualFill. Changing IsHighlighted or
 * IsSelected marks StateChanged, and a selection change also raises SelectionChanged, which the
 * owning child collection listens to.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;

namespace CYMENEX.XtraTreeMap.Native
{
    using System;
    using System.Linq;
    
    public abstract class HierarchicalItemViewDataBase : IColorizerElement, IHitTestableElement, IGroupValueProvider, IInteractiveElement, ILegendSourceItem
    {
        bool isSelected;
        bool isHighlighted;
        /// <summary>
        /// Written only through IColorizerElement.Color; Color.Empty means no colorizer color, so
        /// ActualFill falls back to Fill.
        /// </summary>
        Color colorizerColor;

        protected abstract bool HitTest(Point point, out bool isInElementDiapason);
        protected abstract Color GetLegendColor();
        /// <summary>
        /// Called from the base constructor before any derived constructor body runs, so overrides
        /// must not depend on fields that constructor sets.
        /// </summary>
        protected abstract IEnumerable<HierarchicalItemViewDataBase> CreateChildrenCollection();

        protected bool ShowLabel { get; set; }
        protected float BorderBrightnessCoeff { get; set; }

        public IEnumerable<HierarchicalItemViewDataBase> Children { get; private set; }
        public IHierarchicalItem Item { get; private set; }
        
        /// <summary>
        /// Counts view children rather than Item.Children, so a node whose child view data was
        /// never created counts as a leaf even if its source item has children.
        /// </summary>
        public bool IsGroup => Children.Any();
        public Color Fill { get; protected set; }
        public Color ActualFill => colorizerColor == Color.Empty ? Fill : colorizerColor;
        public Color BorderColor { get; protected set; }
        /// <summary>
        /// Set to true by the IsHighlighted and IsSelected setters; only derived classes can reset
        /// it.
        /// </summary>
        public bool StateChanged { get; protected set; }
        public string Label { get; private set; }
        public RectangleF LabelBounds { get; set; }
        public DXFont DXFont { get; protected set; }
        public Color GlowTextColor { get; protected set; }
        public Color TextColor { get; protected set; }
        public bool IsHighlighted
        {
            get => isHighlighted;
            set
            {
                if (isHighlighted == value)
                    return;
                isHighlighted = value;
                StateChanged = true;
            }
        }
        public bool IsSelected
        {
            get => isSelected;
            // Assigning the current value does nothing, so SelectionChanged fires only on a real
            // change, which keeps the parent's selected-count arithmetic balanced.
            set
            {
                if (isSelected == value)
                    return;
                isSelected = value;
                StateChanged = true;
                RaiseIsSelectedChanged();
            }
        }
        public event EventHandler SelectionChanged;

        #region IColorizerElement implementation

        IHierarchicalItem IColorizerElement.Item => Item;
        bool IColorizerElement.IsGroup => IsGroup;

        Color IColorizerElement.Color
        {
            get { return colorizerColor; }
            set { colorizerColor = value; }
        }

        IEnumerable<IColorizerElement> IColorizerElement.Children => Children;

        #endregion

        #region IHitTestableElement implementation

        object IHitTestableElement.Object => Item;

        bool IHitTestableElement.IsHitTestVisible => true;

        IEnumerable<IHitTestableElement> IHitTestableElement.Children => Children;

        bool IHitTestableElement.HitTest(Point point, out bool isInElementDiapason)
        {
            return HitTest(point, out isInElementDiapason);
        }

        #endregion

        #region IGroupValueProvider implementation

        /// <summary>
        /// Uses the item's own group value when the item provides one, otherwise the item itself
        /// serves as the group key.
        /// </summary>
        object IGroupValueProvider.GroupValue => Item is IGroupValueProvider groupValueProvider ? groupValueProvider.GroupValue : Item;

        #endregion

        #region IInteractiveElement implementation

        IEnumerable<IInteractiveElement> IInteractiveElement.Children => Children;
        bool IInteractiveElement.IsGroup => IsGroup;
        /// <summary>
        /// Prefers the item's Tag, so interaction consumers see the bound data object when there is
        /// one.
        /// </summary>
        object IInteractiveElement.Source => Item.Tag ?? Item;

        #endregion

        #region ILegendSourceItem implementation
        
        string ILegendSourceItem.Text => Label;
        /// <summary>
        /// The brush handed to the legend is a Color returned by GetLegendColor.
        /// </summary>
        object ILegendSourceItem.Brush => GetLegendColor();
        object ILegendSourceItem.SourceObject => Item;

        #endregion

        protected HierarchicalItemViewDataBase(IHierarchicalItem item)
        {
            Item = item;
            Children = CreateChildrenCollection();
        }

        void RaiseIsSelectedChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The parser is handed in from outside, so its context is switched to this item before the
        /// text is read.
        /// </summary>
        public void UpdateLabel(PatternParser patternParser)
        {
            patternParser.SetContext(Item);
            Label = patternParser.GetText();
        }
        public void UpdateLabel(ILabelFormatter formatter)
        {
            Label = formatter.GetDataLabelText(Item.Tag, Item.Label);
        }
    }
}
