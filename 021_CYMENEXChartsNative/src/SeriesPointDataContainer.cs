/*
 * Picks and builds the concrete container for one chart series point from two things: the kind of
 * its argument and the kind of its values. An argument can be text, a number, a date-time, a time
 * span, or text that parsed into one of those. Values can be numbers, date-times or time spans.
 * The static factories and the InitializeArgument and InitializeValues methods never change a
 * container's class. When the new argument or values need another class, they return a new
 * container that carries over the other half; otherwise they assign onto the given container and
 * return it, so callers must keep the returned reference. Numeric values count as empty when any
 * of their first five entries is NaN, and empty values produce argument-only containers.
 * Subclasses supply dimension, emptiness, cloning and building from data-member containers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Data;

namespace CYMENEX.Charts.Native {
	/// <summary>
	/// Base of every point container. It supplies defaults that subclasses override for the parts
	/// they actually hold: an Auto argument scale, a Numerical value scale, NaN-filled value arrays
	/// whose setters do nothing, and argument setters that throw NotSupportedException. Because
	/// those setters throw, the in-place branches of the static methods below succeed only when the
	/// given container's class overrides the matching setter.
	/// </summary>
	abstract public class SeriesPointDataContainer {
		/// <summary>
		/// Shared NaN arrays for dimensions 1 through 6, indexed by dimension minus one and
		/// returned by the base Values getter. Every caller asking for the same dimension gets the
		/// same array instance, so writing into a returned array would change what every
		/// argument-only container of that dimension reports.
		/// </summary>
		static readonly List<double[]> EmptyValues = new List<double[]>() {
			new double[] { double.NaN },
			new double[] { double.NaN, double.NaN },
			new double[] { double.NaN, double.NaN, double.NaN },
			new double[] { double.NaN, double.NaN, double.NaN, double.NaN },
			new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN },
			new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN },
		};
		/// <summary>
		/// Static field initializers run in declaration order, so this list is built before
		/// DefaultDateTime's own initializer runs. It reads default(DateTime), which equals
		/// DateTime.MinValue. Changing DefaultDateTime alone would therefore not change these
		/// entries.
		/// </summary>
		static readonly List<DateTime[]> EmptyDateTimeValues = new List<DateTime[]>() {
			new DateTime[] { DefaultDateTime },
			new DateTime[] { DefaultDateTime, DefaultDateTime },
			new DateTime[] { DefaultDateTime, DefaultDateTime, DefaultDateTime },
			new DateTime[] { DefaultDateTime, DefaultDateTime, DefaultDateTime, DefaultDateTime },
			new DateTime[] { DefaultDateTime, DefaultDateTime, DefaultDateTime, DefaultDateTime, DefaultDateTime },
			new DateTime[] { DefaultDateTime, DefaultDateTime, DefaultDateTime, DefaultDateTime, DefaultDateTime, DefaultDateTime },
		};
		/// <summary>
		/// Built before DefaultTimeSpan is assigned, like the list above. The entries still equal
		/// TimeSpan.Zero because that is default(TimeSpan).
		/// </summary>
		static readonly List<TimeSpan[]> EmptyTimeSpanValues = new List<TimeSpan[]>() {
			new TimeSpan[] { DefaultTimeSpan },
			new TimeSpan[] { DefaultTimeSpan, DefaultTimeSpan },
			new TimeSpan[] { DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan },
			new TimeSpan[] { DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan },
			new TimeSpan[] { DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan },
			new TimeSpan[] { DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan, DefaultTimeSpan },
		};

		/// <summary>
		/// Count of leading values that matter. IsEmptyValues inspects only these, UpdateDimension
		/// repeats the last known value only into these positions, GetValues reads these directly
		/// from data-member containers, and CreateFromObject rejects invalid numbers only among
		/// them.
		/// </summary>
		public const int MustHaveValuesCount = 5;
		public const int DefaultDimension = 1;
		/// <summary>
		/// Cap used by the base value getters so the shared lists are never indexed past their six
		/// entries. For example, a Dimension of 9 gives Math.Min(6, 9) = 6 and returns the
		/// six-element array.
		/// </summary>
		public const int MaxDimension = 6;
		public const double DefaultNumerical = Double.NaN;
		public const Scale DefaultArgumentScaleType = Scale.Auto;
		public const Scale DefaultValueScaleType = Scale.Numerical;

		public static readonly string DefaultQualitative = string.Empty;
		/// <summary>
		/// Placeholder argument and value used wherever a slot has no data; Create and the
		/// UpdateDimension wrappers fill new containers and padding with these.
		/// </summary>
		public static readonly DateTime DefaultDateTime = DateTime.MinValue;
		public static readonly TimeSpan DefaultTimeSpan = TimeSpan.Zero;
		#region static
		/// <summary>
		/// Returns true as soon as any one of the first five entries is NaN, not only when all of
		/// them are. For example, {1, NaN} is empty, while {1, 2, 3, 4, 5, NaN} is not because
		/// index 5 is never looked at. An empty array skips the loop and counts as non-empty.
		/// </summary>
		static bool IsEmptyValues(double[] values) {
			for (int count = Math.Min(MustHaveValuesCount, values.Length), i = 0; i < count; i++) {
				if (Double.IsNaN(values[i]))
					return true;				
			}
			return false;
		}
		/// <summary>
		/// Handles a text argument that parsed as a date-time, keeping both the original text and
		/// the parsed value. An empty container becomes an argument-only container of the same
		/// dimension. Otherwise a new container is built that copies the existing values of the
		/// matching kind.
		/// </summary>
		static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, string argument, DateTime dateTimeArgument) {
			if (dataContainer.IsEmpty) 
				return new QualitativeDateTimeArgSeriesPointDataContainer(argument, dateTimeArgument, dataContainer.Dimension);
			// The value scale picks which of the container's three value arrays to carry over, so
			// the new container keeps values of the same kind.
			switch (dataContainer.ValueScaleType) {
				case Scale.Numerical:
					return QualitativeDateTimeArgNumericValueSeriesPointDataContainer.CreateContainer(argument, dateTimeArgument, dataContainer.Values);
				case Scale.DateTime:
					return QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer.CreateContainer(argument, dateTimeArgument, dataContainer.DateTimeValues);
				case Scale.TimeSpan:
					return QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer.CreateContainer(argument, dateTimeArgument, dataContainer.TimeSpanValues);
				// For a value scale other than the three handled ones, the container is reused and
				// only its date-time argument is set. The base setter throws here unless the
				// subclass overrides it, and the original text is not stored in this branch.
				default:
					dataContainer.DateTimeArgument = dateTimeArgument;
					return dataContainer;
			}
		}
		/// <summary>
		/// Same pattern as the date-time overload above, for a text argument that parsed as a
		/// number.
		/// </summary>
		static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, string argument, double numericArgument) {
			if (dataContainer.IsEmpty) 
				return new QualitativeNumericArgSeriesPointDataContainer(argument, numericArgument, dataContainer.Dimension);
			switch (dataContainer.ValueScaleType) {
				case Scale.Numerical:
					return QualitativeNumericArgNumericValueSeriesPointDataContainer.CreateContainer(argument, numericArgument, dataContainer.Values);
				case Scale.DateTime:
					return QualitativeNumericArgDateTimeValueSeriesPointDataContainer.CreateContainer(argument, numericArgument, dataContainer.DateTimeValues);
				case Scale.TimeSpan:
					return QualitativeNumericArgTimeSpanValueSeriesPointDataContainer.CreateContainer(argument, numericArgument, dataContainer.TimeSpanValues);
				default:
					dataContainer.NumericalArgument = numericArgument;
					return dataContainer;
			}
		}
		/// <summary>
		/// Same pattern again, for a text argument that parsed as a time span.
		/// </summary>
		static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, string argument, TimeSpan timeSpanArgument) {
			if (dataContainer.IsEmpty) 
				return new QualitativeTimeSpanArgSeriesPointDataContainer(argument, timeSpanArgument, dataContainer.Dimension);
			switch (dataContainer.ValueScaleType) {
				case Scale.Numerical:
					return QualitativeTimeSpanArgNumericValueSeriesPointDataContainer.CreateContainer(argument, timeSpanArgument, dataContainer.Values);
				case Scale.DateTime:
					return QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer.CreateContainer(argument, timeSpanArgument, dataContainer.DateTimeValues);
				case Scale.TimeSpan:
					return QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer.CreateContainer(argument, timeSpanArgument, dataContainer.TimeSpanValues);
				default:
					dataContainer.TimeSpanArgument = timeSpanArgument;
					return dataContainer;
			}
		}
		/// <summary>
		/// Grows an array to the requested dimension and never shrinks it; when it is already long
		/// enough, the same instance comes back. Within the first five slots, missing entries
		/// repeat the last real value; slots after that get the default. Worked example: {1, 2}
		/// grown to 4 gives {1, 2, 2, 2}. Grown to 7, it gives {1, 2, 2, 2, 2, d, d}, where d is
		/// the default. An empty array yields the default in every slot.
		/// </summary>
		static T[] UpdateDimension<T>(T[] values, T defaultValue, int dimension) {
			if (values.Length < dimension) {
				T[] newValues = new T[dimension];
				T value = defaultValue;
				for (int i = 0; i < dimension; i++) {
					if (i < values.Length) 
						value = values[i];
					// Carrying the last value forward only inside the first five slots keeps the
					// padded leading values usable; positions beyond them stay at the default.
					if (i < MustHaveValuesCount)
						newValues[i] = value;
					else
						newValues[i] = defaultValue;
				}
				return newValues;
			}
			return values;
		}
		/// <summary>
		/// The two modes accept different text. Invariant parsing uses NumberStyles.Any, so "1,000"
		/// reads as 1000 and currency symbols or parentheses are accepted. Current-culture parsing
		/// uses NumberStyles.Float, which rejects thousands separators. The same string can
		/// therefore give a number in one mode and fall through to date-time or text in the other.
		/// </summary>
		static bool TryParseDouble(string argument, bool useInvariant, out double result) {
			if (useInvariant)
				return double.TryParse(argument, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
			NumberStyles style = NumberStyles.Float;
			return double.TryParse(argument, style, CultureInfo.CurrentCulture, out result);
		}
		/// <summary>
		/// With useInvariant false, the overload without a provider parses with the current
		/// culture's date formats.
		/// </summary>
		static bool TryParseDateTime(string argument, bool useInvariant, out DateTime result) {
			if (useInvariant)
				return DateTime.TryParse(argument, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
			return DateTime.TryParse(argument, out result);
		}
		/// <summary>
		/// With useInvariant false, the overload without a provider parses with the current
		/// culture.
		/// </summary>
		static bool TryParseTimeSpan(string argument, bool useInvariant, out TimeSpan result) {
			if (useInvariant)
				return TimeSpan.TryParse(argument, CultureInfo.InvariantCulture, out result);
			return TimeSpan.TryParse(argument, out result);
		}
		/// <summary>
		/// True when a single-value container receives several values, or a multi-value container
		/// receives exactly one. Examples: (1, 3) and (4, 1) are true; (1, 1) and (4, 2) are false.
		/// A count of zero is never wrong. The InitializeValues methods use this to rebuild the
		/// container rather than assign values of a mismatched shape.
		/// </summary>
		static bool IsWrongContainerDimension(int containerDimension, int valuesCount) {
			return (containerDimension == DefaultDimension && valuesCount > DefaultDimension) || 
				(containerDimension > DefaultDimension && valuesCount == 1);
		}
		/// <summary>
		/// Pads with NaN, the same marker IsEmptyValues looks for.
		/// </summary>
		protected static double[] UpdateDimension(double[] values, int dimension) {
			return UpdateDimension(values, Double.NaN, dimension);
		}
		protected static DateTime[] UpdateDimension(DateTime[] values, int dimension) {
			return UpdateDimension(values, DefaultDateTime, dimension);
		}
		protected static TimeSpan[] UpdateDimension(TimeSpan[] values, int dimension) {
			return UpdateDimension(values, DefaultTimeSpan, dimension);
		}
		/// <summary>
		/// Flattens data-member containers into one value array; valuesOffset is the index of the
		/// first value container. The first five values come from each container's Value. Slot 5
		/// comes from the next container, or boxPlotMissingValue when it is absent or null. Any
		/// remaining slots take the list held by the last container. Worked example: offset 1,
		/// eight containers and three outliers give seven value containers and 7 + 3 − 1 = 9 slots.
		/// Slots 0–4 come from containers 1–5, slot 5 from container 6, and slots 6–8 from
		/// container 7.
		/// </summary>
		protected static T[] GetValues<T>(int dimension, List<IDataMemberContainer> containers, int valuesOffset, T boxPlotMissingValue) {
			int doubleContainersCount = containers.Count - valuesOffset;
			int valuesCount = Math.Max(dimension, doubleContainersCount);
			// Seven or more value containers means the last one holds a list. Its Values.Count
			// entries replace the single slot already counted for that container, hence the
			// subtraction of one.
			if (doubleContainersCount > DefaultDimension + MustHaveValuesCount)
				valuesCount += ((IOutliersDataMemberContainer<T>)containers[doubleContainersCount + valuesOffset - 1]).Values.Count - DefaultDimension;
			T[] values = new T[valuesCount];
			int i;
			// Direct reads cover at most the first five slots even when more containers exist.
			int containersCount = Math.Min(values.Length, MustHaveValuesCount);
			for (i = 0; i < containersCount; i++)
				values[i] = ((IDataMemberContainer<T>)containers[i + valuesOffset]).Value;
			// Example: dimension 6 with only five value containers gives six slots. Slot 5 finds
			// no container at index 5 + offset and takes boxPlotMissingValue.
			if (i < values.Length) {
				if (i + valuesOffset < containers.Count && containers[i + valuesOffset] != null)
					values[i] = ((IDataMemberContainer<T>)containers[i + valuesOffset]).Value;
				else
					values[i] = boxPlotMissingValue;
				i++;
				if (i < values.Length) {
					// The list holder is the last value container, at index count − 1 plus the
					// offset. Its entries start right after slot 5.
					IOutliersDataMemberContainer<T> container = (IOutliersDataMemberContainer<T>)containers[doubleContainersCount + valuesOffset - 1];
					for (int j = 0; j < container.Values.Count; j++)
						values[i + j] = container.Values[j];
				}
			}
			return values;
		}
		/// <summary>
		/// Routes an argument by its runtime type. DateTime, TimeSpan and numeric types go to the
		/// typed overloads, and parse and seriesScaleType are ignored for them. Anything else
		/// becomes text, which is parsed against the series scale when parse is true and otherwise
		/// stored as a qualitative argument.
		/// </summary>
		public static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, object argument, Scale seriesScaleType, bool parse) {
			// A null argument throws a NullReferenceException here.
			Type argumentType = argument.GetType();
			if (argumentType == typeof(DateTime))				
				return InitializeArgument(dataContainer, (DateTime)argument);
			if (argumentType == typeof(TimeSpan))
				return InitializeArgument(dataContainer, (TimeSpan)argument);
			if (PredefinedTypesHelper.IsNumericalType(argumentType))
				return InitializeArgument(dataContainer, Convert.ToDouble(argument));
			string argumentString = argument.ToString();
			if (parse)
				return InitializeArgument(dataContainer, argumentString, seriesScaleType);
			// A container with a non-qualitative argument is swapped for a qualitative one that
			// keeps its values. This branch has no IsEmpty check, so an empty container passes its
			// placeholder arrays along, unlike the string overload below.
			if (dataContainer.ArgumentScaleType != Scale.Qualitative) {
				switch (dataContainer.ValueScaleType) {
					case Scale.Numerical:
						return QualitativeNumericSeriesPointDataContainer.CreateContainer(argumentString, dataContainer.Values);
					case Scale.DateTime:
						return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(argumentString, dataContainer.DateTimeValues);
					case Scale.TimeSpan:
						return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(argumentString, dataContainer.TimeSpanValues);
				}
			}
			// Reached when the container is already qualitative, or when its value scale is none
			// of the three kinds. The base setter throws unless overridden.
			dataContainer.QualitativeArgument = argumentString;
			return dataContainer;
		}
		/// <summary>
		/// Tries number, then date-time, then time span, stopping at the first parse that succeeds.
		/// With Scale.Auto every kind is tried and the original text is kept beside the parsed
		/// value. With an explicit scale only that kind is tried and only the parsed value is kept.
		/// For example, "12" under Auto yields a numeric argument 12 that remembers "12". Under
		/// Scale.Numerical it yields a plain numeric argument. Under Scale.Qualitative nothing is
		/// parsed.
		/// </summary>
		public static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, string argument, Scale seriesScaleType) {
			bool autoScale = seriesScaleType == Scale.Auto;
			double numericArgument;
			// double.TryParse without a provider uses the current culture, unlike Create, which
			// can switch to the invariant culture.
			if ((autoScale || seriesScaleType == Scale.Numerical) && double.TryParse(argument, out numericArgument))
				return autoScale ? InitializeArgument(dataContainer, argument, numericArgument) : InitializeArgument(dataContainer, numericArgument);
			DateTime dateTimeArgument;
			if ((autoScale || seriesScaleType == Scale.DateTime) && DateTime.TryParse(argument, out dateTimeArgument))
				return autoScale ? InitializeArgument(dataContainer, argument, dateTimeArgument) : InitializeArgument(dataContainer, dateTimeArgument);
			TimeSpan timeSpanArgument;
			if ((autoScale || seriesScaleType == Scale.TimeSpan) && TimeSpan.TryParse(argument, out timeSpanArgument))
				return autoScale ? InitializeArgument(dataContainer, argument, timeSpanArgument) : InitializeArgument(dataContainer, timeSpanArgument);
			// Text that matched no requested kind becomes a qualitative argument; an empty
			// container becomes an argument-only qualitative container of the same dimension.
			if (dataContainer.ArgumentScaleType != Scale.Qualitative) {
				if (dataContainer.IsEmpty)
					return new QualitativeSeriesPointDataContainer(argument, dataContainer.Dimension);
				switch (dataContainer.ValueScaleType) {
					case Scale.Numerical:
						return QualitativeNumericSeriesPointDataContainer.CreateContainer(argument, dataContainer.Values);
					case Scale.DateTime:
						return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(argument, dataContainer.DateTimeValues);
					case Scale.TimeSpan:
						return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(argument, dataContainer.TimeSpanValues);
				}
			}
			dataContainer.QualitativeArgument = argument;
			return dataContainer;
		}
		/// <summary>
		/// Reuses the container only when it already has a date-time argument and does not ask to
		/// be recreated. Otherwise it builds a date-time-argument container that carries over the
		/// values, or an argument-only container when it is empty. RecreateIfScaleTypeSet forces a
		/// rebuild even for a matching scale, which drops any parsed text the old container kept.
		/// </summary>
		public static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, DateTime argument) {
			if (dataContainer.RecreateIfScaleTypeSet || dataContainer.ArgumentScaleType != Scale.DateTime) {
				if (dataContainer.IsEmpty)
					return new DateTimeSeriesPointDataContainer(argument, dataContainer.Dimension);
				switch (dataContainer.ValueScaleType) {
					case Scale.Numerical:
						return DateTimeNumericSeriesPointDataContainer.CreateContainer(argument, dataContainer.Values);
					case Scale.DateTime:
						return DateTimeDateTimeSeriesPointDataContainer.CreateContainer(argument, dataContainer.DateTimeValues);
					case Scale.TimeSpan:
						return DateTimeTimeSpanSeriesPointDataContainer.CreateContainer(argument, dataContainer.TimeSpanValues);
				}
			}
			// Also reached when the value scale is none of the three kinds; the base setter throws
			// unless overridden.
			dataContainer.DateTimeArgument = argument;
			return dataContainer;
		}
		/// <summary>
		/// Same rule as the date-time overload, for a numeric argument.
		/// </summary>
		public static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, double argument) {
			if (dataContainer.RecreateIfScaleTypeSet || dataContainer.ArgumentScaleType != Scale.Numerical) {
				if (dataContainer.IsEmpty)
					return new NumericSeriesPointDataContainer(argument, dataContainer.Dimension);
				switch (dataContainer.ValueScaleType) {
					case Scale.Numerical:
						return NumericNumericSeriesPointDataContainer.CreateContainer(argument, dataContainer.Values);
					case Scale.DateTime:
						return NumericDateTimeSeriesPointDataContainer.CreateContainer(argument, dataContainer.DateTimeValues);
					case Scale.TimeSpan:
						return NumericTimeSpanSeriesPointDataContainer.CreateContainer(argument, dataContainer.TimeSpanValues);
				}
			}
			dataContainer.NumericalArgument = argument;
			return dataContainer;
		}
		/// <summary>
		/// Same rule as the date-time overload, for a time-span argument.
		/// </summary>
		public static SeriesPointDataContainer InitializeArgument(SeriesPointDataContainer dataContainer, TimeSpan argument) {
			if (dataContainer.RecreateIfScaleTypeSet || dataContainer.ArgumentScaleType != Scale.TimeSpan) {
				if (dataContainer.IsEmpty)
					return new TimeSpanSeriesPointDataContainer(argument, dataContainer.Dimension);
				switch (dataContainer.ValueScaleType) {
					case Scale.Numerical:
						return TimeSpanNumericSeriesPointDataContainer.CreateContainer(argument, dataContainer.Values);
					case Scale.DateTime:
						return TimeSpanDateTimeSeriesPointDataContainer.CreateContainer(argument, dataContainer.DateTimeValues);
					case Scale.TimeSpan:
						return TimeSpanTimeSpanSeriesPointDataContainer.CreateContainer(argument, dataContainer.TimeSpanValues);
				}
			}
			dataContainer.TimeSpanArgument = argument;
			return dataContainer;
		}
		/// <summary>
		/// An Auto-argument container holds no argument, so the result has a NaN argument and the
		/// new values. Unless shouldBeNonEmpty is set, values that IsEmptyValues reports empty are
		/// dropped. The result is an argument-only container whose dimension is the array length.
		/// Otherwise the container is rebuilt when its value scale is not numeric, its shape
		/// mismatches, or it is empty, and assigned in place when it fits. Example: a
		/// numeric-argument container of dimension 1 with values {5, 6} is rebuilt because (1, 2)
		/// is a wrong dimension.
		/// </summary>
		public static SeriesPointDataContainer InitializeValues(SeriesPointDataContainer dataContainer, double[] values, bool shouldBeNonEmpty = false) {
			if (dataContainer.ArgumentScaleType == Scale.Auto)
				return NumericNumericSeriesPointDataContainer.CreateContainer(Double.NaN, values);
			// The argument's parsed text, if any, is carried into the argument-only container; an
			// argument scale outside these four falls through to the checks below.
			if (!shouldBeNonEmpty && IsEmptyValues(values)) {
				switch (dataContainer.ArgumentScaleType) {
					case Scale.Numerical:
						if (dataContainer.ArgumentIsParsed)
							return new QualitativeNumericArgSeriesPointDataContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, values.Length);
						return new NumericSeriesPointDataContainer(dataContainer.NumericalArgument, values.Length);
					case Scale.DateTime:
						if (dataContainer.ArgumentIsParsed)
							return new QualitativeDateTimeArgSeriesPointDataContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, values.Length);
						return new DateTimeSeriesPointDataContainer(dataContainer.DateTimeArgument, values.Length);
					case Scale.Qualitative:
						return new QualitativeSeriesPointDataContainer(dataContainer.QualitativeArgument, values.Length);
					case Scale.TimeSpan:
						if (dataContainer.ArgumentIsParsed)
							return new QualitativeTimeSpanArgSeriesPointDataContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, values.Length);
						return new TimeSpanSeriesPointDataContainer(dataContainer.TimeSpanArgument, values.Length);
				}
			}
			// Rebuild unless the container already holds numeric values of a compatible shape and
			// is not empty; an empty container always gets a new one with values.
			if (!(dataContainer.ValueScaleType == Scale.Numerical && !IsWrongContainerDimension(dataContainer.Dimension, values.Length)) || dataContainer.IsEmpty) {
				switch (dataContainer.ArgumentScaleType) {
					case Scale.Numerical:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeNumericArgNumericValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, values);
						return NumericNumericSeriesPointDataContainer.CreateContainer(dataContainer.NumericalArgument, values);
					case Scale.DateTime:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeDateTimeArgNumericValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, values);
						return DateTimeNumericSeriesPointDataContainer.CreateContainer(dataContainer.DateTimeArgument, values);
					case Scale.Qualitative:
						return QualitativeNumericSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, values);
					case Scale.TimeSpan:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeTimeSpanArgNumericValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, values);
						return TimeSpanNumericSeriesPointDataContainer.CreateContainer(dataContainer.TimeSpanArgument, values);
				}
			}
			// In-place assignment; it works only where the subclass overrides the Values setter,
			// since the base setter ignores the value.
			dataContainer.Values = values;
			return dataContainer;
		}
		/// <summary>
		/// Same flow as the numeric overload except that date-time values are never tested for
		/// emptiness, so every array produces a container with values.
		/// </summary>
		public static SeriesPointDataContainer InitializeValues(SeriesPointDataContainer dataContainer, DateTime[] values) {
			if (dataContainer.ArgumentScaleType == Scale.Auto)
				return NumericDateTimeSeriesPointDataContainer.CreateContainer(Double.NaN, values);
			// Rebuild unless the container already holds date-time values of a compatible shape
			// and is not empty.
			if (!(dataContainer.ValueScaleType == Scale.DateTime && !IsWrongContainerDimension(dataContainer.Dimension, values.Length)) || dataContainer.IsEmpty) {
				switch (dataContainer.ArgumentScaleType) {
					case Scale.Numerical:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeNumericArgDateTimeValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, values);
						return NumericDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.NumericalArgument, values);
					case Scale.DateTime:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, values);
						return DateTimeDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.DateTimeArgument, values);
					case Scale.Qualitative:
						return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, values);
					case Scale.TimeSpan:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, values);
						return TimeSpanDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.TimeSpanArgument, values);
				}
			}
			dataContainer.DateTimeValues = values;
			return dataContainer;
		}
		/// <summary>
		/// Same flow as the date-time overload, for time-span values, again with no emptiness test.
		/// </summary>
		public static SeriesPointDataContainer InitializeValues(SeriesPointDataContainer dataContainer, TimeSpan[] values) {
			if (dataContainer.ArgumentScaleType == Scale.Auto)
				return NumericTimeSpanSeriesPointDataContainer.CreateContainer(Double.NaN, values);
			if (!(dataContainer.ValueScaleType == Scale.TimeSpan && !IsWrongContainerDimension(dataContainer.Dimension, values.Length)) || dataContainer.IsEmpty) {
				switch (dataContainer.ArgumentScaleType) {
					case Scale.Numerical:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeNumericArgTimeSpanValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, values);
						return NumericTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.NumericalArgument, values);
					case Scale.DateTime:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, values);
						return DateTimeTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.DateTimeArgument, values);
					case Scale.Qualitative:
						return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, values);
					case Scale.TimeSpan:
						if (dataContainer.ArgumentIsParsed)
							return QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, values);
						return TimeSpanTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.TimeSpanArgument, values);
				}
			}
			dataContainer.TimeSpanValues = values;
			return dataContainer;
		}
		/// <summary>
		/// Changes only the kind of values; a matching kind returns the container unchanged. On a
		/// change, the argument and its parsed text are kept, the dimension is carried over, and
		/// the new container gets default values of the requested kind, so existing values are
		/// discarded. With a qualitative argument, any kind other than date-time or time span
		/// yields numeric values.
		/// </summary>
		public static SeriesPointDataContainer InitializeValues(SeriesPointDataContainer dataContainer, Scale valueScaleType) {
			if (dataContainer.ValueScaleType != valueScaleType) {
				switch (dataContainer.ArgumentScaleType) {
					case Scale.Qualitative:
						if (valueScaleType == Scale.DateTime)
							return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.Dimension);
						if (valueScaleType == Scale.TimeSpan)
							return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.Dimension);
						return QualitativeNumericSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.Dimension);
					case Scale.DateTime:
						if (valueScaleType == Scale.DateTime) {
							if (dataContainer.ArgumentIsParsed)
								return QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, dataContainer.Dimension);
							return DateTimeDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.DateTimeArgument, dataContainer.Dimension);
						}
						if (valueScaleType == Scale.TimeSpan) {
							if (dataContainer.ArgumentIsParsed)
								return QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, dataContainer.Dimension);
							return DateTimeTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.DateTimeArgument, dataContainer.Dimension);
						}
						if (dataContainer.ArgumentIsParsed)
							return QualitativeDateTimeArgNumericValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.DateTimeArgument, dataContainer.Dimension);
						return DateTimeNumericSeriesPointDataContainer.CreateContainer(dataContainer.DateTimeArgument, dataContainer.Dimension);
					case Scale.TimeSpan:
						if (valueScaleType == Scale.DateTime) {
							if (dataContainer.ArgumentIsParsed)
								return QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, dataContainer.Dimension);
							return TimeSpanDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.TimeSpanArgument, dataContainer.Dimension);
						}
						if (valueScaleType == Scale.TimeSpan) {
							if (dataContainer.ArgumentIsParsed)
								return QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, dataContainer.Dimension);
							return TimeSpanTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.TimeSpanArgument, dataContainer.Dimension);
						}
						if (dataContainer.ArgumentIsParsed)
							return QualitativeTimeSpanArgNumericValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.TimeSpanArgument, dataContainer.Dimension);
						return TimeSpanNumericSeriesPointDataContainer.CreateContainer(dataContainer.TimeSpanArgument, dataContainer.Dimension);
					// Covers Numerical and Auto arguments alike; for an Auto container
					// NumericalArgument is the base NaN.
					default:
						if (valueScaleType == Scale.DateTime) {
							if (dataContainer.ArgumentIsParsed)
								return QualitativeNumericArgDateTimeValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, dataContainer.Dimension);
							return NumericDateTimeSeriesPointDataContainer.CreateContainer(dataContainer.NumericalArgument, dataContainer.Dimension);
						}
						if (valueScaleType == Scale.TimeSpan) {
							if (dataContainer.ArgumentIsParsed)
								return QualitativeNumericArgTimeSpanValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, dataContainer.Dimension);
							return NumericTimeSpanSeriesPointDataContainer.CreateContainer(dataContainer.NumericalArgument, dataContainer.Dimension);
						}
						if (dataContainer.ArgumentIsParsed)
							return QualitativeNumericArgNumericValueSeriesPointDataContainer.CreateContainer(dataContainer.QualitativeArgument, dataContainer.NumericalArgument, dataContainer.Dimension);
						return NumericNumericSeriesPointDataContainer.CreateContainer(dataContainer.NumericalArgument, dataContainer.Dimension);
				}
			}
			return dataContainer;
		}
		/// <summary>
		/// Builds a blank container of the given shape with a default argument. Auto and Numerical
		/// argument scales both fall to the default branch and get a NaN argument. Any value scale
		/// other than date-time or time span gives numeric values.
		/// </summary>
		public static SeriesPointDataContainer Create(Scale argumentScaleType, Scale valueScaleType, int dimension) {
			switch (argumentScaleType) {
				case Scale.Qualitative:
					if (valueScaleType == Scale.DateTime)
						return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(DefaultQualitative, dimension);
					if (valueScaleType == Scale.TimeSpan)
						return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(DefaultQualitative, dimension);
					return QualitativeNumericSeriesPointDataContainer.CreateContainer(DefaultQualitative, dimension);
				case Scale.DateTime:
					if (valueScaleType == Scale.DateTime)
						return DateTimeDateTimeSeriesPointDataContainer.CreateContainer(DefaultDateTime, dimension);
					if (valueScaleType == Scale.TimeSpan)
						return DateTimeTimeSpanSeriesPointDataContainer.CreateContainer(DefaultDateTime, dimension);
					return DateTimeNumericSeriesPointDataContainer.CreateContainer(DefaultDateTime, dimension);
				case Scale.TimeSpan:
					if (valueScaleType == Scale.DateTime)
						return TimeSpanDateTimeSeriesPointDataContainer.CreateContainer(DefaultTimeSpan, dimension);
					if (valueScaleType == Scale.TimeSpan)
						return TimeSpanTimeSpanSeriesPointDataContainer.CreateContainer(DefaultTimeSpan, dimension);
					return TimeSpanNumericSeriesPointDataContainer.CreateContainer(DefaultTimeSpan, dimension);
				default:
					if (valueScaleType == Scale.DateTime)
						return NumericDateTimeSeriesPointDataContainer.CreateContainer(Double.NaN, dimension);
					else if (valueScaleType == Scale.TimeSpan)
						return NumericTimeSpanSeriesPointDataContainer.CreateContainer(Double.NaN, dimension);
					return NumericNumericSeriesPointDataContainer.CreateContainer(Double.NaN, dimension);
			}
		}
		public static SeriesPointDataContainer CreateFromObject(object argument, bool parse, int dimension) {
			Type argumentType = argument.GetType();

			// DateTime is tested before the numeric check and TimeSpan after it; all three are
			// exact type comparisons, so derived or boxed-nullable forms are not matched here.
			if (argumentType == typeof(DateTime))
				return new DateTimeSeriesPointDataContainer((DateTime)argument, dimension);
			else if (PredefinedTypesHelper.IsNumericalType(argumentType))
				return new NumericSeriesPointDataContainer(Convert.ToDouble(argument), dimension);
			else if (argumentType == typeof(TimeSpan))
				return new TimeSpanSeriesPointDataContainer((TimeSpan)argument, dimension);
			else {
				string argumentString = argument.ToString();
				if (parse)
					return Create(argumentString, dimension);
				else
					return new QualitativeSeriesPointDataContainer(argument.ToString(), dimension);
			}
		}
		/// <summary>
		/// Dispatches on the values' scale. For any other scale, the point keeps only its argument,
		/// sized to the values' dimension.
		/// </summary>
		public static SeriesPointDataContainer CreateFromObject(object argument, ISeriesPointValues values, bool parse) {
			switch (values.ValueScaleType) {
				case Scale.Numerical:
					return CreateFromObject(argument, values.NumericalValues, parse);
				case Scale.DateTime:
					return CreateFromObject(argument, values.DateTimeValues, parse);
				case Scale.TimeSpan:
					return CreateFromObject(argument, values.TimeSpanValues, parse);
				default:
					return CreateFromObject(argument, parse, values.Dimension);
			}
		}
		/// <summary>
		/// Empty numeric values (a NaN among the first five) produce an argument-only container of
		/// the same length, so NaN placeholders never become stored values.
		/// </summary>
		public static SeriesPointDataContainer CreateFromObject(object argument, double[] values, bool parse) {
			if (IsEmptyValues(values))
				return CreateFromObject(argument, parse, values.Length);
			Type argumentType = argument.GetType();

			if (argumentType == typeof(DateTime))
				return DateTimeNumericSeriesPointDataContainer.CreateContainer((DateTime)argument, values);
			else if (PredefinedTypesHelper.IsNumericalType(argumentType))
				return NumericNumericSeriesPointDataContainer.CreateContainer(Convert.ToDouble(argument), values);
			else if (argumentType == typeof(TimeSpan))
				return TimeSpanNumericSeriesPointDataContainer.CreateContainer((TimeSpan)argument, values);
			else {
				string argumentString = argument.ToString();
				if (parse)
					return Create(argumentString, values);
				else
					return QualitativeNumericSeriesPointDataContainer.CreateContainer(argument.ToString(), values);
			}
		}
		/// <summary>
		/// Date-time values are used as given, with no emptiness test; the argument routing matches
		/// the numeric overload.
		/// </summary>
		public static SeriesPointDataContainer CreateFromObject(object argument, DateTime[] values, bool parse) {
			Type argumentType = argument.GetType();

			if (argumentType == typeof(DateTime))
				return DateTimeDateTimeSeriesPointDataContainer.CreateContainer((DateTime)argument, values);
			else if (PredefinedTypesHelper.IsNumericalType(argumentType))
				return NumericDateTimeSeriesPointDataContainer.CreateContainer(Convert.ToDouble(argument), values);
			else if (argumentType == typeof(TimeSpan))
				return TimeSpanDateTimeSeriesPointDataContainer.CreateContainer((TimeSpan)argument, values);
			else {
				string argumentString = argument.ToString();
				if (parse)
					return Create(argumentString, values);
				else
					return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(argument.ToString(), values);
			}
		}
		/// <summary>
		/// Same routing as the date-time overload, for time-span values.
		/// </summary>
		public static SeriesPointDataContainer CreateFromObject(object argument, TimeSpan[] values, bool parse) {
			Type argumentType = argument.GetType();

			if (argumentType == typeof(DateTime))
				return DateTimeTimeSpanSeriesPointDataContainer.CreateContainer((DateTime)argument, values);
			else if (PredefinedTypesHelper.IsNumericalType(argumentType))
				return NumericTimeSpanSeriesPointDataContainer.CreateContainer(Convert.ToDouble(argument), values);
			else if (argumentType == typeof(TimeSpan))
				return TimeSpanTimeSpanSeriesPointDataContainer.CreateContainer((TimeSpan)argument, values);
			else {
				string argumentString = argument.ToString();
				if (parse)
					return Create(argumentString, values);
				else
					return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(argument.ToString(), values);
			}
		}
		public static SeriesPointDataContainer CreateFromObject(object argument, object[] values, bool parse, int dimension) {
			if (values != null && values.Length > 0) {
				// A null first element throws here.
				Type valuesType = values[0].GetType();
				if (valuesType == typeof(DateTime)) {
					DateTime[] dateTimeValues = Array.ConvertAll<object, DateTime>(values, item => (DateTime)item);
					return CreateFromObject(argument, dateTimeValues, parse);
				}
				if (valuesType == typeof(TimeSpan)) {
					TimeSpan[] timeSpanValues = Array.ConvertAll<object, TimeSpan>(values, item => (TimeSpan)item);
					return CreateFromObject(argument, timeSpanValues, parse);
				}
				double[] doubleValues = new double[values.Length];
				for (int i = 0; i < values.Length; i++) {
					var value = Convert.ToDouble(values[i]);
					// Only the first five positions are checked, so an invalid value further along
					// is kept in the array.
					if (!GeometricUtils.IsValidDouble(value) && i < MustHaveValuesCount) {
						doubleValues = null;
						break;
					}
					doubleValues[i] = value;
				}
				if (doubleValues != null)
					return CreateFromObject(argument, doubleValues, parse);
			}
			return CreateFromObject(argument, parse, dimension);
		}
		/// <summary>
		/// Tries number, then date-time, then time span, and keeps the original text beside
		/// whichever value parsed. Text that parses as none of these becomes a plain qualitative
		/// argument. Example: "2.5" with useInvariant true becomes a numeric argument of 2.5 that
		/// remembers "2.5".
		/// </summary>
		public static SeriesPointDataContainer Create(string argument, int dimension, bool useInvariant = false) {
			double numericArgument;
			if (TryParseDouble(argument, useInvariant, out numericArgument))
				return new QualitativeNumericArgSeriesPointDataContainer(argument, numericArgument, dimension);
			DateTime dateTimeArgument;
			if (TryParseDateTime(argument, useInvariant, out dateTimeArgument))
				return new QualitativeDateTimeArgSeriesPointDataContainer(argument, dateTimeArgument, dimension);
			TimeSpan timeSpanArgument;
			if (TryParseTimeSpan(argument, useInvariant, out timeSpanArgument))
				return new QualitativeTimeSpanArgSeriesPointDataContainer(argument, timeSpanArgument, dimension);
			return new QualitativeSeriesPointDataContainer(argument, dimension);
		}
		/// <summary>
		/// Empty numeric values skip the value-bearing containers and fall back to the
		/// argument-only Create of the same length.
		/// </summary>
		public static SeriesPointDataContainer Create(string argument, double[] values, bool useInvariant = false) {
			if (IsEmptyValues(values))
				return Create(argument, values.Length, useInvariant);
			double numericArgument;
			if (TryParseDouble(argument, useInvariant, out numericArgument))
				return QualitativeNumericArgNumericValueSeriesPointDataContainer.CreateContainer(argument, numericArgument, values);
			DateTime dateTimeArgument;
			if (TryParseDateTime(argument, useInvariant, out dateTimeArgument))
				return QualitativeDateTimeArgNumericValueSeriesPointDataContainer.CreateContainer(argument, dateTimeArgument, values);
			TimeSpan timeSpanArgument;
			if (TryParseTimeSpan(argument, useInvariant, out timeSpanArgument))
				return QualitativeTimeSpanArgNumericValueSeriesPointDataContainer.CreateContainer(argument, timeSpanArgument, values);
			return QualitativeNumericSeriesPointDataContainer.CreateContainer(argument, values);
		}
		/// <summary>
		/// Same parse order as above; date-time values have no emptiness test.
		/// </summary>
		public static SeriesPointDataContainer Create(string argument, DateTime[] values, bool useInvariant = false) {
			double numericArgument;
			if (TryParseDouble(argument, useInvariant, out numericArgument))
				return QualitativeNumericArgDateTimeValueSeriesPointDataContainer.CreateContainer(argument, numericArgument, values);
			DateTime dateTimeArgument;
			if (TryParseDateTime(argument, useInvariant, out dateTimeArgument))
				return QualitativeDateTimeArgDateTimeValueSeriesPointDataContainer.CreateContainer(argument, dateTimeArgument, values);
			TimeSpan timeSpanArgument;
			if (TryParseTimeSpan(argument, useInvariant, out timeSpanArgument))
				return QualitativeTimeSpanArgDateTimeValueSeriesPointDataContainer.CreateContainer(argument, timeSpanArgument, values);
			return QualitativeDateTimeSeriesPointDataContainer.CreateContainer(argument, values);
		}
		/// <summary>
		/// Same parse order; time-span values have no emptiness test.
		/// </summary>
		public static SeriesPointDataContainer Create(string argument, TimeSpan[] values, bool useInvariant = false) {
			double numericArgument;
			if (TryParseDouble(argument, useInvariant, out numericArgument))
				return QualitativeNumericArgTimeSpanValueSeriesPointDataContainer.CreateContainer(argument, numericArgument, values);
			DateTime dateTimeArgument;
			if (TryParseDateTime(argument, useInvariant, out dateTimeArgument))
				return QualitativeDateTimeArgTimeSpanValueSeriesPointDataContainer.CreateContainer(argument, dateTimeArgument, values);
			TimeSpan timeSpanArgument;
			if (TryParseTimeSpan(argument, useInvariant, out timeSpanArgument))
				return QualitativeTimeSpanArgTimeSpanValueSeriesPointDataContainer.CreateContainer(argument, timeSpanArgument, values);
			return QualitativeTimeSpanSeriesPointDataContainer.CreateContainer(argument, values);
		}
		/// <summary>
		/// Empty numeric values give an argument-only container of the same length.
		/// </summary>
		public static SeriesPointDataContainer Create(double argument, double[] values) {
			if (IsEmptyValues(values))
				return new NumericSeriesPointDataContainer(argument, values.Length);
			return NumericNumericSeriesPointDataContainer.CreateContainer(argument, values);
		}
		public static SeriesPointDataContainer Create(DateTime argument, double[] values) {
			if (IsEmptyValues(values))
				return new DateTimeSeriesPointDataContainer(argument, values.Length);
			return DateTimeNumericSeriesPointDataContainer.CreateContainer(argument, values);
		}
		public static SeriesPointDataContainer Create(TimeSpan argument, double[] values) {
			if (IsEmptyValues(values))
				return new TimeSpanSeriesPointDataContainer(argument, values.Length);
			return TimeSpanNumericSeriesPointDataContainer.CreateContainer(argument, values);
		}
		#endregion
		protected SeriesPointDataContainer() {}

		/// <summary>
		/// Tested throughout the static methods to choose between argument-only and value-bearing
		/// replacements.
		/// </summary>
		public abstract bool IsEmpty { get; }
		public abstract bool IsValidArgument { get; }
		/// <summary>
		/// Used as the index into the shared empty arrays via Dimension − 1, so a value below 1
		/// would index outside the lists and throw.
		/// </summary>
		public abstract int Dimension { get; }

		public virtual Scale ArgumentScaleType { get { return Scale.Auto; } }
		public virtual Scale ValueScaleType { get { return Scale.Numerical; } }

		/// <summary>
		/// Argument-only containers report placeholder NaN arrays sized to their dimension, and
		/// assignments are silently ignored until a subclass overrides this.
		/// </summary>
		public virtual double[] Values {
			get { 
				int dimension = Math.Min(MaxDimension, Dimension);
				return EmptyValues[dimension - 1];
			}
			set { }
		}
		public virtual DateTime[] DateTimeValues {
			get {
				int dimension = Math.Min(MaxDimension, Dimension);
				return EmptyDateTimeValues[dimension - 1];
			}
			set { }
		}
		public virtual TimeSpan[] TimeSpanValues {
			get {
				int dimension = Math.Min(MaxDimension, Dimension);
				return EmptyTimeSpanValues[dimension - 1];
			}
			set { }
		}

		/// <summary>
		/// The argument setters throw here, so the in-place branches of InitializeArgument require
		/// a subclass that overrides the setter for its own argument kind.
		/// </summary>
		public virtual string QualitativeArgument { get { return DefaultQualitative; } set { throw new NotSupportedException(); } }
		public virtual double NumericalArgument { get { return Double.NaN; } set { throw new NotSupportedException(); } }
		public virtual DateTime DateTimeArgument { get { return DefaultDateTime; } set { throw new NotSupportedException(); } }
		public virtual TimeSpan TimeSpanArgument { get { return DefaultTimeSpan; } set { throw new NotSupportedException(); } }
		/// <summary>
		/// True for containers built from text that parsed into another kind. The InitializeValues
		/// methods use it to keep the original text when they rebuild the container.
		/// </summary>
		public virtual bool ArgumentIsParsed { get { return false; } }
		/// <summary>
		/// When true, the typed InitializeArgument overloads replace the container even if its
		/// argument scale already matches.
		/// </summary>
		public virtual bool RecreateIfScaleTypeSet { get { return false; } }

		public abstract SeriesPointDataContainer SetDimension(int dimension);
		public abstract SeriesPointDataContainer Clone();
		/// <summary>
		/// Builds a container from data-member containers; GetValues is the shared helper
		/// subclasses use to flatten them.
		/// </summary>
		public abstract SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty);

		/// <summary>
		/// The base returns the same container unchanged.
		/// </summary>
		public virtual SeriesPointDataContainer FallbackToMultivalue() {
			return this;
		}
	}
}
