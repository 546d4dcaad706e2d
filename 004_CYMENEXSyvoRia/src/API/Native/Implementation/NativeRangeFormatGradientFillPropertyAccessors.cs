/*
 * Defines property accessors for the gradient fill of a cell range: the angle, the four edges of
 * the fill rectangle, the gradient stops and the fill type. Each class passes its range to
 * RangeFormatsValuePropertyAccessor and supplies a modifier of the matching type. The stops
 * accessor also edits the stop list. It reads the current collection with GetValue, builds a
 * changed collection through static helpers on GradientStopInfoIndexCollection, and writes that
 * collection back with SetValue. Each edit method returns the result of that SetValue call.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
	#region GradientFillDegreePropertyAccessor
	/// <summary>
	/// The gradient angle is held as a double, while the rectangle edges below are held as floats.
	/// </summary>
	public class GradientFillDegreePropertyAccessor : RangeFormatsValuePropertyAccessor<double>
	{
		public GradientFillDegreePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<double> CreateModifier()
		{
			return new GradientFillDegreePropertyModifier();
		}
	}
	#endregion
	#region GradientFillRectangleBottomPropertyAccessor
	/// <summary>
	/// This and the next three accessors each cover one edge of the fill rectangle, and they differ
	/// only in the modifier they return.
	/// </summary>
	public class GradientFillRectangleBottomPropertyAccessor : RangeFormatsValuePropertyAccessor<float>
	{
		public GradientFillRectangleBottomPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<float> CreateModifier()
		{
			return new GradientFillRectangleBottomPropertyModifier();
		}
	}
	#endregion
	#region GradientFillRectangleLeftPropertyAccessor
	public class GradientFillRectangleLeftPropertyAccessor : RangeFormatsValuePropertyAccessor<float>
	{
		public GradientFillRectangleLeftPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<float> CreateModifier()
		{
			return new GradientFillRectangleLeftPropertyModifier();
		}
	}
	#endregion
	#region GradientFillRectangleRightPropertyAccessor
	public class GradientFillRectangleRightPropertyAccessor : RangeFormatsValuePropertyAccessor<float>
	{
		public GradientFillRectangleRightPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<float> CreateModifier()
		{
			return new GradientFillRectangleRightPropertyModifier();
		}
	}
	#endregion
	#region GradientFillRectangleTopPropertyAccessor
	public class GradientFillRectangleTopPropertyAccessor : RangeFormatsValuePropertyAccessor<float>
	{
		public GradientFillRectangleTopPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<float> CreateModifier()
		{
			return new GradientFillRectangleTopPropertyModifier();
		}
	}
	#endregion
	#region GradientFillStopsPropertyAccessor
	public class GradientFillStopsPropertyAccessor : RangeFormatsValuePropertyAccessor<IGradientStopCollection>
	{
		public GradientFillStopsPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<IGradientStopCollection> CreateModifier()
		{
			return new GradientFillStopsPropertyModifier();
		}
		/// <summary>
		/// The new stop is built against the document model before the current collection is read.
		/// The combined collection is assembled with the document's gradient stop cache, and then
		/// it replaces the old collection through a single SetValue call.
		/// </summary>
		protected internal bool AddGradientStop(double position, Color color)
		{
			GradientStopInfo info = GradientStopInfo.Create(DocumentModel, position, color);
			IGradientStopCollection oldCollection = GetValue();
			GradientStopInfoCache cache = DocumentModel.Cache.GradientStopInfoCache;
			IGradientStopCollection newCollection = GradientStopInfoIndexCollection.GetNewCollectionWithAddedInfo(oldCollection, cache, info);
			return SetValue(newCollection);
		}
		protected internal bool ClearGradientStops()
		{
			// The stops are replaced with the shared Empty collection, not removed one at a time.
			return SetValue(GradientStopInfoIndexCollection.Empty);
		}
		protected internal bool RemoveAtGradientStop(int index)
		{
			IGradientStopCollection collection = GetValue();
			int count = collection.Count;
			// An empty list or an index past the end returns false without writing anything. With
			// three stops, index 3 returns false, and index 1 goes on to remove the middle stop.
			if (count == 0 || index >= count)
				return false;
			GradientStopInfoCache cache = DocumentModel.Cache.GradientStopInfoCache;
			IGradientStopCollection newCollection = GradientStopInfoIndexCollection.GetNewCollectionWithRemoveAt(collection, index);
			return SetValue(newCollection);
		}
	}
	#endregion
	#region GradientFillTypePropertyAccessor
	public class GradientFillTypePropertyAccessor : RangeFormatsValuePropertyAccessor<ModelGradientFillType>
	{
		public GradientFillTypePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<ModelGradientFillType> CreateModifier()
		{
			return new GradientFillTypePropertyModifier();
		}
	}
	#endregion
}
