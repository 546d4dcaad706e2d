/*
 * Wraps a DataContainer for the designer and holds models for its series template and calculated
 * fields, both created once in the constructor. SeriesDataMember and ValidateDataMembers are
 * written through SetProperty. DataSource is written through a SetDataSourceCommand that exists
 * only after InitializeCommandManager, so that call must come before any assignment to DataSource.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(DataContainer))]
	public class DataContainerModel : ChartElementModel
	{
		private readonly SeriesTemplateModel seriesTemplate;

		private readonly ChartCalculatedFieldCollectionModel calculatedFields;

		private SetDataSourceCommand setDataSourceCommand;

		private DataContainer DataContainer
		{
			get
			{
				return (DataContainer)base.ChartElement;
			}
		}

		public string DataMember
		{
			get
			{
				return this.DataContainer.DataMember;
			}
		}

		public object DataSource
		{
			get
			{
				// Reports the container's ActualDataSource rather than echoing back the value
				// assigned through the setter.
				return this.DataContainer.ActualDataSource;
			}
			set
			{
				this.SetDataSource(value);
			}
		}

		public string SeriesDataMember
		{
			get
			{
				return this.DataContainer.SeriesDataMember;
			}
			set
			{
				base.SetProperty("SeriesDataMember", value);
			}
		}

		public bool ValidateDataMembers
		{
			get
			{
				return this.DataContainer.ValidateDataMembers;
			}
			set
			{
				base.SetProperty("ValidateDataMembers", value);
			}
		}

		public ChartCalculatedFieldCollectionModel CalculatedFields
		{
			get
			{
				return this.calculatedFields;
			}
		}

		public SeriesTemplateModel SeriesTemplate
		{
			get
			{
				return this.seriesTemplate;
			}
		}

		protected internal DataContainerModel(DataContainer dataContainer, CustomModelProvider customModelProvider) : base(dataContainer, customModelProvider)
		{
			this.seriesTemplate = base.CreateModelItem<SeriesTemplateModel>(dataContainer.SeriesTemplate);
			this.calculatedFields = base.CreateModelItem<ChartCalculatedFieldCollectionModel>(dataContainer.CalculatedFields);
		}

		private void SetDataSource(object value)
		{
			// Passes this model, the property name, the new value and this model's parent to the
			// command.
			this.setDataSourceCommand.Execute(new SetDataSourceCommandParameter(this, "DataSource", value, base.Parent));
		}

		internal override void InitializeCommandManager(CommandManager commandManager)
		{
			base.InitializeCommandManager(commandManager);
			// The series template shares this command manager; the calculated fields model is not
			// given it here.
			this.seriesTemplate.InitializeCommandManager(commandManager);
			this.setDataSourceCommand = new SetDataSourceCommand(commandManager);
		}

		internal override void AddChildren()
		{
			// Only the calculated fields become a child; the series template is reached through
			// the SeriesTemplate property instead.
			base.Children.Add(this.calculatedFields);
			base.AddChildren();
		}

		internal override void Update()
		{
			this.calculatedFields.Update();
			// Parent is set before the template's Update so that the update runs with this
			// container as its parent.
			this.seriesTemplate.Parent = this;
			this.seriesTemplate.Update();
			base.ClearChildren();
			this.AddChildren();
			base.Update();
		}
	}
}
