/*
 * Single Build step that takes a chart model Palette.
 */
namespace CYMENEX.SyvoRia.Model.ModelChart {
	#region IModelViewBuilder
	public interface IModelViewBuilder {
		void Build(Charts.Model.Palette palette);
	}
	#endregion
}
