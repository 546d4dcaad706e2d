/*
 * Picks the wizard control for a series view. It registers four series view base types, and
 * GetControlType's base-type walk resolves each concrete view to one of them.
 */
using CYMENEX.XtraCharts.Wizard.SeriesViewControls;

namespace CYMENEX.XtraCharts.Native
{
class SeriesViewControlFactory : WizardControlBaseFactory<SeriesViewBase, SeriesViewControlBase>
	{
	protected override void Initialize()
		{
		this.Register(typeof(XYDiagram2DSeriesViewBase), typeof(XYDiagramSeriesViewBaseControl));
		this.Register(typeof(RadarSeriesViewBase), typeof(RadarSeriesViewControl));
		this.Register(typeof(XYDiagram3DSeriesViewBase), typeof(XYDiagram3DSeriesViewBaseControl));
		this.Register(typeof(SimpleDiagramSeriesViewBase), typeof(SimpleDiagramSeriesViewBaseControl));
		}
	}
}
