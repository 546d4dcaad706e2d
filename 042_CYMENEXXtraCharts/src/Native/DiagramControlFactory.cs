/*
 * Chooses the wizard control that edits a chart diagram. It maps five diagram types to their
 * controls and shows a not-found control when no diagram is given.
 */
using CYMENEX.XtraCharts.Wizard.ChartDiagramControls;

namespace CYMENEX.XtraCharts.Native
{
class DiagramControlFactory : WizardControlBaseFactory<Diagram, DiagramControlBase>
	{
	protected override void Initialize()
		{
		this.Register(typeof(XYDiagram2D), typeof(XYDiagramControl));
		this.Register(typeof(XYDiagram3D), typeof(XYDiagram3DControl));
		this.Register(typeof(SimpleDiagram), typeof(PieDiagramControl));
		this.Register(typeof(SimpleDiagram3D), typeof(Pie3DDiagramControl));
		this.Register(typeof(RadarDiagram), typeof(RadarDiagramControl));
		}

	public override DiagramControlBase CreateInstance(Diagram type)
		{
		// Without this check the base method would call GetType on null.
		if(type != null)
			return base.CreateInstance(type);
		return new DiagramNotFoundControl();
		}
	}
}
