/*
 * Holds one chart point with a text category argument and DateTime values, in either a
 * single-value or an array form. CreateContainer and Create choose the form: one value or a
 * dimension of 1 gives the single form, and anything else gives the array form. SetDimension
 * converts between the forms, so callers must keep the container it returns.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public abstract class QualitativeDateTimeSeriesPointDataContainer : SeriesPointDataContainer {
	/// <summary>
	/// A length of 1 takes the single form. Any other length, including zero, keeps the passed
	/// array by reference in the multi form.
	/// </summary>
	public static QualitativeDateTimeSeriesPointDataContainer CreateContainer(string argument, DateTime[] values) {
		if (values.Length == 1)
			return new QualitativeSingleDateTimeSeriesPointDataContainer(argument, values[0]);
		return new QualitativeMultiDateTimeSeriesPointDataContainer(argument, values);
	}
	/// <summary>
	/// The single form starts at default(DateTime), which is DateTime.MinValue. The multi form
	/// allocates that many default entries.
	/// </summary>
	public static QualitativeDateTimeSeriesPointDataContainer CreateContainer(string argument, int dimension) {
		if (dimension == 1)
			return new QualitativeSingleDateTimeSeriesPointDataContainer(argument);
		return new QualitativeMultiDateTimeSeriesPointDataContainer(argument, dimension);
	}

	string argument;

	protected string Argument => argument;

	public override Scale ArgumentScaleType => Scale.Qualitative;
	public override Scale ValueScaleType => Scale.DateTime;
	public override string QualitativeArgument {
		get => argument;
		set => argument = value;
	}
	public override bool IsEmpty => false;
	public override bool IsValidArgument => !string.IsNullOrEmpty(argument);

	protected QualitativeDateTimeSeriesPointDataContainer(string argument) : base() {
		this.argument = argument;
	}
	public override SeriesPointDataContainer Create(List<IDataMemberContainer> containers, bool isEmpty) {
		// containers[0] is the argument and the values follow it, so Dimension 1 needs 2
		// containers and Dimension 3 needs 4. The cap of 5 means any Dimension of 4 or more also
		// needs only 5.
		if (isEmpty || containers.Count < Math.Min(5, Dimension + 1))
			return QualitativeSeriesPointDataContainer.Create(containers, Dimension);
		// The first container must implement IDataMemberContainer<string>, or the cast throws
		// InvalidCastException.
		string argument = ((IDataMemberContainer<string>)containers[0]).Value;
		DateTime[] values = GetValues(Dimension, containers, 1, BoxPlotConventions.MissingDateTimeNativeValue);
		return CreateContainer(argument, values);
	}
	class QualitativeSingleDateTimeSeriesPointDataContainer : QualitativeDateTimeSeriesPointDataContainer {
		DateTime value;

		public override DateTime[] DateTimeValues {
			// The getter builds a new array on every call, so writing into it leaves the value
			// untouched. The setter keeps only element 0 and throws on an empty array.
			get { return new DateTime[] { value }; }
			set { this.value = value[0]; }
		}
		public override int Dimension => 1;

		public QualitativeSingleDateTimeSeriesPointDataContainer(string argument) : base(argument) { }
		public QualitativeSingleDateTimeSeriesPointDataContainer(string argument, DateTime value) : base(argument) {
			this.value = value;
		}
		public override SeriesPointDataContainer Clone() {
			return new QualitativeSingleDateTimeSeriesPointDataContainer(Argument, value);
		}
		/// <summary>
		/// Any dimension other than 1 builds a new multi container and leaves this one unchanged.
		/// </summary>
		public override SeriesPointDataContainer SetDimension(int dimension) {
			if (dimension == 1)
				return this;
			DateTime[] values = UpdateDimension(new DateTime[] { value }, dimension);
			return new QualitativeMultiDateTimeSeriesPointDataContainer(Argument, values);
		}
		public override SeriesPointDataContainer FallbackToMultivalue() {
			return new QualitativeMultiDateTimeSeriesPointDataContainer(Argument, new DateTime[] { value });
		}
	}
	class QualitativeMultiDateTimeSeriesPointDataContainer : QualitativeDateTimeSeriesPointDataContainer {
		DateTime[] values;

		public override DateTime[] DateTimeValues {
			// The getter returns the stored array itself, so writes into it change this container.
			get => values;
			set { values = value; }
		}
		public override int Dimension => values.Length;

		public QualitativeMultiDateTimeSeriesPointDataContainer(string argument, int dimension) : base(argument) {
			values = new DateTime[dimension];
		}
		public QualitativeMultiDateTimeSeriesPointDataContainer(string argument, DateTime[] values) : base(argument) {
			this.values = values;
		}
		public override SeriesPointDataContainer SetDimension(int dimension) {
			// A resized length of 1 switches to a new single container. Otherwise this instance is
			// changed in place and returned.
			DateTime[] values = UpdateDimension(this.values, dimension);
			if (values.Length == 1)
				return new QualitativeSingleDateTimeSeriesPointDataContainer(argument, values[0]);
			this.values = values;
			return this;
		}
		public override SeriesPointDataContainer Clone() {
			// The copy keeps the clone from sharing storage with the original.
			DateTime[] values = new DateTime[this.values.Length];
			this.values.CopyTo(values, 0);
			return new QualitativeMultiDateTimeSeriesPointDataContainer(Argument, values);
		}
	}
}
