/*
 * Holds one appearance object for each of the five item states (Normal, Hovered, Pressed,
 * Selected, Disabled), keyed by state name, for an owner that is either an SvgImageItem or an
 * SvgImageBox. Each appearance's PropertyChanged is forwarded as a single event that names the
 * state and the nested property. CombineFillColor, CombineBorderColor and CombineBorderThickness
 * resolve the value that applies for a set of state flags, layering the specified values of the
 * active states over Normal. Assign and Reset wrap their changes in BeginUpdate/EndUpdate on the
 * owning control when one can be found. SetParent links each state to the same state of a parent
 * collection.
 */
using CYMENEX.Utils.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// The converter lets a property grid expand the collection and show the five state appearances
    /// as child properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SvgImageItemAppearanceCollection : IStatefulObject, INotifyPropertyChanged
    {
        IDictionary<string, SvgImageItemAppearance> appearances;
        object owner;

        SvgImageItemAppearanceCollection(object owner)
        {
            // Format "N" writes the Guid as 32 hex digits without hyphens, so each instance gets
            // its own "st_" identifier.
            Id = string.Format("st_{0:N}", Guid.NewGuid());
            this.owner = owner;
            appearances = new Dictionary<string, SvgImageItemAppearance>();
            // Every instance gets the same five keys. Assign and SetParent index another
            // collection by these keys and depend on that.
            AddAppearance("Normal");
            AddAppearance("Hovered");
            AddAppearance("Pressed");
            AddAppearance("Selected");
            AddAppearance("Disabled");
        }

        public SvgImageItemAppearanceCollection(SvgImageItem owner) : this((object)owner)
        { }

        public SvgImageItemAppearanceCollection(SvgImageBox owner) : this((object)owner)
        { }

        [
            Description("Gets the appearance settings applied in the normal state."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public SvgImageItemAppearance Normal { get => GetAppearance("Normal"); }
        private bool ShouldSerializeNormal() { return Normal.ShouldSerialize(); }
        private void ResetNormal() { Normal.Reset(); }

        [
            Description("Gets the appearance settings applied in the hovered state."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public SvgImageItemAppearance Hovered { get => GetAppearance("Hovered"); }
        private bool ShouldSerializeHovered() { return Hovered.ShouldSerialize(); }
        private void ResetHovered() { Hovered.Reset(); }

        [
            Description("Gets the appearance settings applied in the pressed state."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public SvgImageItemAppearance Pressed { get => GetAppearance("Pressed"); }
        private bool ShouldSerializePressed() { return Pressed.ShouldSerialize(); }
        private void ResetPressed() { Pressed.Reset(); }

        [
            Description("Gets the appearance settings applied in the selected state."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public SvgImageItemAppearance Selected { get => GetAppearance("Selected"); }
        private bool ShouldSerializeSelected() { return Selected.ShouldSerialize(); }
        private void ResetSelected() { Selected.Reset(); }

        [
            Description("Gets the appearance settings applied in the disabled state."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public SvgImageItemAppearance Disabled { get => GetAppearance("Disabled"); }
        private bool ShouldSerializeDisabled() { return Disabled.ShouldSerialize(); }
        private void ResetDisabled() { Disabled.Reset(); }

        internal string Id { get; private set; }

        [
            Description("Fires when the object’s properties are changed."),
            Browsable(false)
        ]
        public event PropertyChangedEventHandler PropertyChanged;

        internal SvgImageItem Owner
        {
            get => owner as SvgImageItem;
        }
        internal SvgImageBox Control
        {
            get
            {
                if (owner == null) return null;
                // For an item owner this is the item's Control, or null if the item has none; for
                // a box owner Owner is null, so the box itself is returned.
                return Owner?.Control ?? (owner as SvgImageBox);
            }
        }

        public void Assign(SvgImageItemAppearanceCollection appearanceCollection)
        {
            Assign(appearanceCollection, false, null);
        }

        /// <summary>
        /// Copies each state from the matching state of the source; assignActualValues and
        /// converter are passed unchanged to every appearance's Assign.
        /// </summary>
        internal void Assign(SvgImageItemAppearanceCollection appearanceList, bool assignActualValues = false, Func<SvgImageItemAppearance, string, object, object> converter = null)
        {
            Control?.BeginUpdate();
            foreach (string key in appearances.Keys)
            {
                appearances[key].Assign(appearanceList.appearances[key], assignActualValues, converter);
            }
            Control?.EndUpdate();
        }

        /// <summary>
        /// True as soon as any one state has settings to serialize; IStatefulObject.IsChanged
        /// reports this same result.
        /// </summary>
        internal bool ShouldSerialize()
        {
            foreach (SvgImageItemAppearance a in appearances.Values)
            {
                if (a.ShouldSerialize()) return true;
            }
            return false;
        }

        /// <summary>
        /// Throws KeyNotFoundException for any id other than the five state names.
        /// </summary>
        internal SvgImageItemAppearance GetAppearance(string appearanceId)
        {
            return appearances[appearanceId];
        }

        void OnAppearancePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Finds the state key by reference identity. The handler is attached only to
            // appearances created by CreateAppearance, so sender is always one of the five.
            string id = appearances.First((p) => { return ReferenceEquals(p.Value, sender); }).Key;
            RaisePropertyChanged(id, e.PropertyName);
        }

        void RaisePropertyChanged(string propertyName, string nestedPropertyName)
        {
            // For example, a FillColor change on the Hovered appearance raises the event with
            // "Hovered" as the property and "FillColor" as the nested property.
            PropertyChanged?.Invoke(this, new PropertyChangedExtendedEventArgs(propertyName, nestedPropertyName));
        }

        void AddAppearance(string appearanceId)
        {
            SvgImageItemAppearance appearance = CreateAppearance();
            // Dictionary.Add throws on a duplicate id, so each state name can be added only once.
            appearances.Add(appearanceId, appearance);
        }

        SvgImageItemAppearance CreateAppearance()
        {
            // The appearance receives the same owner object as the collection, and its changes are
            // routed back through OnAppearancePropertyChanged.
            SvgImageItemAppearance appearance = new SvgImageItemAppearance(owner);
            appearance.PropertyChanged += OnAppearancePropertyChanged;
            return appearance;
        }

        internal void SetParent(SvgImageItemAppearanceCollection parentAppearanceCollection)
        {
            foreach (string key in appearances.Keys)
            {
                // A null parent clears the parent link on every state.
                appearances[key].SetParent(parentAppearanceCollection != null ? parentAppearanceCollection.appearances[key] : null);
            }
        }

        internal Color CombineFillColor(SvgImageItemState itemState)
        {
            return CombinePropertyValue<Color>(itemState, "FillColor");
        }

        internal Color CombineBorderColor(SvgImageItemState itemState)
        {
            return CombinePropertyValue<Color>(itemState, "BorderColor");
        }

        internal float CombineBorderThickness(SvgImageItemState itemState)
        {
            return CombinePropertyValue<float>(itemState, "BorderThickness");
        }

        internal string[] GetAppearanceNames()
        {
            return appearances.Keys.ToArray();
        }

        /// <summary>
        /// Starts from Normal and checks Selected, Hovered, Pressed and Disabled in that order, so
        /// a later active state with the property specified wins. With Selected|Hovered and
        /// FillColor specified on both, Hovered's value is returned; with it specified only on
        /// Selected, Selected's value is returned; with neither, Normal's value is returned.
        /// </summary>
        T CombinePropertyValue<T>(SvgImageItemState itemState, string propertyName)
        {
            T result = Normal.GetPropertyValue<T>(propertyName);
            if ((itemState & SvgImageItemState.Selected) != 0 && Selected.CheckPropertyIsSpecified(propertyName))
                result = Selected.GetPropertyValue<T>(propertyName);

            if ((itemState & SvgImageItemState.Hovered) != 0 && Hovered.CheckPropertyIsSpecified(propertyName))
                result = Hovered.GetPropertyValue<T>(propertyName);

            if ((itemState & SvgImageItemState.Pressed) != 0 && Pressed.CheckPropertyIsSpecified(propertyName))
                result = Pressed.GetPropertyValue<T>(propertyName);

            if ((itemState & SvgImageItemState.Disabled) != 0 && Disabled.CheckPropertyIsSpecified(propertyName))
                result = Disabled.GetPropertyValue<T>(propertyName);

            return result;
        }

        /// <summary>
        /// Each property descriptor's ResetValue calls the matching Reset method (ResetNormal
        /// through ResetDisabled). The finally block makes sure EndUpdate runs even if a reset
        /// throws.
        /// </summary>
        public void Reset()
        {
            Control?.BeginUpdate();
            try
            {
                foreach (PropertyDescriptor pr in TypeDescriptor.GetProperties(this))
                {
                    pr.ResetValue(this);
                }
            }
            finally
            {
                Control?.EndUpdate();
            }
        }

        public override string ToString()
        {
            return OptionsHelper.GetObjectText(this);
        }

        #region IStatefulObject
        bool IStatefulObject.IsChanged => ShouldSerialize();
        #endregion
    }
}
