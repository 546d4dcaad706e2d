/*
 * Defines eighteen command classes, one for each area-style chart view. Each class differs from
 * the others only in the constant values it returns. Each one passes its ISupportBarsInteraction
 * argument unchanged to CreateChartCommandBase and overrides five members: an image name string,
 * two localized string ids for the description and the menu caption, a ChartCommandId, and the
 * protected ChartViewType. No class keeps fields or state of its own, so all other behavior comes
 * from the base class. The 3D area variants use the same CreateChartCommandBase as the flat ones,
 * not a separate 3D base.
 */
namespace CYMENEX.XtraCharts.Commands {
    /// <summary>
    /// Plain area view. Its five values set the naming pattern that every class in this file
    /// repeats. For CreateAreaChart the image is "CreateAreaChart", the caption id is
    /// CmdCreateAreaChart, the description id is CmdCreateAreaChartDescription, the command id is
    /// CreateAreaChart and the view type is Area.
    /// </summary>
    public class CreateAreaChartCommand : CreateChartCommandBase {
        /// <summary>
        /// Passes the control straight to the base constructor. The class adds no check of its own,
        /// so a null control is not caught here.
        /// </summary>
        public CreateAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        /// <summary>
        /// The image name is a bare string literal, so a misspelling still compiles. A misspelled
        /// enum member in the ids below would fail to compile instead. Keep this literal equal to
        /// the ChartCommandId member name by hand.
        /// </summary>
        public override string ImageName { get { return "CreateAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateAreaChart; } }
        /// <summary>
        /// ChartViewType is the only protected override and the only value that names a chart view
        /// rather than UI text or an id. If it were set to a non-area ViewType, the command would
        /// stand for that view while its caption and image still describe an area chart.
        /// </summary>
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.Area; } }
    }

