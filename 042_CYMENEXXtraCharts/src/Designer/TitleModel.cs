/*
 * Designer models for chart titles, built as a chain of abstract classes: TitleModel, then
 * MultilineTitleModel, then AlignedTitleModel. Each adds properties and redeclares Title with a
 * narrower cast over the one above it. Getters read the wrapped title object; setters pass the
 * value to SetProperty by property name. None of these can be instantiated, so concrete title
 * models must derive from them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(Title))]
	public abstract class TitleModel : TitleBaseModel {
		protected Title Title { get { return (Title)base.Title; } }

		[ PropertyForOptions(100, "General"), 
		DependentUpon("Visible"), LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Title.Text") ]
		public string Text {
			get { return Title.Text; }
			set { SetProperty("Text", value); }
		}

		protected internal TitleModel(Title title, CustomModelProvider customModelProvider) : base(title, customModelProvider) {
		}
	}

	[ModelOf(typeof(MultilineTitle))]
	public abstract class MultilineTitleModel : TitleModel {
		/// <summary>
		/// Hides TitleModel.Title. Members of TitleModel such as Text keep using the Title-typed
		/// view, while code here sees the MultilineTitle.
		/// </summary>
		protected MultilineTitle Title { get { return (MultilineTitle)base.Title; } }

		/// <summary>
		/// Lines is shown under the display name Text, edited as a string collection and converted
		/// with the string-array converter.
		/// </summary>
		[ PropertyForOptions(100, "General"), DesignerDisplayName("Text"), LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(StringArrayTypeConverter)), Editor(typeof(StringCollectionEditor), typeof(UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MultilineTitle.Lines") ]
		public String[] Lines {
			get { return Title.Lines; }
			set { SetProperty("Lines", value); }
		}

		protected internal MultilineTitleModel(MultilineTitle title, CustomModelProvider customModelProvider) : base(title, customModelProvider) {
		}
	}

	[ModelOf(typeof(AlignedTitle))]
	public abstract class AlignedTitleModel : MultilineTitleModel {
		protected AlignedTitle Title { get { return (AlignedTitle)base.Title; } }

		[ PropertyForOptions, DependentUpon("Visible"), LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AlignedTitle.WordWrap"), ]
		public bool WordWrap {
			get { return Title.WordWrap; }
			set { SetProperty("WordWrap", value); }
		}

		/// <summary>
		/// Unlike WordWrap, MaxLineCount has no DependentUpon link to Visible.
		/// </summary>
		[ PropertyForOptions, LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AlignedTitle.MaxLineCount"), ]
		public int MaxLineCount {
			get { return Title.MaxLineCount; }
			set { SetProperty("MaxLineCount", value); }
		}

		/// <summary>
		/// Alignment uses StringAlignment from System.Drawing, with its own converter for display
		/// in the property grid.
		/// </summary>
		[ PropertyForOptions, LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(StringAlignmentTypeConvertor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AlignedTitle.Alignment"), ]
		public StringAlignment Alignment {
			get { return Title.Alignment; }
			set { SetProperty("Alignment", value); }
		}

		protected internal AlignedTitleModel(AlignedTitle title, CustomModelProvider customModelProvider) : base(title, customModelProvider) {
		}
	}
}
