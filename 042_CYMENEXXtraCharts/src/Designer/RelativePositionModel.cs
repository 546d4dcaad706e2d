/*
 * Designer model that exposes a chart annotation's relative position, its connector length and
 * angle, as editable properties with display names and a category. Getters read straight from the
 * wrapped position object, while setters pass a property name and value to the inherited
 * SetProperty.
 */
using CYMENEX.XtraCharts;
using System.ComponentModel;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
	
	// CYMENEX.XtraCharts.RelativePosition
	[
	CYMENEX.XtraCharts.Designer.Native.ModelOf(typeof(CYMENEX.XtraCharts.RelativePosition)),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.RelativePositionTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RelativePosition")
	]
	public class RelativePositionModel : AnnotationShapePositionModel {
		/// <summary>
		/// The constructor hands the base a RelativePosition, so this cast relies on the base
		/// returning that same object.
		/// </summary>
		protected RelativePosition ShapePosition { get { return (RelativePosition)base.ShapePosition; } }
		
		// CYMENEX.XtraCharts.RelativePosition.ConnectorLength 
		[
		CYMENEX.XtraCharts.Designer.Native.PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RelativePosition.ConnectorLength"),
		CYMENEX.XtraCharts.Designer.Native.LocalizableCategory(CYMENEX.XtraCharts.Designer.Native.DesignerCategories.General)
		]
		public double ConnectorLength {
			get { return ShapePosition.ConnectorLength; }
			// The change goes through SetProperty by name rather than being assigned to the
			// wrapped object here.
			set { SetProperty("ConnectorLength", value); }
		}
		
		// CYMENEX.XtraCharts.RelativePosition.Angle 
		[
		CYMENEX.XtraCharts.Designer.Native.PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RelativePosition.Angle"),
		CYMENEX.XtraCharts.Designer.Native.LocalizableCategory(CYMENEX.XtraCharts.Designer.Native.DesignerCategories.General)
		]
		public double Angle {
			get { return ShapePosition.Angle; }
			set { SetProperty("Angle", value); }
		}

		/// <summary>
		/// Protected internal, so only derived types or code in this assembly can create the model.
		/// </summary>
		protected internal RelativePositionModel(RelativePosition shapePosition, CustomModelProvider customModelProvider) : base(shapePosition, customModelProvider) { }
	}
}
