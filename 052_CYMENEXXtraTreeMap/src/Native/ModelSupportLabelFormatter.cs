/*
 * Adapts a model label formatter to the tree map's label formatter interface. It wraps the source
 * and label objects in a LabelPointData with a NaN value and returns the model formatter's text.
 */
using CYMENEX.Charts.Model;

namespace CYMENEX.XtraTreeMap.Native
{
	class ModelSupportLabelFormatter : CYMENEX.TreeMap.Native.ILabelFormatter
	{
		readonly IDataLabelFormatter formatter;

		public ModelSupportLabelFormatter(IDataLabelFormatter formatter)
		{
			this.formatter = formatter;
		}
		#region ILabelFormatter Members
		public string GetDataLabelText(object sourceObject, object labelObject)
		{
			LabelPointData info = new LabelPointData(sourceObject, labelObject, double.NaN);
			return formatter.GetDataLabelText(info);
		}
		#endregion
	}
}
