/*
 * Presents a tickmarks chart element to a designer's property grid as an abstract model. Each
 * property reads straight from the wrapped element and routes writes through the base class's
 * SetProperty, naming the property by string, so edits go through that shared path rather than
 * assigning the element directly.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.Utils.Design;
    using CYMENEX.XtraCharts.Designer.Native;

    [
    TypeConverter(typeof(LocalizableExpandableObjectTypeConverter)),
    ModelOf(typeof(TickmarksBase))
    ]
    public abstract class TickmarksBaseModel : ChartElementModel {
        /// <summary>
        /// Casts the base's ChartElement on every access, so that element must be a TickmarksBase
        /// or every getter throws InvalidCastException.
        /// </summary>
        protected TickmarksBase Tickmarks { get { return (TickmarksBase)ChartElement; } }

        [
        DesignerDisplayName("ShowMajorTickmarks"),
        PropertyForOptions(0, "Appearance"),
        TypeConverter(typeof(BooleanTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.Visible")
        ]
        public bool Visible {
            get { return Tickmarks.Visible; }
            // The grid label is ShowMajorTickmarks, but the string handed to SetProperty is the
            // element's own property name, Visible.
            set { SetProperty("Visible", value); }
        }

        [
        DesignerDisplayName("ShowMinorTickmarks"),
        PropertyForOptions(0, "Appearance"),
        TypeConverter(typeof(BooleanTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.MinorVisible")
        ]
        public bool MinorVisible {
            get { return Tickmarks.MinorVisible; }
            set { SetProperty("MinorVisible", value); }
        }

        /// <summary>
        /// Unlike the two visibility flags, CrossAxis has no DesignerDisplayName or
        /// PropertyForOptions attribute.
        /// </summary>
        [
        TypeConverter(typeof(BooleanTypeConverter)),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.CrossAxis")
        ]
        public bool CrossAxis {
            get { return Tickmarks.CrossAxis; }
            set { SetProperty("CrossAxis", value); }
        }

        /// <summary>
        /// The int properties have no converter or range check here; any value, including zero or
        /// negatives, is passed to SetProperty unchanged.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.Thickness")]
        public int Thickness {
            get { return Tickmarks.Thickness; }
            set { SetProperty("Thickness", value); }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.MinorThickness")]
        public int MinorThickness {
            get { return Tickmarks.MinorThickness; }
            set { SetProperty("MinorThickness", value); }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.Length")]
        public int Length {
            get { return Tickmarks.Length; }
            set { SetProperty("Length", value); }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TickmarksBase.MinorLength")]
        public int MinorLength {
            get { return Tickmarks.MinorLength; }
            set { SetProperty("MinorLength", value); }
        }
        /// <summary>
        /// Only derived classes or code in this assembly can create the model; both arguments go to
        /// the base unchanged.
        /// </summary>
        protected internal TickmarksBaseModel(TickmarksBase tickmarks, CustomModelProvider customModelProvider)
            : base(tickmarks, customModelProvider) {
        }
    }
}
