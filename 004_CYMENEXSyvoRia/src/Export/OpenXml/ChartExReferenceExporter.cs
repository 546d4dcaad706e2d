/*
 * Registers hidden workbook defined names for the cell-range formulas in an extended chart and
 * records each generated name in the caller's list. PopulateDefinedNames first chooses a name
 * generator from the chart layout. It then walks the chart's data dimensions and series texts in
 * vertical or horizontal order, and both paths end in CreateDefinedName. The two lists passed to
 * the constructor are filled in place. The per-layout counters last as long as the instance, so
 * names stay unique across several charts exported with it.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml
{
	public class ChartExReferenceExporter
	{
		private readonly List<DefinedNameBase> definedNames;
		private readonly List<string> dataRefNames;
		private readonly List<string> seriesNames;
		/// <summary>
		/// Set by PopulateDefinedNames; CreateDefinedName calls it, so it must be assigned before
		/// any reference is processed.
		/// </summary>
		private Func<string> getNextName;
		private int funnelId;
		private int regionMapId;
		private int othersId;
		private int typeId;
		/// <summary>
		/// Category names are cached for one PopulateDefinedNames call, so all data entries share a
		/// single defined name per category range.
		/// </summary>
		private string categoryFormulaRef;
		private string categoryNameFormulaRef;
		public ChartExReferenceExporter(List<DefinedNameBase> definedNames, List<string> dataRefNames)
		{
			this.definedNames = definedNames;
			this.dataRefNames = dataRefNames;
			seriesNames = new List<string>();
		}
		public void PopulateDefinedNames(ChartEx chartEx)
		{
			// The generator must be chosen before processing, because typeId and the counter it
			// uses decide every name created below.
			getNextName = ChooseNamingMethod(chartEx.Layout);
			ChartViewSeriesDirection direction = chartEx.GetDirection();
			if(direction == ChartViewSeriesDirection.Vertical)
				ProcessRefsVertically(chartEx.Data, chartEx.Series);
			else
				ProcessRefsHorizontally(chartEx.Data, chartEx.Series);
			// Resets per-chart state so the next chart's series and category names are not reused;
			// the counters are deliberately kept.
			seriesNames.Clear();
			categoryFormulaRef = (string)null;
			categoryNameFormulaRef = (string)null;
		}
		private void ProcessRefsVertically(ChartDataExCollection data, SeriesExCollection series)
		{
			// Entries are null where a series text is not a ChartTextRef; the list stays aligned
			// with the data index so data entry j pairs with series j.
			List<ChartTextRef> list = new List<ChartTextRef>();
			for(int i = 0; i < series.Count; i++)
			{
				ChartTextRef chartTextRef = series[i].Text as ChartTextRef;
				list.Add(chartTextRef);
			}
			for(int j = 0; j < data.Count; j++)
				ProcessRefsVerticallyCore(list, data[j].Dimensions, j);
			// Series names are appended only after all data references.
			dataRefNames.AddRange(seriesNames);
		}
		private void ProcessRefsVerticallyCore(List<ChartTextRef> seriesNameRefs, ChartExDataDimensionCollection dimensions, int seriesIndex)
		{
			if(dimensions.Count == 0)
				return;
			// A non-numeric first dimension holds categories, and its numeric values are then read
			// from dimensions[1]; such an entry needs at least two dimensions.
			ChartExDataDimensionBase chartExDataDimensionBase = dimensions[0];
			bool flag = true;
			if(!chartExDataDimensionBase.IsNumeric)
			{
				flag = false;
				string name = ProcessStringDimensionNameRef(chartExDataDimensionBase.NameReference);
				string data2 = ProcessStringDimensionDataRef(chartExDataDimensionBase.DataReference);
				if(!string.IsNullOrEmpty(data2))
					dataRefNames.Add(data2);
				if(!string.IsNullOrEmpty(name))
					dataRefNames.Add(name);
			}
			ChartExDataDimensionBase chartExDataDimensionBase2 = (flag ? chartExDataDimensionBase : dimensions[1]);
			// Computed before ProcessSeriesName so the series can reuse this defined name rather
			// than creating another for the same range.
			string name2 = ProcessNumericDimensionRef(chartExDataDimensionBase2.NameReference);
			if(seriesIndex < seriesNameRefs.Count)
				ProcessSeriesName(seriesNameRefs[seriesIndex], name2);
			string data = ProcessNumericDimensionRef(chartExDataDimensionBase2.DataReference);
			if(!string.IsNullOrEmpty(data))
				dataRefNames.Add(data);
			if(!string.IsNullOrEmpty(name2))
				dataRefNames.Add(name2);
		}
		private void ProcessRefsHorizontally(ChartDataExCollection data, SeriesExCollection series)
		{
			// Unlike the vertical path, series names are created before any data names, so they
			// take the lowest counter values.
			for(int i = 0; i < series.Count; i++)
			{
				ChartTextRef chartTextRef = series[i].Text as ChartTextRef;
				if(chartTextRef != null)
					ProcessSeriesName(chartTextRef);
			}
			for(int j = 0; j < data.Count; j++)
				ProcessRefsHorizontallyCore(data[j].Dimensions);
			dataRefNames.AddRange(seriesNames);
		}
		private void ProcessRefsHorizontallyCore(ChartExDataDimensionCollection dimensions)
		{
			if(dimensions.Count == 0)
				return;
			ChartExDataDimensionBase chartExDataDimensionBase = dimensions[0];
			bool flag = true;
			if(!chartExDataDimensionBase.IsNumeric)
			{
				flag = false;
				string name = ProcessStringDimensionNameRef(chartExDataDimensionBase.NameReference);
				string data2 = ProcessStringDimensionDataRef(chartExDataDimensionBase.DataReference);
				if(!string.IsNullOrEmpty(data2))
					dataRefNames.Add(data2);
				if(!string.IsNullOrEmpty(name))
					dataRefNames.Add(name);
			}
			ChartExDataDimensionBase chartExDataDimensionBase2 = (flag ? chartExDataDimensionBase : dimensions[1]);
			string name2 = ProcessNumericDimensionRef(chartExDataDimensionBase2.NameReference);
			string data = ProcessNumericDimensionRef(chartExDataDimensionBase2.DataReference);
			if(!string.IsNullOrEmpty(data))
				dataRefNames.Add(data);
			if(!string.IsNullOrEmpty(name2))
				dataRefNames.Add(name2);
		}
		private string ProcessStringDimensionNameRef(ChartExDataReference nameReference)
		{
			// Only the first cell-range name reference creates a name; later calls return the
			// cached one even if their own formula differs.
			if(IsCellRangeFormula(nameReference) && string.IsNullOrEmpty(categoryNameFormulaRef))
				categoryNameFormulaRef = CreateDefinedName(nameReference.DocumentModel, nameReference.FormulaBody);
			return categoryNameFormulaRef;
		}
		private string ProcessStringDimensionDataRef(ChartExDataReference reference)
		{
			if(IsCellRangeFormula(reference) && string.IsNullOrEmpty(categoryFormulaRef))
				categoryFormulaRef = CreateDefinedName(reference.DocumentModel, reference.FormulaBody);
			return categoryFormulaRef;
		}
		/// <summary>
		/// Returns an empty string for non-range or missing formulas; callers skip empty results.
		/// </summary>
		private string ProcessNumericDimensionRef(ChartExDataReference reference)
		{
			string result = string.Empty;
			if(IsCellRangeFormula(reference))
				result = CreateDefinedName(reference.DocumentModel, reference.FormulaBody);
			return result;
		}
		private void ProcessSeriesName(ChartTextRef textRef, string name = null)
		{
			if(textRef != null && textRef.FormulaData.HasFormula && textRef.FormulaData.CurrentValue.IsCellRange)
			{
				// With no name supplied, a separate hidden name is created for the series text
				// formula.
				if(string.IsNullOrEmpty(name))
					name = CreateDefinedName(textRef.DocumentModel, textRef.FormulaBody);
				seriesNames.Add(name);
			}
		}
		private bool IsCellRangeFormula(ChartExDataReference reference)
		{
			if(reference != null && reference.FormulaData.HasFormula)
				return reference.FormulaData.CurrentValue.IsCellRange;
			return false;
		}
		private string CreateDefinedName(DocumentModel documentModel, string formulaBody)
		{
			// For example, the first reference of the first funnel chart gets "_xlchart.v2.0" and
			// the next gets "_xlchart.v2.1".
			string name = getNextName();
			DefinedName definedName = new DefinedName(documentModel, name, formulaBody, -1);
			// Marked hidden before being added to the shared list that the caller receives.
			definedName.SetIsHiddenCore(true);
			definedNames.Add((DefinedNameBase)definedName);
			return name;
		}
		private Func<string> ChooseNamingMethod(SeriesExLayout layout)
		{
			// Funnel and region-map layouts each have their own counter; every other layout shares
			// othersId under type 1.
			if(layout == SeriesExLayout.Funnel)
			{
				typeId = 2;
				return GetNextFunnelName;
			}
			if(layout == SeriesExLayout.RegionMap)
			{
				typeId = 5;
				return GetNextRegionMapName;
			}
			typeId = 1;
			return GetNextName;
		}
		private string GetNextFunnelName()
		{
			return GetNextNameCore(funnelId++);
		}
		private string GetNextRegionMapName()
		{
			return GetNextNameCore(regionMapId++);
		}
		private string GetNextName()
		{
			return GetNextNameCore(othersId++);
		}
		private string GetNextNameCore(int id)
		{
			// Uses the typeId set by the latest ChooseNamingMethod call together with the chosen
			// family's counter value.
			return $"_xlchart.v{typeId}.{id}";
		}
	}
}
