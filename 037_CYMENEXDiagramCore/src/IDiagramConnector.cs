/*
 * Defines the contract for a diagram connector: its two ends, given as points, attached items and
 * item point indices, plus the points between them, the arrowheads, the routing type, the text
 * labels and the drag and route permissions. The attributes on each property tell the serializer
 * and the properties panel how to treat it. XtraSerializableProperty marks what is persisted,
 * DefaultValue gives the value treated as the default, and the category and display-name
 * attributes place the property in the panel. The methods let callers refresh appearance and
 * route, and measure label text and label bounds.
 */
namespace CYMENEX.Diagram.Core {
    using CYMENEX.Diagram.Core.Attributes;
    using CYMENEX.Diagram.Core.CustomActions;
    using CYMENEX.Diagram.Core.Localization;
    using CYMENEX.Diagram.Core.Native;
    using CYMENEX.Diagram.Core.TypeConverters;
    using CYMENEX.Utils.Serializing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows;
    public interface IDiagramConnector : IDiagramItem {
        /// <summary>
        /// Editor names its UITypeEditor by an assembly-qualified string, so the type is resolved
        /// only when the editor is needed and this assembly holds no compile-time reference to it.
        /// The default here is null, while EndArrow defaults to Filled90, so the two ends differ by
        /// default.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Appearance), Editor("CYMENEX.XtraDiagram.Native.BeginArrowEditor, CYMENEX.XtraDiagram", typeof(UITypeEditor)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_BeginArrow)]
        ArrowDescription BeginArrow { get; set; }
        /// <summary>
        /// The string "Filled90" is converted into an ArrowDescription through that type's
        /// converter when the attribute is built, so ArrowDescription's converter must accept that
        /// name.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(typeof(ArrowDescription), "Filled90"), DiagramCategory(DiagramCategory.Appearance), Editor("CYMENEX.XtraDiagram.Native.EndArrowEditor, CYMENEX.XtraDiagram", typeof(UITypeEditor)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_EndArrow)]
        ArrowDescription EndArrow { get; set; }
        /// <summary>
        /// The "7,7" default is parsed by the Size converter as width 7 and height 7. Both arrow
        /// sizes carry the same routing custom action as BeginPoint and EndPoint.
        /// </summary>
        [XtraSerializableProperty, DiagramCategory(DiagramCategory.Appearance), TypeConverter(typeof(ExpandableSizeConverter)), DefaultValue(typeof(Size), "7,7"), CustomAction(typeof(ActionAffectsConnectorsRouting)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_BeginArrowSize)]
        Size BeginArrowSize { get; set; }
        [XtraSerializableProperty, DiagramCategory(DiagramCategory.Appearance), TypeConverter(typeof(ExpandableSizeConverter)), DefaultValue(typeof(Size), "7,7"), CustomAction(typeof(ActionAffectsConnectorsRouting)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_EndArrowSize)]
        Size EndArrowSize { get; set; }
        /// <summary>
        /// The default of -1 is not a valid zero-based index, and EndItemPointIndex shares that
        /// default.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(-1), DiagramCategory(DiagramCategory.Layout)]
        int BeginItemPointIndex { get; set; }
        [XtraSerializableProperty, DefaultValue(-1), DiagramCategory(DiagramCategory.Layout)]
        int EndItemPointIndex { get; set; }
        /// <summary>
        /// ActualBeginPoint and ActualEndPoint carry no attributes, so they are not marked for
        /// serialization and have no category or default, unlike BeginPoint and EndPoint.
        /// </summary>
        Point ActualBeginPoint { get; set; }
        Point ActualEndPoint { get; set; }
        /// <summary>
        /// BeginPoint has a default, a converter and the routing action but no
        /// XtraSerializableProperty, so it is not marked for persistence on its own. EndPoint is
        /// the same.
        /// </summary>
        [DefaultValue(typeof(Point), "0,0"), DiagramCategory(DiagramCategory.Layout), TypeConverter(typeof(ExpandablePointConverter)), CustomAction(typeof(ActionAffectsConnectorsRouting))]
        Point BeginPoint { get; set; }
        [DefaultValue(typeof(Point), "0,0"), DiagramCategory(DiagramCategory.Layout), TypeConverter(typeof(ExpandablePointConverter)), CustomAction(typeof(ActionAffectsConnectorsRouting))]
        Point EndPoint { get; set; }
        /// <summary>
        /// Points declares no DefaultValue, so neither the serializer nor the panel has a default
        /// to compare it against or reset it to.
        /// </summary>
        [XtraSerializableProperty]
        DiagramPointCollection Points { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool CanDragBeginPoint { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool CanDragEndPoint { get; set; }
        [XtraSerializableProperty, DefaultValue(true), DiagramCategory(DiagramCategory.Behavior)]
        bool CanChangeRoute { get; set; }
        /// <summary>
        /// Both point restriction properties default to None.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(ConnectorPointRestrictions.None), DiagramCategory(DiagramCategory.Behavior)]
        ConnectorPointRestrictions BeginPointRestrictions { get; set; }
        [XtraSerializableProperty, DefaultValue(ConnectorPointRestrictions.None), DiagramCategory(DiagramCategory.Behavior)]
        ConnectorPointRestrictions EndPointRestrictions { get; set; }
        /// <summary>
        /// Type carries a custom action different from the routing action used on the points and
        /// arrow sizes. The "RightAngle" default is parsed through ConnectorType's converter, and
        /// the editor is again named by string.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(typeof(ConnectorType), "RightAngle"), CustomAction(typeof(ChangeConnectorTypeAffectsClearMiddlePointsAction)), DiagramCategory(DiagramCategory.Layout), TypeConverter(typeof(ConnectorTypeConverter)), Editor("CYMENEX.XtraDiagram.Native.ConnectorTypeEditor, CYMENEX.XtraDiagram", typeof(UITypeEditor)), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_Type)]
        ConnectorType Type { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_Content)]
        string Content { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_BeginLeftLabel)]
        string BeginLeftLabel { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_BeginRightLabel)]
        string BeginRightLabel { get; set; }
        /// <summary>
        /// The d suffix makes the default a double. DefaultValue is compared with Equals, and a
        /// boxed int 12 never equals a double, so without the suffix the property would always look
        /// changed from its default.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(12d), DiagramCategory(DiagramCategory.Appearance), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_BeginLabelArrowOffset)]
        double BeginLabelArrowOffset { get; set; }
        [XtraSerializableProperty, DefaultValue(2d), DiagramCategory(DiagramCategory.Appearance), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_BeginLabelConnectorOffset)]
        double BeginLabelConnectorOffset { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_EndLeftLabel)]
        string EndLeftLabel { get; set; }
        [XtraSerializableProperty, DefaultValue(null), DiagramCategory(DiagramCategory.Common), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_EndRightLabel)]
        string EndRightLabel { get; set; }
        [XtraSerializableProperty, DefaultValue(12d), DiagramCategory(DiagramCategory.Appearance), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_EndLabelArrowOffset)]
        double EndLabelArrowOffset { get; set; }
        [XtraSerializableProperty, DefaultValue(2d), DiagramCategory(DiagramCategory.Appearance), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_EndLabelConnectorOffset)]
        double EndLabelConnectorOffset { get; set; }
        /// <summary>
        /// "White" is converted into a BrushInfo by that type's converter when the attribute is
        /// built.
        /// </summary>
        [XtraSerializableProperty, DefaultValue(typeof(BrushInfo), "White"), DiagramCategory(DiagramCategory.Appearance), PropertiesPanelDisplayName(DiagramControlStringId.PropertiesPanel_ContentBackground)]
        BrushInfo ContentBackground { get; set; }
        /// <summary>
        /// BeginItem and EndItem are not marked XtraSerializableProperty, unlike
        /// BeginItemPointIndex and EndItemPointIndex.
        /// </summary>
        [DefaultValue(null), DiagramCategory(DiagramCategory.Layout)]
        IDiagramItem BeginItem { get; set; }
        [DefaultValue(null), DiagramCategory(DiagramCategory.Layout)]
        IDiagramItem EndItem { get; set; }
        void InvalidateAppearance();
        void UpdateRoute();
        Size GetTextSize(string text);
        /// <summary>
        /// Optional parameter defaults declared on an interface are bound at the call site. A call
        /// made through IDiagramConnector that omits labelType therefore passes null, whatever
        /// default an implementation declares.
        /// </summary>
        IEnumerable<string> GetContentAsMultilineText(ConnectorLabelType? labelType = null);
        Rect BackgroundLabelBounds(ConnectorLabelType? labelType = null);
        Rect TextLabelBounds(ConnectorLabelType? labelType = null);
    }
}
