/*
 * Abstract base for the secondary axis collection models. It supplies the shared "Axis" tree
 * image, an Axis2DModel indexer and a plain collection tree element.
 */
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SecondaryAxisCollection))]
	public abstract class SecondaryAxisCollectionModel : ChartElementNamedCollectionModel {
		protected internal override string ChartTreeImageKey { 
			get { return "Axis"; }
		}
		/// <summary>
		/// Subclasses hide this indexer again with their own narrower axis model type.
		/// </summary>
		public new Axis2DModel this[int index] {
			get {
				return (Axis2DModel)base[index];
			}
		}
		protected internal SecondaryAxisCollectionModel(SecondaryAxisCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider) { }
		/// <summary>
		/// The parentCollection argument is not used.
		/// </summary>
		internal override CYMENEX.XtraCharts.Designer.Native.ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeCollectionElement(this);
		}
	}
}
