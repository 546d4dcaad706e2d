/*
 * Holds one chart point with a text category argument and TimeSpan values, in either a
 * single-value or an array form. CreateContainer and Create choose the form: one value or a
 * dimension of 1 gives the single form, and anything else gives the array form. SetDimension
 * converts between the forms, so callers must use the container it returns.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class QualitativeTimeSpanSeriesPointDataContainer : SeriesPointDataContainer {
	/// <summary>
	/// Only a length of 1 gives the single form. Empty and longer arrays go to the multi form,
	/// which keeps the passed array without copying it.
	/// </summary>
	public static QualitativeTimeSpanSeriesPointDataContainer CreateContainer(string argument, TimeSpan[] values) {
		if (values.Length == 1)
			return new QualitativeSingleTimeSpanSeriesPointDataContainer(argument, values[0]);
		return new QualitativeMultiTimeSpanSeriesPointDataContainer(argument, values);
	}
	/// <summary>
	/// Unset values are default(TimeSpan), which is TimeSpan.Zero, in both forms.
	/// </summary>
	public static QualitativeTimeSpanSeriesPointDataContainer CreateContainer(string argument, int dimension) {
		if (dimension == 1)
			return new QualitativeSingleTimeSpanSeriesPointDataContainer(argument);
		return new QualitativeMultiTimeSpanSeriesPointDataContainer(argument, dimension);
	}

	string argument;

	protected string Argument => argument;

	public override Scale ArgumentScaleType => Scale.Qualitative;
	public override Scale ValueScaleType => Scale.TimeSpan;
	public override string QualitativeArgument {
		get => argument;
		set => argument = value;
	}
	public override bool IsEmpty => false;
	public override bool IsValidArgument => !string.IsNullOrEmpty(argument);

	protected QualitativeTimeSpanSeriesPointDataContainer(string argument) : base() {
		this.argument = argument;
	}
	public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
		// The argument takes one container and each value takes one more, up to a cap of 5 in
		// total. For example, Dimension 2 needs 3 containers and Dimension 7 needs 5.
		if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
			return QualitativeSeriesPointDataContainer.Create(containers, Dimension);
		string argument = ((IDataMemberContainer<string>)containers[0]).Value;
		// Values are read from container index 1 onward, and the box-plot missing TimeSpan
		// constant is passed to GetValues.
		TimeSpan[] values = GetValues(Dimension, containers, 1, BoxPlotConventions.MissingTimeSpanNativeValue);
		return CreateContainer(argument, values);
	}
	class QualitativeSingleTimeSpanSeriesPointDataContainer : QualitativeTimeSpanSeriesPointDataContainer {
		TimeSpan value;

		public override TimeSpan[] TimeSpanValues {
			// Each get returns a new one-element array. The setter reads only value[0], so an
			// empty array throws IndexOutOfRangeException.
			get { return new TimeSpan[] { value }; }
			set { this.value = value[0]; }
		}
		public override int Dimension => 1;

		public QualitativeSingleTimeSpanSeriesPointDataContainer(string argument, TimeSpan value) : base(argument) {
			this.value = value;
		}
		public QualitativeSingleTimeSpanSeriesPointDataContainer(string argument) : base(argument) {
		}
		/// <summary>
		/// For 1 the same instance comes back. Otherwise a new multi container holds the resized
		/// values.
		/// </summary>
		public override SeriesPointDataContainer SetDimension(int dimension) {
			if (dimension == 1)
				return this;
			TimeSpan[] values = UpdateDimension(new TimeSpan[] { value }, dimension);
			return new QualitativeMultiTimeSpanSeriesPointDataContainer(Argument, values);
		}
		public override SeriesPointDataContainer Clone() {
			return new QualitativeSingleTimeSpanSeriesPointDataContainer(Argument, value);
		}
		public override SeriesPointDataContainer FallbackToMultivalue() {
			return new QualitativeMultiTimeSpanSeriesPointDataContainer(Argument, new TimeSpan[] { value });
		}
	}
	class QualitativeMultiTimeSpanSeriesPointDataContainer : QualitativeTimeSpanSeriesPointDataContainer {
		TimeSpan[] values;

		public override TimeSpan[] TimeSpanValues {
			// The backing array is shared with callers, not copied.
			get => values;
			set { values = value; }
		}
		public override int Dimension => values.Length;

		public QualitativeMultiTimeSpanSeriesPointDataContainer(string argument, TimeSpan[] values) : base(argument) {
			this.values = values;
		}
		public QualitativeMultiTimeSpanSeriesPointDataContainer(string argument, int dimension) : base(argument) {
			values = new TimeSpan[dimension];
		}
		/// <summary>
		/// The instance is mutated and returned unless the new length is 1, which yields a separate
		/// single container.
		/// </summary>
		public override SeriesPointDataContainer SetDimension(int dimension) {
			TimeSpan[] values = UpdateDimension(this.values, dimension);
			if (values.Length == 1)
				return new QualitativeSingleTimeSpanSeriesPointDataContainer(Argument, values[0]);
			this.values = values;
			return this;
		}
		public override SeriesPointDataContainer Clone() {
			// Clone copies the array, unlike the constructor, so the two containers stay
			// independent.
			TimeSpan[] values = new TimeSpan[this.values.Length];
			this.values.CopyTo(values, 0);
			return new QualitativeMultiTimeSpanSeriesPointDataContainer(Argument, values);
		}
	}
}
