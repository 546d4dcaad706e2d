/*
 * Abstract designer model for dockable titles, layered on AlignedTitleModel. Its own properties
 * (Visibility, Text, Dock and Indent) read the wrapped DockableTitle and write through
 * SetProperty. The inherited Lines, TextColor, WordWrap, MaxLineCount and Alignment are redeclared
 * with new only to attach display names, categories, editors and DependentUpon("Visibility"), and
 * they forward to the base unchanged. The ISupportModelVisibility contract is met by mapping its
 * Boolean onto the three-state Visibility.
 */
namespace CYMENEX.XtraCharts.Designer {
	using System.Drawing;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Design;


	[ModelOf(typeof(DockableTitle))]
	public abstract class DockableTitleModel : AlignedTitleModel, ISupportModelVisibility {
		protected DockableTitle Title { get { return (DockableTitle)base.Title; } }

		[
		PropertyForOptions,
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DockableTitle.Visibility")
		]
		public DefaultBoolean Visibility {
			get { return Title.Visibility; }
			set { SetProperty("Visibility", value); }
		}

		[LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Title.Text")]
		public string Text {
			get { return Title.Text; }
			set { SetProperty("Text", value); }
		}

		/// <summary>
		/// Lines gets a string-collection editor and a string-array converter.
		/// DesignerDisplayName("Text") presents it under the name Text, next to the separate Text
		/// property above, which goes to Title.Text instead.
		/// </summary>
		[
		Editor(typeof(XtraCharts.Design.StringCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		PropertyForOptions(100, "General"),
		DesignerDisplayName("Text"),
		DependentUpon("Visibility"), LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MultilineTitle.Lines"),
		TypeConverter(typeof(XtraCharts.Design.StringArrayTypeConverter))
		]
		public new string[] Lines {
			get { return base.Lines; }
			set { base.Lines = value; }
		}
		[
		LocalizableCategory(DesignerCategories.Appearance),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TitleBase.TextColor"),
		]
		public new Color TextColor {
			get { return base.TextColor; }
			set { base.TextColor = value; }
		}


		[
		PropertyForOptions,
		DependentUpon("Visibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AlignedTitle.WordWrap"),
		]
		public new bool WordWrap {
			get { return base.WordWrap; }
			set { base.WordWrap = value; }
		}

		[
		PropertyForOptions,
		DependentUpon("Visibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AlignedTitle.MaxLineCount")
		]
		public new int MaxLineCount {
			get { return base.MaxLineCount; }
			set { base.MaxLineCount = value; }
		}

		[
		PropertyForOptions,
		LocalizableCategory(DesignerCategories.Behavior),
		DependentUpon("Visibility"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DockableTitle.Dock")
		]
		public ChartTitleDockStyle Dock {
			get { return Title.Dock; }
			set { SetProperty("Dock", value); }
		}

		[
		PropertyForOptions,
		LocalizableCategory(DesignerCategories.Behavior),
		DependentUpon("Visibility"),
		TypeConverter(typeof(StringAlignmentTypeConvertor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AlignedTitle.Alignment")
		]
		public new StringAlignment Alignment {
			get { return base.Alignment; }
			set { base.Alignment = value; }
		}

		[
		PropertyForOptions,
		LocalizableCategory(DesignerCategories.Behavior),
		DependentUpon("Visibility"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DockableTitle.Indent")
		]
		public int Indent {
			get { return Title.Indent; }
			set { SetProperty("Indent", value); }
		}

		/// <summary>
		/// Explicit interface mapping in which only False counts as hidden, so both Default and
		/// True read as visible. Writing true stores True and writing false stores False. As a
		/// result, a Default value becomes explicit after any write through the interface.
		/// </summary>
		bool ISupportModelVisibility.Visible {
			get { return Visibility != DefaultBoolean.False; }
			set { Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; }
		}
		/// <summary>
		/// A separate stored flag that the property grid does not show. It is not the interface
		/// member above and does not touch Visibility, so Visible read on the class and Visible
		/// read through ISupportModelVisibility can disagree.
		/// </summary>
		[Browsable(false)]
		public bool Visible { get; set; }

		protected internal DockableTitleModel(DockableTitle title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}
}
