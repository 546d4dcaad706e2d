/*
 * Abstract designer model wrapping a Diagram, which reports an options control and supplies the
 * chart tree's image key and node.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(Diagram))]
	[HasOptionsControl()]
	[TypeConverter(typeof(CYMENEX.Utils.Design.LocalizableExpandableObjectTypeConverter))]
	public abstract class DiagramModel : ChartElementModel
	{
		#region Properties (3) 

		internal override bool HasOptionsControl
		{
			get { return true; }
		}

		protected internal Diagram Diagram
		{
			// The cast throws if ChartElement is not a Diagram; the constructor passes a Diagram
			// to the base.
			get { return (Diagram)ChartElement; }
		}

		protected internal override string ChartTreeImageKey
		{
			// Subclasses share this key unless they override it.
			get { return "XYDiagram2D"; }
		}

		#endregion Properties 

		#region Constructor (1) 

		protected internal DiagramModel(Diagram diagram, CustomModelProvider customModelProvider)
			: base(diagram, customModelProvider)
		{
		}

		#endregion Constructor 

		#region Methods (1) 

		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection)
		{
			// The parent collection is ignored.
			return new ChartTreeDiagramElement(this);
		}

		#endregion Methods 
	}
}