    /// <summary>
    /// 3D counterpart of the plain area command. It still derives from CreateChartCommandBase, so
    /// it gets no 3D-specific base class the way the 3D bar commands do.
    /// </summary>
    public class CreateArea3DChartCommand : CreateChartCommandBase {
        public CreateArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.Area3D; } }
    }

    /// <summary>
    /// Full-stacked flat area. It pairs with CreateFullStackedArea3DChartCommand, which differs
    /// only by adding "3D" to each of the five values.
    /// </summary>
    public class CreateFullStackedAreaChartCommand : CreateChartCommandBase {
        public CreateFullStackedAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedArea; } }
    }

    /// <summary>
    /// Traced for this class: image "CreateFullStackedArea3DChart", caption id
    /// CmdCreateFullStackedArea3DChart, description id CmdCreateFullStackedArea3DChartDescription,
    /// command id CreateFullStackedArea3DChart, view FullStackedArea3D.
    /// </summary>
    public class CreateFullStackedArea3DChartCommand : CreateChartCommandBase {
        public CreateFullStackedArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedArea3D; } }
    }

    /// <summary>
    /// Full-stacked spline area. The stacking word comes before "Spline" in every value, matching
    /// ViewType.FullStackedSplineArea. A new spline variant must use the same word order, or its
    /// enum references will not match existing members.
    /// </summary>
    public class CreateFullStackedSplineAreaChartCommand : CreateChartCommandBase {
        public CreateFullStackedSplineAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedSplineAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedSplineAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedSplineAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedSplineAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedSplineArea; } }
    }

    /// <summary>
    /// 3D full-stacked spline area. Like every class here it has a single constructor, so it can
    /// only be created with a control argument.
    /// </summary>
    public class CreateFullStackedSplineArea3DChartCommand : CreateChartCommandBase {
        public CreateFullStackedSplineArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedSplineArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedSplineArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedSplineArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedSplineArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedSplineArea3D; } }
    }

    /// <summary>
    /// Spline area without stacking. It pairs with CreateSplineArea3DChartCommand below.
    /// </summary>
    public class CreateSplineAreaChartCommand : CreateChartCommandBase {
        public CreateSplineAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSplineAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSplineAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSplineAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSplineAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SplineArea; } }
    }

    /// <summary>
    /// 3D spline area. Its view type is SplineArea3D, and it derives from the same base as the flat
    /// spline area.
    /// </summary>
    public class CreateSplineArea3DChartCommand : CreateChartCommandBase {
        public CreateSplineArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSplineArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSplineArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSplineArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSplineArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SplineArea3D; } }
    }

    /// <summary>
    /// Stacked flat area. The classes in this file are not grouped by variant, and their order has
    /// no effect because each is an independent type.
    /// </summary>
    public class CreateStackedAreaChartCommand : CreateChartCommandBase {
        public CreateStackedAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedArea; } }
    }

    /// <summary>
    /// Stacked step area. This file has no 3D class for it or for the full-stacked step area below,
    /// while the plain step area does have one.
    /// </summary>
    public class CreateStackedStepAreaChartCommand : CreateChartCommandBase {
        public CreateStackedStepAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedStepAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedStepAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedStepAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedStepAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedStepArea; } }
    }

    /// <summary>
    /// Full-stacked step area, with view type FullStackedStepArea. It has no 3D sibling in this
    /// file.
    /// </summary>
    public class CreateFullStackedStepAreaChartCommand : CreateChartCommandBase {
        public CreateFullStackedStepAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedStepAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedStepAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedStepAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedStepAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedStepArea; } }
    }

    /// <summary>
    /// 3D stacked area. It is declared apart from its flat form, CreateStackedAreaChartCommand, but
    /// returns the same names with "3D" added.
    /// </summary>
    public class CreateStackedArea3DChartCommand : CreateChartCommandBase {
        public CreateStackedArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedArea3D; } }
    }

    /// <summary>
    /// Stacked spline area. "Stacked" comes before "Spline" here, in the same order as the
    /// full-stacked spline classes.
    /// </summary>
    public class CreateStackedSplineAreaChartCommand : CreateChartCommandBase {
        public CreateStackedSplineAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedSplineAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedSplineAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedSplineAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedSplineAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedSplineArea; } }
    }

    /// <summary>
    /// 3D stacked spline area, with view type StackedSplineArea3D.
    /// </summary>
    public class CreateStackedSplineArea3DChartCommand : CreateChartCommandBase {
        public CreateStackedSplineArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedSplineArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedSplineArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedSplineArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedSplineArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedSplineArea3D; } }
    }

    /// <summary>
    /// Step area without stacking. It is the only step variant in this file that has a 3D sibling.
    /// </summary>
    public class CreateStepAreaChartCommand : CreateChartCommandBase {
        public CreateStepAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStepAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStepAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStepAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStepAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StepArea; } }
    }

    /// <summary>
    /// 3D step area. Its image "CreateStepArea3DChart" and command id CreateStepArea3DChart must
    /// stay in step with each other by hand.
    /// </summary>
    public class CreateStepArea3DChartCommand : CreateChartCommandBase {
        public CreateStepArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStepArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStepArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStepArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStepArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StepArea3D; } }
    }

    /// <summary>
    /// Range area view. Like the others, it supplies only constants to CreateChartCommandBase.
    /// </summary>
    public class CreateRangeAreaChartCommand : CreateChartCommandBase {
        public CreateRangeAreaChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateRangeAreaChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateRangeAreaChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateRangeAreaChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateRangeAreaChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.RangeArea; } }
    }

    /// <summary>
    /// 3D range area and the last area command. It still uses CreateChartCommandBase rather than a
    /// 3D base class.
    /// </summary>
    public class CreateRangeArea3DChartCommand : CreateChartCommandBase {
        public CreateRangeArea3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateRangeArea3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateRangeArea3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateRangeArea3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateRangeArea3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.RangeArea3D; } }
    }
}
