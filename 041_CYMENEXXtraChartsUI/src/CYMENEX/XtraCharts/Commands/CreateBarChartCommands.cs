/*
 * Defines fourteen command classes, one for each bar-style chart view. Each returns fixed values
 * for an image name, two localized string ids, a command id and the chart view type, and passes
 * its ISupportBarsInteraction control unchanged to its base constructor. Six classes derive from
 * CreateBar3DChartCommandBase and the other eight from CreateChartCommandBase. When adding a bar
 * command, picking the base class is the one decision beyond the constants. None of the classes
 * keeps fields or state.
 */
namespace CYMENEX.XtraCharts.Commands {
    /// <summary>
    /// Plain bar view. For it the image is "CreateBarChart", the caption id is CmdCreateBarChart,
    /// the description id is CmdCreateBarChartDescription, the command id is CreateBarChart and the
    /// view type is Bar.
    /// </summary>
    public class CreateBarChartCommand : CreateChartCommandBase {
        public CreateBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateBarChart; } }
        /// <summary>
        /// The view type is the only protected override. It is the value that ties this command to
        /// a particular bar view.
        /// </summary>
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.Bar; } }
    }

    /// <summary>
    /// First of the six classes built on CreateBar3DChartCommandBase. Apart from the base class,
    /// its members have the same shape as the flat bar command.
    /// </summary>
    public class CreateBar3DChartCommand : CreateBar3DChartCommandBase {
        public CreateBar3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateBar3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateBar3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateBar3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateBar3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.Bar3D; } }
    }

    /// <summary>
    /// Full-stacked flat bar, on CreateChartCommandBase.
    /// </summary>
    public class CreateFullStackedBarChartCommand : CreateChartCommandBase {
        public CreateFullStackedBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedBar; } }
    }

    /// <summary>
    /// 3D full-stacked bar. It switches to the 3D base, as each 3D bar class in this file does.
    /// </summary>
    public class CreateFullStackedBar3DChartCommand : CreateBar3DChartCommandBase {
        public CreateFullStackedBar3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateFullStackedBar3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedBar3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateFullStackedBar3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateFullStackedBar3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.FullStackedBar3D; } }
    }

    /// <summary>
    /// Side-by-side full-stacked bar. "SideBySide" leads every value, matching
    /// ViewType.SideBySideFullStackedBar.
    /// </summary>
    public class CreateSideBySideFullStackedBarChartCommand : CreateChartCommandBase {
        public CreateSideBySideFullStackedBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSideBySideFullStackedBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideFullStackedBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideFullStackedBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSideBySideFullStackedBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SideBySideFullStackedBar; } }
    }

    /// <summary>
    /// 3D side-by-side full-stacked bar, on CreateBar3DChartCommandBase.
    /// </summary>
    public class CreateSideBySideFullStackedBar3DChartCommand : CreateBar3DChartCommandBase {
        public CreateSideBySideFullStackedBar3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSideBySideFullStackedBar3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideFullStackedBar3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideFullStackedBar3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSideBySideFullStackedBar3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SideBySideFullStackedBar3D; } }
    }

    /// <summary>
    /// Side-by-side stacked bar, on the flat base.
    /// </summary>
    public class CreateSideBySideStackedBarChartCommand : CreateChartCommandBase {
        public CreateSideBySideStackedBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSideBySideStackedBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideStackedBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideStackedBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSideBySideStackedBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SideBySideStackedBar; } }
    }

    /// <summary>
    /// 3D side-by-side stacked bar. Its description id is
    /// CmdCreateSideBySideStackedBar3DChartDescription.
    /// </summary>
    public class CreateSideBySideStackedBar3DChartCommand : CreateBar3DChartCommandBase {
        public CreateSideBySideStackedBar3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSideBySideStackedBar3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideStackedBar3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideStackedBar3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSideBySideStackedBar3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SideBySideStackedBar3D; } }
    }

    /// <summary>
    /// Stacked flat bar.
    /// </summary>
    public class CreateStackedBarChartCommand : CreateChartCommandBase {
        public CreateStackedBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedBar; } }
    }

    /// <summary>
    /// Waterfall view. It has no stacked or 3D sibling in this file and derives from
    /// CreateChartCommandBase.
    /// </summary>
    public class CreateWaterfallChartCommand : CreateChartCommandBase {
        public CreateWaterfallChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateWaterfallChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateWaterfallChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateWaterfallChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateWaterfallChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.Waterfall; } }
    }

    /// <summary>
    /// 3D stacked bar, on CreateBar3DChartCommandBase.
    /// </summary>
    public class CreateStackedBar3DChartCommand : CreateBar3DChartCommandBase {
        public CreateStackedBar3DChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateStackedBar3DChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateStackedBar3DChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateStackedBar3DChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateStackedBar3DChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.StackedBar3D; } }
    }

    /// <summary>
    /// The Manhattan bar view has no "3D" in any of its five values, yet it derives from
    /// CreateBar3DChartCommandBase. The base class therefore cannot be inferred from the name, and
    /// a new command should copy the base of the view it resembles.
    /// </summary>
    public class CreateManhattanBarChartCommand : CreateBar3DChartCommandBase {
        public CreateManhattanBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateManhattanBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateManhattanBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateManhattanBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateManhattanBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.ManhattanBar; } }
    }

    /// <summary>
    /// Range bar view, on CreateChartCommandBase.
    /// </summary>
    public class CreateRangeBarChartCommand : CreateChartCommandBase {
        public CreateRangeBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateRangeBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateRangeBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateRangeBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateRangeBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.RangeBar; } }
    }

    /// <summary>
    /// Side-by-side range bar and the last bar command. It uses the flat base, like the plain range
    /// bar.
    /// </summary>
    public class CreateSideBySideRangeBarChartCommand : CreateChartCommandBase {
        public CreateSideBySideRangeBarChartCommand(CYMENEX.XtraCharts.Native.ISupportBarsInteraction control) : base(control) { }
        public override string ImageName { get { return "CreateSideBySideRangeBarChart"; } }
        public override Localization.ChartStringId DescriptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideRangeBarChartDescription; } }
        public override Localization.ChartStringId MenuCaptionStringId { get { return Localization.ChartStringId.CmdCreateSideBySideRangeBarChart; } }
        public override ChartCommandId Id { get { return ChartCommandId.CreateSideBySideRangeBarChart; } }
        protected override CYMENEX.XtraCharts.ViewType ChartViewType { get { return XtraCharts.ViewType.SideBySideRangeBar; } }
    }
}
