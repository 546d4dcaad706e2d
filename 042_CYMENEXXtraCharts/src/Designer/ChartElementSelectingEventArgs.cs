/*
 * Event argument and option classes that a chart designer raises or consults when the chart
 * structure changes, when property lists are built, and when elements are highlighted, selected or
 * dropped. A selecting event inherits the highlighting event's element and Cancel flag and adds
 * which tabs to show and an optional custom options control. AddElementMenuOptions holds one
 * switch per "add element" menu item and derives its group header flags from them.
 * CustomModelProvider maps chart element types to custom model types and builds those models
 * through reflection, passing the element and the provider itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Designer {
    public class ChartStructureChangingEventArgs : System.EventArgs {
        readonly ChartModel chartModel;

        public ChartModel ChartModel {
            get { return chartModel; }
        }

        public ChartStructureChangingEventArgs(ChartModel chartModel) {
            this.chartModel = chartModel;
        }
    }

    public class PropertyDescriptorsCustomizingEventArgs : System.EventArgs {
        readonly object element;
        /// <summary>
        /// Not readonly and exposed with a setter, so a handler can hand back a different
        /// collection instead of only changing the one passed in.
        /// </summary>
        PropertyDescriptorCollection properties;

        public PropertyDescriptorCollection Properties {
            get { return properties; }
            set { properties = value; }
        }

        public ChartElementModel ElementModel {
            get { return element as ChartElementModel; }
        }
        public object Element {
            // Element and ElementModel are never both non-null: a ChartElementModel argument is
            // returned only by ElementModel, while any other object, e.g. a plain settings object,
            // is returned only by Element.
            get { return (ElementModel == null ? element : null); }
        }

        internal PropertyDescriptorsCustomizingEventArgs(object element, PropertyDescriptorCollection properties) {
            this.properties = properties;
            this.element = element;
        }
    }

    public class ChartElementHighlightingEventArgs : System.EventArgs {
        readonly ChartElementModel elementModel;
        /// <summary>
        /// Starts false, so the action goes ahead unless a handler sets it.
        /// </summary>
        bool cancel;

        public ChartElementModel ElementModel {
            get { return elementModel; }
        }

        public bool Cancel {
            get { return cancel; }
            set { cancel = value; }
        }

        public ChartElementHighlightingEventArgs(ChartElementModel elementModel) {
            this.elementModel = elementModel;
        }
    }

    /// <summary>
    /// Cancel comes from the base class, so one handler can block a selection just as it blocks a
    /// highlight.
    /// </summary>
    public class ChartElementSelectingEventArgs : ChartElementHighlightingEventArgs {
        public bool ShowOptionsTab { get; set; }
        public bool ShowDataTab { get; set; }
        public bool ShowPropertiesTab { get; set; }

        public CustomOptionsControl CustomOptionsControl { get; set; }

        public ChartElementSelectingEventArgs(ChartElementModel elementModel) : base(elementModel) {
        }
    }
    public class AddElementMenuOptions {
        /// <summary>
        /// Each group header is shown when at least one item in its group is shown; e.g. hiding
        /// constant line and strip but keeping scale break still shows the axis header.
        /// </summary>
        internal bool ShowAxisElementsHeader { get { return ShowAddConstantLineMenuItem || ShowAddStripMenuItem || ShowAddScaleBreakMenuItem; } }
        internal bool ShowSeriesElementsHeader { get { return ShowAddIndicatorMenuItem || ShowAddSeriesTitleMenuItem; } }
        internal bool ShowChartElementsHeader { get { return ShowAddLegendMenuItem || ShowAddPaneMenuItem || ShowAddSecondaryAxisXMenuItem || ShowAddSecondaryAxisYMenuItem || ShowAddChartTitleMenuItem || ShowAddAnnotationMenuItem || ShowAddSeriesMenuItem; } }
        /// <summary>
        /// False only when all twelve item flags are false.
        /// </summary>
        internal bool HasElementsToShow { get { return ShowAxisElementsHeader || ShowSeriesElementsHeader || ShowChartElementsHeader; } }

        public bool ShowAddSeriesMenuItem { get; set; }
        public bool ShowAddLegendMenuItem { get; set; }
        public bool ShowAddPaneMenuItem { get; set; }
        public bool ShowAddSecondaryAxisXMenuItem { get; set; }
        public bool ShowAddSecondaryAxisYMenuItem { get; set; }
        public bool ShowAddChartTitleMenuItem { get; set; }
        public bool ShowAddAnnotationMenuItem { get; set; }
        public bool ShowAddIndicatorMenuItem { get; set; }
        public bool ShowAddSeriesTitleMenuItem { get; set; }
        public bool ShowAddConstantLineMenuItem { get; set; }
        public bool ShowAddStripMenuItem { get; set; }
        public bool ShowAddScaleBreakMenuItem { get; set; }

        /// <summary>
        /// Every item starts enabled, so callers hide items by clearing single flags.
        /// </summary>
        internal AddElementMenuOptions() {
            ShowAddSeriesMenuItem = ShowAddLegendMenuItem = ShowAddPaneMenuItem = ShowAddSecondaryAxisXMenuItem = ShowAddSecondaryAxisYMenuItem =
            ShowAddChartTitleMenuItem = ShowAddAnnotationMenuItem =
            ShowAddIndicatorMenuItem = ShowAddSeriesTitleMenuItem =
            ShowAddConstantLineMenuItem = ShowAddStripMenuItem = ShowAddScaleBreakMenuItem = true;
        }
    }

    public class CustomModelProvider {
        /// <summary>
        /// Keys are exact element types; lookup does not walk base classes, so a subclass needs its
        /// own registration.
        /// </summary>
        readonly Dictionary<System.Type, System.Type> typesDictionary = new Dictionary<System.Type, System.Type>();

        internal ChartElementModel CreateModel(System.Type type, object element) {
            // The model type needs a public constructor taking (element, provider), or Activator
            // throws; a result that is not a ChartElementModel makes the cast throw.
            if (typesDictionary.ContainsKey(type))
                return (ChartElementModel)System.Activator.CreateInstance(typesDictionary[type], new object[] { element, this });
            // Null for unregistered types lets the caller fall back to its own model.
            return null;
        }

        public void RegisterCustomModelType(System.Type chartElementType, System.Type customModelType) {
            // A second registration for the same element type is ignored, so the first one stays.
            if (!typesDictionary.ContainsKey(chartElementType))
                typesDictionary.Add(chartElementType, customModelType);
        }
    }
    public class DataDroppedEventArgs : System.EventArgs {
        readonly string dataMemberName;

        public string DataMemberName { get { return dataMemberName; } }

        public DataDroppedEventArgs(string dataMemberName) {
            this.dataMemberName = dataMemberName;
        }

    }
}
