namespace CYMENEX.Charts.Native {
	using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using CYMENEX.Utils;

/// <summary>
/// Each kind of value has a default that also serves as its missing marker: NaN, DateTime.MinValue,
/// TimeSpan.Zero and null.
/// </summary>
public static class DataItemsHelper {
		/// <summary>
		/// The default double value.
		/// </summary>
		public static readonly double DefaultNumericValue = double.NaN;

		/// <summary>
		/// The default datetime value.
		/// </summary>
		public static readonly DateTime DefaultDateTimeValue = DateTime.MinValue;
		/// <summary>
		/// The default timespan value.
		/// </summary>
		public static readonly TimeSpan DefaultTimeSpanValue = TimeSpan.Zero;
		/// <summary>
		/// The default qualitative value.
		/// </summary>
		public static readonly string DefaultQualitativeValue = null;

		static TimeSpan? ParseTimeSpan(object value) {
			if (value != null) {
				if (PredefinedTypesHelper.IsTimeSpanType(value.GetType()))
					return (TimeSpan)value;

				TimeSpan result;
				// A value already of a time-span type is returned unchanged; anything else is
				// parsed as invariant text, and a failed parse gives null rather than an
				// exception.
				if (TimeSpan.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, out result))
					return result;
			}
			return null;
		}
		static double? ParseNumerical(object value, NumberStyles numberStyles) {
			if (value != null) {
				if (PredefinedTypesHelper.IsNumericalType(value.GetType())) return Convert.ToDouble(value);

				double result;
				if (double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), numberStyles, CultureInfo.InvariantCulture, out result))
					return result;
			}
			return null;
		}
		public static bool IsValidNumeric(double value) {
			return GeometricUtils.IsValidDouble(value);
		}
		public static bool IsValidDateTime(DateTime value) {
			// DateTime.MinValue doubles as the missing marker, so a real data point at that
			// instant is treated as invalid.
			return value != DefaultDateTimeValue;
		}
		public static bool IsValidTimeSpan(TimeSpan value) {
			// A zero duration doubles as the missing marker, so genuine zero-length values are
			// rejected.
			return value != DefaultTimeSpanValue;
		}
		public static bool IsValidQualitative(string value) {
			// Empty text counts as missing, the same as null.
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Parses the specified value into a double.
		/// </summary>
		/// <param name="value">The value to parse.</param>
		/// <returns>A double value or null.</returns>
        public static double? ParseNumerical(object value) {
			return ParseNumerical(value, NumberStyles.Number);
		}

		/// <summary>
		/// Parses the specified value into a double.
		/// </summary>
		/// <param name="value">The value to parse.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>A double value or the <paramref name="defaultValue"/>.</returns>
		public static double ParseNumerical(object value, double defaultValue) {
			// Unlike the one-argument overload this uses NumberStyles.Any, so exponents and the
			// currency symbol are accepted. Example: "1e3" gives 1000 here but null from
			// ParseNumerical(value).
			double? result = ParseNumerical(value, NumberStyles.Any);
			return result.HasValue ? result.Value : defaultValue;
		}

		/// <summary>
		/// Parses the specified value into a DateTime.
		/// </summary>
		/// <param name="value">The value to parse.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>A DateTime value or the <paramref name="defaultValue"/>.</returns>
		public static DateTime ParseDateTime(object value, DateTime defaultValue) {
			DateTime? result = ParseDateTime(value);
			return result.HasValue ? result.Value : defaultValue;
		}
		/// <summary>
		/// Parses the specified value into a DateTime.
		/// </summary>
		/// <param name="value">The value to parse.</param>
		/// <returns>A DateTime value or null.</returns>
		public static DateTime? ParseDateTime(object value) {
			if (value != null) {
				if (PredefinedTypesHelper.IsDateTimeType(value.GetType())) return (DateTime)value;

				DateTime result;
				// Uses the invariant culture with DateTimeStyles.None, so current-culture formats
				// are not honoured; a null or unparseable value gives null.
				if (DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
					return result;
			}
			return null;
		}

		/// <summary>
		/// Parses the specified value into a TimeSpan.
		/// </summary>
		/// <param name="value">The value to parse.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>A TimeSpan value or the <paramref name="defaultValue"/>.</returns>
		public static TimeSpan ParseTimeSpan(object value, TimeSpan defaultValue) {
			TimeSpan? result = ParseTimeSpan(value);
			return result.HasValue ? result.Value : defaultValue;
		}
		
		/// <summary>
		/// Converts the specified value to a double.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A double value or double.NaN.</returns>
		public static double ConvertToDouble(object value) {
			if (value != null) {
				// Only numeric types convert; a numeric string yields NaN here, whereas
				// ParseNumerical would parse it.
				if (PredefinedTypesHelper.IsNumericalType(value.GetType()))
					return Convert.ToDouble(value);
			}
			return DataItemsHelper.DefaultNumericValue;
		}
		
		/// <summary>
		/// Converts the specified value to a DateTime.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A DateTime value or DataItemsHelper.DefaultDateTimeValue.</returns>
		public static DateTime ConvertToDateTime(object value) {
			// Only a boxed DateTime is accepted; strings and other types give DateTime.MinValue,
			// which IsValidDateTime then reports as invalid.
			if (value != null && value is DateTime)
				return (DateTime)value;
			return DefaultDateTimeValue;
		}
		/// <summary>
		/// Converts the specified value to a TimeSpan.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>A TimeSpan value or DataItemsHelper.DefaultTimeSpanValue.</returns>
		public static TimeSpan ConvertToTimeSpan(object value) {
			// Only a boxed TimeSpan is accepted; anything else gives TimeSpan.Zero, which
			// IsValidTimeSpan then reports as invalid.
			if (value != null && value is TimeSpan)
				return (TimeSpan)value;
			return DefaultTimeSpanValue;
		}
		public static Scale ConvertToScale(ActualScaleTypeCore scaleType) {
			switch (scaleType) {
				case ActualScaleTypeCore.Numerical:
					return Scale.Numerical;
				case ActualScaleTypeCore.DateTime:
					return Scale.DateTime;
				case ActualScaleTypeCore.TimeSpan:
					return Scale.TimeSpan;
				// Every scale type not listed above maps to Qualitative.
				default:
					return Scale.Qualitative;
			}
		}
    }

	/// <summary>
	/// Series Comparer
	/// </summary>
	public class SeriesComparerByActiveIndex : Comparer<RefinedSeries> {

		/// <summary>
		/// Compares two series and returns a value indicating their relationship with each other.
		/// </summary>
		/// <param name="series1">The first series to compare.</param>
		/// <param name="series2">The second series to compare.</param>
		public override int Compare(RefinedSeries series1, RefinedSeries series2) {
			Guard.ArgumentNotNull(series1, "series1");
			Guard.ArgumentNotNull(series2, "series2");

			// Ascending by ActiveIndex; series with equal indexes compare equal and their relative
			// order is not fixed.
			return series1.ActiveIndex.CompareTo(series2.ActiveIndex);
		}
	}

	/// <summary>
	/// Interaction Comparer, which compares interactions by argument.
	/// </summary>
	public class InteractionComparerByArgument : Comparer<IPointInteraction> {

		/// <summary>
		/// Compares two interactions and returns a value indicating their relationship with each other.
		/// </summary>
		/// <param name="interaction1">The first interaction to compare.</param>
		/// <param name="interaction2">The second interaction to compare.</param>
		public override int Compare(IPointInteraction interaction1, IPointInteraction interaction2) {
			Guard.ArgumentNotNull(interaction1, "interaction1");
			Guard.ArgumentNotNull(interaction2, "interaction2");

			// BasePointInteraction reports Argument, NaN unless overridden, as ArgumentX;
			// double.CompareTo ranks NaN below every number, so such interactions sort first.
			return interaction1.ArgumentX.CompareTo(interaction2.ArgumentX);
		}
	}

	/// <summary>
	/// Interaction Comparer, which compares interactions by minValue.
	/// </summary>
	public class InteractionComparerByMinValue : Comparer<IPointInteraction> {
		ISeriesView seriesView;

		/// <summary>
		/// Initializes a new instance of the <see cref="InteractionComparerByMinValue"/> class.
		/// </summary>
		/// <param name="seriesView">The series view.</param>
		public InteractionComparerByMinValue(ISeriesView seriesView) {
			this.seriesView = seriesView;
		}

		/// <summary>
		/// Compares two interactions and returns a value indicating their relationship with each other.
		/// </summary>
		/// <param name="interaction1">The first interaction to compare.</param>
		/// <param name="interaction2">The second interaction to compare.</param>
		public override int Compare(IPointInteraction interaction1, IPointInteraction interaction2) {
			Guard.ArgumentNotNull(interaction1, "interaction1");
			Guard.ArgumentNotNull(interaction2, "interaction2");

			double y1 = interaction1.GetMinValue(seriesView);
			double y2 = interaction2.GetMinValue(seriesView);
			return y1.CompareTo(y2);
		}
	}

	/// <summary>
	/// Interaction Comparer, which compares interactions by maxValue.
	/// </summary>
	public class InteractionComparerByMaxValue : Comparer<IPointInteraction> {
		ISeriesView seriesView;

		/// <summary>
		/// Initializes a new instance of the <see cref="InteractionComparerByMaxValue"/> class.
		/// </summary>
		/// <param name="seriesView">The series view.</param>
		public InteractionComparerByMaxValue(ISeriesView seriesView) {
			this.seriesView = seriesView;
		}

		/// <summary>
		/// Compares two interactions and returns a value indicating their relationship with each other.
		/// </summary>
		/// <param name="interaction1">The first interaction to compare.</param>
		/// <param name="interaction2">The second interaction to compare.</param>
		public override int Compare(IPointInteraction interaction1, IPointInteraction interaction2) {
			Guard.ArgumentNotNull(interaction1, "interaction1");
			Guard.ArgumentNotNull(interaction2, "interaction2");

			double y1 = interaction1.GetMaxValue(seriesView);
			double y2 = interaction2.GetMaxValue(seriesView);
			// The arguments are swapped, so this comparer orders by descending maximum value,
			// unlike the other interaction comparers, which sort ascending.
			return y2.CompareTo(y1);
		}
	}

	/// <summary>
	/// Interaction Comparer, which compares interactions by minAbsValue.
	/// </summary>
	public class InteractionComparerByMinAbsValue : Comparer<IPointInteraction> {
		ISeriesView seriesView;

		/// <summary>
		/// Initializes a new instance of the <see cref="InteractionComparerByMinAbsValue"/> class.
		/// </summary>
		/// <param name="seriesView">The series view.</param>
		public InteractionComparerByMinAbsValue(ISeriesView seriesView) {
			this.seriesView = seriesView;
		}

		/// <summary>
		/// Compares two interactions and returns a value indicating their relationship with each other.
		/// </summary>
		/// <param name="interaction1">The first interaction to compare.</param>
		/// <param name="interaction2">The second interaction to compare.</param>
		public override int Compare(IPointInteraction interaction1, IPointInteraction interaction2) {
			Guard.ArgumentNotNull(interaction1, "interaction1");
			Guard.ArgumentNotNull(interaction2, "interaction2");

			double y1 = interaction1.GetMinAbsValue(seriesView);
			double y2 = interaction2.GetMinAbsValue(seriesView);
			return y1.CompareTo(y2);
		}
	}

    /// <summary>
    /// A sorted collection.
    /// </summary>
    public class SortedCollection<T> : IEnumerable<T> {
        readonly Comparer<T> comparer;
        readonly List<T> innerList;
		protected List<T> InnerList {
            get { return innerList; }
        }

		/// <summary>
		/// Gets or sets an item with the specified index.
		/// </summary>
		public T this[int index] {
            get { return innerList[index]; }
            // Replaces in place without re-sorting; the same ordering rule as Insert applies.
            set { innerList[index] = value; }
        }

        public int Count {
            get { return innerList.Count; }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SortedCollection{T}"/> class.
		/// </summary>
		/// <param name="comparer">The comparer.</param>
		public SortedCollection(Comparer<T> comparer) {
            innerList = new List<T>();
            this.comparer = comparer;
        }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() {
            return innerList.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return innerList.GetEnumerator();
        }
		
		/// <summary>
		/// Searches for an item using a binary search algorithm and returns its index.
		/// </summary>
		/// <param name="item">An item to search.</param>
		/// <returns>An item's index.</returns>
		public int BinarySearch(T item) {
            return innerList.BinarySearch(item, comparer);
        }
		
		/// <summary>
		/// Searches for the specified item index.
		/// </summary>
		/// <param name="item">An item to search.</param>
		/// <returns>An item's index or -1.</returns>
		public int IndexOf(T item) {
            int index = BinarySearch(item);
            if (index < 0)
                return -1;
            // BinarySearch returns any one of the items the comparer ranks equal, so the scan
            // walks forward and then backward through that run. Matching is by reference, so an
            // equal but distinct instance is not found. Example: keys 1, 2, 2, 2, 3 with a hit at
            // index 2 scan indices 2 and 3, then 1.
            for (int i = index; i < Count && comparer.Compare(innerList[index], innerList[i]) == 0; i++) {
                if ((object)item == (object)innerList[i])
                    return i;
            }
            for (int i = index - 1; i >= 0 && comparer.Compare(innerList[index], innerList[i]) == 0; i--) {
                if ((object)item == (object)innerList[i])
                    return i;
            }
            return -1;
        }
		
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index) {
            innerList.RemoveAt(index);
        }
		
		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Add(T item) {
            // ~index turns a miss into its insertion point. On a tie the item lands before
            // whichever equal item the search hit, so equal keys do not keep insertion order.
            int index = BinarySearch(item);
            if (index < 0)
                index = ~index;
            innerList.Insert(index, item);
        }
		
		/// <summary>
		/// Inserts the specified item at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="interaction">The interaction.</param>
		public void Insert(int index, T interaction) {
            // Places the item without comparing; the caller must keep the comparer's order or call
            // Sort before BinarySearch, IndexOf or Add rely on it.
            this.InnerList.Insert(index, interaction);
        }
		
		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear() {
            innerList.Clear();
        }
		
		/// <summary>
		/// Sorts this instance.
		/// </summary>
		public void Sort() {
            innerList.Sort(comparer);
        }
		
		/// <summary>
		/// Determines whether this collection contains the specific item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// <c>true</c> if this collection contains the specific item; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(T item) {
            return IndexOf(item) >= 0;
        }

        public bool Remove(T item) {
            // Removes only the exact instance, found by reference, and returns false when it is
            // absent.
            int index = IndexOf(item);
            if (index >= 0)
                RemoveAt(index);
            return index >= 0;
        }
    }

	/// <summary>
	/// Point Interaction Collection
	/// </summary>
	public class PointInteractionCollection : SortedCollection<IPointInteraction>, IList<IPointInteraction> {
		
		/// <summary>
		/// Initializes a new instance of the PointInteractionCollection class.
		/// </summary>
		/// <param name="comparer">The comparer</param>
		public PointInteractionCollection(Comparer<IPointInteraction> comparer)
			: base(comparer) {
		}

		IPointInteraction IList<IPointInteraction>.this[int index] { 
			get { return base[index]; } 
			set { base[index] = value; } 
		}
		int ICollection<IPointInteraction>.Count { 
			get { return base.Count; } 
		}
		bool ICollection<IPointInteraction>.IsReadOnly { 
			get { return false; } 
		}
		
		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		void ICollection<IPointInteraction>.Add(IPointInteraction item) {
			this.Add(item);
		}
		
		/// <summary>
		/// Clears this instance.
		/// </summary>
		void ICollection<IPointInteraction>.Clear() {
			this.Clear();
		}
		
		/// <summary>
		/// Determines whether this collection contains the specific item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// <c>true</c> if this collection contains the specific item; otherwise, <c>false</c>.
		/// </returns>
		bool ICollection<IPointInteraction>.Contains(IPointInteraction item) {
			return this.Contains(item);
		}
		void ICollection<IPointInteraction>.CopyTo(IPointInteraction[] array, int arrayIndex) {
			// Copies in the current stored order, which matches the comparer only while that
			// ordering has been kept.
			InnerList.CopyTo(array, arrayIndex);
		}
		int IList<IPointInteraction>.IndexOf(IPointInteraction item) {
			return IndexOf(item);
		}
		void IList<IPointInteraction>.Insert(int index, IPointInteraction item) {
			// Through IList, Insert bypasses ordering exactly like SortedCollection.Insert.
			Insert(index, item);
		}
		bool ICollection<IPointInteraction>.Remove(IPointInteraction item) {
			return Remove(item);
		}
		void IList<IPointInteraction>.RemoveAt(int index) {
			RemoveAt(index);
		}
	}
	
	/// <summary>
	/// Base Point Interaction
	/// </summary>
	public abstract class BasePointInteraction : IPointInteraction {
		
		/// <summary>
		/// Gets the number of points in this interaction.
		/// </summary>
		public abstract int Count { get; }
		
		/// <summary>
		/// Gets a minimum value.
		/// </summary>
		/// <param name="seriesView">The seriesView.</param>
		/// <returns>A minimum value.</returns>
		public abstract double GetMinValue(ISeriesView seriesView);
		
		/// <summary>
		/// Gets a maximum value.
		/// </summary>
		/// <param name="seriesView">The seriesView.</param>
		/// <returns>A maximum value.</returns>
		public abstract double GetMaxValue(ISeriesView seriesView);
		
		/// <summary>
		/// Gets a minimum absolute value.
		/// </summary>
		/// <param name="seriesView">The seriesView.</param>
		/// <returns>A minimum absolute value.</returns>
		public abstract double GetMinAbsValue(ISeriesView seriesView);

		/// <summary>
		/// Gets a value indicating whether this interaction is empty.
		/// </summary>
		/// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
		public virtual bool IsEmpty {
			// Empty exactly when Count is zero, unless a subclass overrides this.
			get { return Count == 0; }
		}

		/// <summary>
		/// Gets the argument value.
		/// </summary>
		/// <value>The argument.</value>
		public virtual double Argument {
			// Defaults to NaN; ArgumentY below is always NaN whatever a subclass overrides.
			get { return double.NaN; }
		}

		int IPointInteraction.Count {
			get { return Count; }
		}
		bool IPointInteraction.IsEmpty {
			get { return IsEmpty; }
		}
		double IPointInteraction.ArgumentX {
			get { return Argument; }
		}
		double IPointInteraction.ArgumentY {
			get { return double.NaN; }
		}
		double IPointInteraction.GetMinValue(ISeriesView seriesView) {
			return GetMinValue(seriesView);
		}
		double IPointInteraction.GetMaxValue(ISeriesView seriesView) {
			return GetMaxValue(seriesView);
		}
		double IPointInteraction.GetMinAbsValue(ISeriesView seriesView) {
			return GetMinAbsValue(seriesView);
		}
		/// <summary>
		/// Returns the insertion index. Every point after it moves up by one, so their stored
		/// positions are stale until UpdatePointsInteractions runs from that index.
		/// </summary>
		protected int InsertPointToList(List<RefinedPoint> list, Comparer<RefinedPoint> comparer, RefinedPoint point) {
			int index = list.BinarySearch(point, comparer);
			if (index < 0)
				index = ~index;
			list.Insert(index, point);
			return index;
		}
		protected int RemovePointFromList(List<RefinedPoint> list, Comparer<RefinedPoint> comparer, RefinedPoint point) {
			// With tied keys this can remove a different point that the comparer ranks equal. A
			// negative return is the complement of the insertion point and means nothing was
			// removed.
			int index = list.BinarySearch(point, comparer);
			if (index >= 0)
				list.RemoveAt(index);
			return index;
		}
		protected void UpdatePointsInteractions(List<RefinedPoint> list) {
			UpdatePointsInteractions(list, 0);
		}
		protected void UpdatePointsInteractions(List<RefinedPoint> list, int startIndex) {
			for (int i = startIndex; i < list.Count; i++) {
				// Null slots are skipped; every other point is told its current index in the list.
				if (list[i] != null)
					list[i].SetInteraction(this, i);
			}
		}
    }
}
