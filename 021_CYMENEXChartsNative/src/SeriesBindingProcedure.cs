/*
 * Turns the rows of a bound data source into chart data points.
 * SeriesBindingProcedure.CreateBindingPoints walks the rows of a list browser and drops rows the
 * series filter rejects. It reads each remaining row through a RowDataReader and calls
 * OnDataRowRead, then calls OnDataReadFinished once at the end. The simple procedure makes one
 * point per row. The summary procedures group rows by a rounded argument and let the summary
 * provider build points for each group. The static helpers parse the summary function string,
 * resolve member values, types and scale types, and pick the list browser for a dotted data
 * member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Highlighting;
using CYMENEX.Data.Selection;
using CYMENEX.Native;
using CYMENEX.XtraReports.Native;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Base read loop: subclasses supply the containers, narrow the row range through
    /// DataReadStarted, and consume rows through OnDataRowRead and OnDataReadFinished; points
    /// accumulate in Points.
    /// </summary>
    public abstract class SeriesBindingProcedure : BindingProcedure {
        /// <summary>
        /// Row count of the browser seen by the last CreateBindingPoints run; it stays zero until a
        /// run reaches the loop.
        /// </summary>
        private int dataItemsCount;
        private readonly SeriesDataAdapterSnapshot seriesDataAdapterSnapshot = null;
        protected List<IDataPoint> Points { get; } = new List<IDataPoint>();

        protected SeriesDataAdapterSnapshot DataAdapter { get { return seriesDataAdapterSnapshot; } }
        /// <summary>
        /// True when the point count equals the row count, e.g. 10 rows that all pass the filter
        /// and are read by the simple procedure give 10 points; before any read both are zero, so
        /// it is also true then.
        /// </summary>
        public bool IsContinuousData { get { return Points.Count == dataItemsCount; } }

        protected SeriesBindingProcedure(SeriesDataAdapterSnapshot seriesDataAdapterSnapshot) :
            base(seriesDataAdapterSnapshot.DataContext, seriesDataAdapterSnapshot.DataSource, seriesDataAdapterSnapshot.DataMember, seriesDataAdapterSnapshot.CalculatedFields) {
            this.seriesDataAdapterSnapshot = seriesDataAdapterSnapshot;
        }
        /// <summary>
        /// Points is never cleared here, so a second call appends to the points of the first; the
        /// browser is built from the data member of the first container, which the subclasses make
        /// the argument container.
        /// </summary>
        public virtual List<IDataPoint> CreateBindingPoints() {
            var dataReader = CreateDataReader();
            if (dataReader != null && dataReader.DataMemberContainers.Count > 0) {
                var dataBrowser = BindingHelperCore.CreateListBrowser(BindingEnvironment, dataReader.DataMemberContainers[0].DataMember);
                // If the browser or the reader's browsers can't be created, no rows are read and
                // Points is returned as it stands.
                if (dataBrowser != null && dataReader.CreateBrowsers(BindingEnvironment)) {
                    dataItemsCount = dataBrowser.Count;
                    var dataRange = new RangeIndexes(0, dataBrowser.Count);
                    // The default keeps the full range [0, Count); an override may return a
                    // narrower one, and only rows with Min <= i < Max are visited.
                    dataRange = DataReadStarted(dataRange, dataItemsCount);

                    // The browser's current row is saved here and restored after the loop, so
                    // reading leaves its position as it was.
                    var position = dataBrowser.Position;
                    for (int i = dataRange.Min; i < dataRange.Max; i++) {
                        dataBrowser.Position = i;
                        object dataRow = dataBrowser.Current;
                        // A row yields a call to OnDataRowRead only when it passes the filter and
                        // Read succeeds; its browser index is passed as the position.
                        if(BindingHelperCore.IsFit(DataAdapter, dataRow))
                            if(dataReader.Read())
                              OnDataRowRead(dataRow, dataReader, i);
                    }
                    // Called once after all rows so that subclasses can flush data they have held
                    // back, such as the last summary group.
                    OnDataReadFinished();
                    dataBrowser.Position = position;
                }
            }
            return Points;
        }
        protected virtual RangeIndexes DataReadStarted(RangeIndexes range, int itemsCount) {
            return range;
        }
        /// <summary>
        /// Extra containers keyed by member name: color, tool tip hint and, only for a numerical
        /// value scale, every value member of every indicator.
        /// </summary>
        protected override Dictionary<string, IDataMemberContainer> CreateAdditionalDataMemberContainers() {
            var containers = new Dictionary<string, IDataMemberContainer>();
            AddObjectContainer(containers, DataAdapter.ColorDataMember);
            AddObjectContainer(containers, DataAdapter.ToolTipHintDataMember);
            if (DataAdapter.Indicators != null && DataAdapter.ValueScaleType == Scale.Numerical) {
                foreach (var indicator in DataAdapter.Indicators) {
                    foreach (string additionalValueDataMember in indicator.ValueDataMembers)
                        AddIndicatorContainer(containers, additionalValueDataMember);
                }
            }
            // Returns null rather than an empty dictionary when nothing was added.
            return containers.Count != 0 ? containers : null;
        }
        protected abstract void OnDataReadFinished();
        protected abstract void OnDataRowRead(object dataRow, RowDataReader dataReader, int position);
    }
    /// <summary>
    /// Makes exactly one point per accepted row, in row order.
    /// </summary>
    public class SimpleSeriesBindingProcedure : SeriesBindingProcedure {
        private readonly SeriesPointDataContainer templateContainer;
        public SimpleSeriesBindingProcedure(SeriesDataAdapterSnapshot dataAdapter) : base(dataAdapter) {
            // Built once from the argument scale, value scale and point dimension, and passed to
            // every point this procedure creates.
            templateContainer = SeriesPointDataContainer.Create(dataAdapter.ArgumentScaleType, dataAdapter.ValueScaleType, dataAdapter.SeriesView.PointDimension);
        }
        IDataPoint GetPoint(object dataRow, RowDataReader dataReader) {
            // The series must implement ISeriesPointFactory and the reader IRowData; otherwise
            // these casts throw InvalidCastException.
            return ((ISeriesPointFactory)DataAdapter.Series).CreateSeriesPoint(DataAdapter.Series, dataRow, this.templateContainer, (IRowData)dataReader);
        }
        protected override void OnDataRowRead(object dataRow, RowDataReader dataReader, int position) {
            Points.Add(GetPoint(dataRow, dataReader));
        }
        protected override void OnDataReadFinished() { }
        /// <summary>
        /// Order matters: the argument container comes first, so CreateBindingPoints browses its
        /// member, then a second argument for two-argument series, then the value containers.
        /// </summary>
        protected override List<IDataMemberContainer> CreateDataMemberContainers() {
            var containers = new List<IDataMemberContainer>();
            AddArgumentContainer(containers, DataAdapter.ArgumentScaleType, DataAdapter.ArgumentDataMember, DataAdapter.ProcessMissingArguments);
            if(DataAdapter.IsTwoArgumentsSeries)
                AddArgumentContainer(containers, DataAdapter.ArgumentScaleType2, DataAdapter.ArgumentDataMember2, DataAdapter.ProcessMissingArguments);
            var valueDataMembers = DataAdapter.GetSeriesValueDataMembers();
            AddValueContainers(containers, DataAdapter.ValueScaleType, valueDataMembers, DataAdapter.ProcessMissingValues);
            return containers;
        }
        /// <summary>
        /// Reads the single row at index without touching Points; it returns null when index is
        /// outside [0, Count), the reader or browser is missing, the row is filtered out or Read
        /// fails.
        /// </summary>
        public IDataPoint CreateBindingPoint(int index) {
            IDataPoint pointImpl = null;
            var dataReader = CreateDataReader();
            var dataBrowser = BindingHelperCore.CreateListBrowser(BindingEnvironment, DataMember);
            // The index checks run before CreateBrowsers, so an out-of-range index never creates
            // the reader's browsers.
            if(dataReader != null && dataBrowser != null && dataBrowser.Count>index && index >=0 && dataReader.CreateBrowsers(BindingEnvironment)) {
                var position = dataBrowser.Position;
                dataBrowser.Position = index;
                object dataRow = dataBrowser.Current;
                if(BindingHelperCore.IsFit(DataAdapter, dataRow))
                    if(dataReader.Read()) pointImpl = GetPoint(dataRow, dataReader);
                dataBrowser.Position = position;
            }
            return pointImpl;
        }
    }
    /// <summary>
    /// Summary path: container 0 holds the argument, the others hold the function's argument
    /// members, and subclasses group the rows by their summary argument before points are made.
    /// </summary>
    public abstract class SummarySeriesBindingProcedureBase : SimpleSeriesBindingProcedure {
        private readonly string[] summaryDataMembers = null;
        private readonly ISummaryBindingProvider summaryBindingProvider = null;

        protected SummarySeriesBindingProcedureBase(SeriesDataAdapterSnapshot seriesDataAdapterSnapshot, ISummaryBindingProvider summaryBindingProvider)
            : base(seriesDataAdapterSnapshot) {
            this.summaryBindingProvider = summaryBindingProvider;
            // Parsed from the provider's function string and prefixed with DataMember; a malformed
            // function string makes the constructor throw ArgumentException.
            this.summaryDataMembers = SummaryBindingHelper.GetSummaryDataMembers(summaryBindingProvider, DataMember);
        }
        /// <summary>
        /// Hands the group's argument, all of its per-row value sets and its color keys to the
        /// provider; a null result adds nothing, otherwise every point gets the group's tool tip
        /// hint.
        /// </summary>
        protected void AddPoints(BoundDataItem boundItem) {
            var points = summaryBindingProvider.CreatePoints(DataAdapter.Series, boundItem.Argument, summaryDataMembers, boundItem.Values.ToArray(), boundItem.ColorKeys.ToArray());
            if(points != null) {
                foreach (var point in points) {
                    point.Apply(DataAdapter.Series, boundItem.ToolTipHint);
                    this.Points.Add(point);
                }
            }
        }
        /// <summary>
        /// The argument is read from container 0. A null summary argument drops the row, for
        /// example a non-DateTime value on a DateTime scale or a non-double value under a numeric
        /// measure unit.
        /// </summary>
        protected override void OnDataRowRead(object dataRow, RowDataReader dataReader, int position) {
            if(dataReader.DataMemberContainers.Count == 0)
                return;
            var argument = SummaryBindingHelper.GetSummaryArgument(dataReader.DataMemberContainers[0].BoxedValue, DataAdapter.SeriesView, DataAdapter.ArgumentScaleType, summaryBindingProvider);
            if(argument == null)
                return;
            DataSourceValuesCore values = SummaryBindingHelper.GetSummaryValues(summaryBindingProvider, dataReader.DataMemberContainers, dataRow);
            SummarizeRow(argument, values, dataReader);
        }
        protected abstract void SummarizeRow(object argument, DataSourceValuesCore values, RowDataReader dataReader);
        /// <summary>
        /// Example: DataMember "Orders" and function "Sum([Price])" give an argument container
        /// followed by one object container for "Orders.Price"; missing arguments are always
        /// processed here.
        /// </summary>
        protected override List<IDataMemberContainer> CreateDataMemberContainers() {
            var containers = new List<IDataMemberContainer>();
            AddArgumentContainer(containers, DataAdapter.ArgumentScaleType, DataAdapter.ArgumentDataMember, true);
            IList<string> summaryDataMembers = BindingHelperCore.GetSummaryDataMembers(summaryBindingProvider);
            foreach(string dataMember in summaryDataMembers)
                containers.Add(new ObjectDataMemberContainer(BindingHelperCore.ConvertToActualDataMember(this.DataMember, dataMember), false));
            return containers;
        }
    }
    /// <summary>
    /// Groups only runs of equal consecutive arguments, so it relies on rows being sorted by
    /// argument: arguments A, A, B, A give three groups, A with two rows, B with one and A with
    /// one.
    /// </summary>
    public class SummarySeriesSortedBindingProcedure : SummarySeriesBindingProcedureBase {
        private BoundDataItem boundItem;
        public SummarySeriesSortedBindingProcedure(SeriesDataAdapterSnapshot seriesDataAdapterSnapshot, ISummaryBindingProvider summaryBindingProvider) : base(seriesDataAdapterSnapshot, summaryBindingProvider) { }

        protected override void SummarizeRow(object argument, DataSourceValuesCore values, RowDataReader dataReader) {
            // A change of argument closes the current group and sends it to AddPoints before a new
            // one starts; the argument is never null here because OnDataRowRead drops such rows.
            if(boundItem == null || !boundItem.Argument.Equals(argument)) {
                if(boundItem != null)
                    AddPoints(boundItem);
                boundItem = new BoundDataItem(argument);
                // The tool tip hint comes from the first row of the run only, while a color key is
                // added for every row.
                SummaryBindingHelper.AddToolTipHint(boundItem, DataAdapter, dataReader);
            }
            boundItem.Values.Add(values);
            SummaryBindingHelper.AddColor(boundItem, DataAdapter, dataReader);
        }
        /// <summary>
        /// The last open group has not been flushed yet, so it is emitted here; if no row was read
        /// there is none.
        /// </summary>
        protected override void OnDataReadFinished() {
            if(boundItem != null)
                AddPoints(boundItem);
        }
    }
    /// <summary>
    /// Groups all rows with the same argument regardless of order: A, A, B, A give A with three
    /// rows and B with one, and points are emitted in first-appearance order.
    /// </summary>
    public class SummarySeriesBindingProcedure : SummarySeriesBindingProcedureBase {
        private readonly BoundData boundData = new BoundData();
        public SummarySeriesBindingProcedure(SeriesDataAdapterSnapshot seriesDataAdapterSnapshot, ISummaryBindingProvider summaryBindingProvider) : base(seriesDataAdapterSnapshot, summaryBindingProvider) { }

        protected override void SummarizeRow(object argument, DataSourceValuesCore values, RowDataReader dataReader) {
            BoundDataItem boundItem ;
            // The tool tip hint is set only when an argument is first seen, so it comes from the
            // first row with that argument.
            if (!boundData.ContainsArgument(argument)) {
                boundData.Add(argument);
                boundItem = boundData[argument];
                SummaryBindingHelper.AddToolTipHint(boundItem, DataAdapter, dataReader);
            }
            else
                boundItem = boundData[argument];
            boundItem.Values.Add(values);
            SummaryBindingHelper.AddColor(boundItem, DataAdapter, dataReader);
        }
        /// <summary>
        /// All points are created only after every row has been read, group by group in the order
        /// of the Items list.
        /// </summary>
        protected override void OnDataReadFinished() {
            foreach (var item in boundData.Items)
                AddPoints(item);
        }
    }

    /// <summary>
    /// One row's summary values keyed by data member and kept sorted by key; GetSummaryValues
    /// stores the raw row under the empty-string key.
    /// </summary>
    public abstract class DataSourceValuesCore : SortedDictionary<string, object> {
        protected DataSourceValuesCore() { }
    }

    /// <summary>
    /// Parses a function string of the form Name([member1], [member2]); a null or blank string
    /// leaves FunctionName null and Arguments empty, and any other malformed text throws
    /// ArgumentException with the given message.
    /// </summary>
    public class SummaryFunctionParserCore {
        private readonly string incorrectSummaryFunctionMessage;
        private string functionString;
        private string[] arguments = EmptyArray<string>.Instance;

        /// <summary>
        /// An identifier starts with a letter or underscore and continues with letters, digits or
        /// underscores: "Sum_2" passes, while "2Sum" and "Sum-2" fail.
        /// </summary>
        static bool IsStartIdentifierCharacter(char c) {
            return char.IsLetter(c) || c == '_';
        }
        static bool IsIdentifierCharacter(char c) {
            return IsStartIdentifierCharacter(c) || char.IsDigit(c);
        }
        protected static bool CheckIdentifier(string identifier) {
            if(string.IsNullOrEmpty(identifier) || !IsStartIdentifierCharacter(identifier[0]))
                return false;

            for (int i = 1; i < identifier.Length; i++)
                if (!IsIdentifierCharacter(identifier[i]))
                    return false;
            return true;
        }
        public string FunctionName { get; protected set; }
        public string[] Arguments { get { return arguments; } }

        public SummaryFunctionParserCore(string functionString, string incorrectMessage) {
            this.incorrectSummaryFunctionMessage = incorrectMessage;
            // Null is treated as an empty string, so it parses to no function and no arguments
            // instead of throwing.
            this.functionString = functionString == null ? string.Empty : functionString;
            Parse();
        }
        public SummaryFunctionParserCore(ISummaryBindingProvider provider) : this(provider.FunctionString, provider.IncorrectSummaryFunctionMessage) { }

        void ThrowException() {
            throw new ArgumentException(incorrectSummaryFunctionMessage);
        }
        void Parse() {
            functionString = functionString.Trim();
            if(string.IsNullOrEmpty(functionString))
                return;

            int leftParenPosition = functionString.IndexOf('(');
            int rightParenPosition = functionString.LastIndexOf(')');
            // Requires a '(' after at least one character, a last ')' after it, and nothing but
            // whitespace after that ')'; "Avg([X]) x" fails on the trailing " x", and a missing
            // ')' fails because LastIndexOf returns -1.
            if(!(leftParenPosition > 0 && rightParenPosition >= leftParenPosition) || !string.IsNullOrEmpty(functionString.Substring(rightParenPosition + 1).Trim()))
                ThrowException();

            FunctionName = functionString.Substring(0, leftParenPosition).Trim();
            if(!CheckIdentifier(FunctionName)) ThrowException();

            // Takes the text between the first '(' and the last ')': for "Sum([A], [B])" the
            // parens are at 3 and 12, so Substring(4, 8) gives "[A], [B]".
            string argumentsString = functionString.Substring(leftParenPosition + 1, rightParenPosition - leftParenPosition - 1).Trim();

            arguments = string.IsNullOrEmpty(argumentsString) ? EmptyArray<string>.Instance : SplitArguments(argumentsString);
        }
        /// <summary>
        /// Each argument must be a non-empty bracketed name, and commas with optional spaces
        /// separate them. Tracing "[A], [B]" gives "A", then ", [B]", then "[B]" after the comma is
        /// dropped, then "B", and the empty remainder ends the loop.
        /// </summary>
        string[] SplitArguments(string argumentsString) {
            var result = new List<string>();
            while(true) {
                // Also catches a trailing comma: "[A]," leaves an empty remainder after the comma,
                // which fails this length check.
                if(argumentsString.Length < 2)
                    ThrowException();
                if(argumentsString[0] != '[')
                    ThrowException();
                // Brackets don't nest; the first ']' closes the name, so "[a]b]" yields "a" and
                // then fails because "b]" doesn't start with a comma.
                int rightBracketPosition = argumentsString.IndexOf(']', 1);
                if(rightBracketPosition  < 0)
                    ThrowException();

                string dataMember = argumentsString.Substring(1, rightBracketPosition - 1);
                if(string.IsNullOrEmpty(dataMember))
                    ThrowException();
                result.Add(dataMember);
                argumentsString = argumentsString.Substring(rightBracketPosition + 1).Trim();
                if(string.IsNullOrEmpty(argumentsString)) {
                    break;
                }
                else if(argumentsString[0] != ',')
                    ThrowException();
                argumentsString = argumentsString.Substring(1).Trim();
            }
            return result.ToArray();
        }
        /// <summary>
        /// When the length changes, Array.Resize puts a new array in the field, truncated or padded
        /// with nulls. Arrays returned earlier by Arguments, including the shared empty instance,
        /// are left unchanged.
        /// </summary>
        protected void ResizeArguments(int length) {
            Array.Resize(ref arguments, length);
        }
    }

    /// <summary>
    /// One summary group: its argument, one value set per row and, when a color member is bound,
    /// one color key per row, plus a single tool tip hint.
    /// </summary>
    public class BoundDataItem {
        private readonly object argument;
        private readonly List<DataSourceValuesCore> values = new List<DataSourceValuesCore>();
        private readonly List<object> colorKeys = new List<object>();

        public object Argument { get { return argument; } }
        public List<DataSourceValuesCore> Values { get { return values; } }
        public List<object> ColorKeys { get { return colorKeys; } }
        public string ToolTipHint { get; set; }

        public BoundDataItem(object argument) {
            this.argument = argument;
        }
    }

    /// <summary>
    /// A dictionary for lookup by argument plus a list that keeps first-appearance order. Add
    /// throws on a duplicate argument and the indexer throws for an unknown one, so callers check
    /// ContainsArgument first.
    /// </summary>
    public class BoundData {
        private readonly Dictionary<object, BoundDataItem> boundData = new Dictionary<object, BoundDataItem>();
        private readonly List<BoundDataItem> items = new List<BoundDataItem>();

        public BoundDataItem this[object argument] { get { return boundData[argument]; } }
        public List<BoundDataItem> Items { get { return items; } }

        public bool ContainsArgument(object argument) {
            return boundData.ContainsKey(argument);
        }
        public void Add(object argument) {
            var item = new BoundDataItem(argument);
            boundData.Add(argument, item);
            items.Add(item);
        }
    }
    public static class SummaryBindingHelper {
        /// <summary>
        /// Does nothing when no tool tip member is bound; a null value sets the hint to null, and
        /// any other value is stored as its ToString text.
        /// </summary>
        public static void AddToolTipHint(BoundDataItem boundItem, ISeriesDataAdapter dataAdapter, RowDataReader dataReader) {
            if(string.IsNullOrEmpty(dataAdapter.ToolTipHintDataMember))
                return;
            object toolTipHint = dataReader.AdditionalContainers[dataAdapter.ToolTipHintDataMember].BoxedValue;
            boundItem.ToolTipHint = toolTipHint != null ? toolTipHint.ToString() : null;
        }
        /// <summary>
        /// A null color key is added too, so with a color member bound, ColorKeys gets one entry
        /// for each value set in Values.
        /// </summary>
        public static void AddColor(BoundDataItem boundItem, ISeriesDataAdapter dataAdapter, RowDataReader dataReader) {
            if(string.IsNullOrEmpty(dataAdapter.ColorDataMember))
                return;
            object colorKey = dataReader.AdditionalContainers[dataAdapter.ColorDataMember].BoxedValue;
           
            boundItem.ColorKeys.Add(colorKey);
        }
        /// <summary>
        /// Rounds down to a multiple of measureUnit: 17.3 with unit 5 gives Floor(3.46) * 5 = 15,
        /// and -2 gives -5. A unit of 0 gives NaN.
        /// </summary>
        public static double AlignNumericArgumentByMeasureUnit(double argument, double measureUnit) {
            return Math.Floor(argument / measureUnit) * measureUnit;
        }
        /// <summary>
        /// Non-DateTime input returns null so that the row is dropped. The default is one day; with
        /// no options or UseAxisMeasureUnit set, the axis unit replaces it when axis data exists
        /// and the multiplier stays 1, otherwise the options' unit and multiplier are used.
        /// </summary>
        public static object GetDateTimeSummaryArgument(object initialArgument, IXYSeriesView view, IDateTimeSummaryOptions dateTimeOptions) {
            if(!(initialArgument is DateTime))
                return null;
            var measureUnit = DateTimeMeasureUnitNative.Day;
            int measureUnitMultiplier = 1;

            if (dateTimeOptions == null || dateTimeOptions.UseAxisMeasureUnit) {
                if (view != null && view.AxisXData != null)
                    measureUnit = view.AxisXData.DateTimeScaleOptions.MeasureUnit;
            }
            else {
                measureUnit = dateTimeOptions.MeasureUnit;
                measureUnitMultiplier = dateTimeOptions.MeasureUnitMultiplier;
            }
            // If Floor yields null, the unrounded argument is returned instead.
            return (DateTime?)DateTimeUtilsExt.Floor((DateTime)initialArgument, measureUnit, measureUnitMultiplier, DateTimeUtilsExt.FirstDayOfWeek) ?? initialArgument;
        }
        /// <summary>
        /// Same rules as the DateTime case for TimeSpan values, with one second as the default
        /// unit; non-TimeSpan input returns null.
        /// </summary>
        public static object GetTimeSpanSummaryArgument(object initialArgument, IXYSeriesView view, ITimeSpanSummaryOptions timeSpanOptions) {
            if(!(initialArgument is TimeSpan))
                return null;

            var measureUnit = TimeSpanMeasureUnitNative.Second;
            int measureUnitMultiplier = 1;

            if (timeSpanOptions == null || timeSpanOptions.UseAxisMeasureUnit) {
                if (view != null && view.AxisXData != null)
                    measureUnit = view.AxisXData.TimeSpanScaleOptions.MeasureUnit;
            }
            else {
                measureUnit = timeSpanOptions.MeasureUnit;
                measureUnitMultiplier = timeSpanOptions.MeasureUnitMultiplier;
            } 
            return (TimeSpan?)DateTimeUtilsExt.Floor((TimeSpan)initialArgument, measureUnit, measureUnitMultiplier) ?? initialArgument;
        }
        public static object GetSummaryArgument(object initialArgument, ISeriesBase series, ISummaryBindingProvider summaryBindingProvider) {
            return GetSummaryArgument(initialArgument, series.SeriesView, series.ArgumentScaleType, summaryBindingProvider);
        }
        /// <summary>
        /// DateTime and TimeSpan scales always round. A numerical scale rounds only when numeric
        /// options exist and ignore the axis unit, and then a boxed non-double such as an int
        /// returns null. Every other case returns the argument unchanged.
        /// </summary>
        public static object GetSummaryArgument(object initialArgument, ISeriesView seriesView, Scale argumentScaleType, ISummaryBindingProvider summaryBindingProvider) {
            if (argumentScaleType == Scale.DateTime)
                return GetDateTimeSummaryArgument(initialArgument, seriesView as IXYSeriesView, summaryBindingProvider.Options as IDateTimeSummaryOptions);
            if (argumentScaleType == Scale.TimeSpan)
                return GetTimeSpanSummaryArgument(initialArgument, seriesView as IXYSeriesView, summaryBindingProvider.Options as ITimeSpanSummaryOptions);

            var numericalSummaryOptions = summaryBindingProvider.Options as INumericSummaryOptions;
            if (numericalSummaryOptions != null && !numericalSummaryOptions.UseAxisMeasureUnit && argumentScaleType == Scale.Numerical) {
                if (!(initialArgument is double))
                    return null;
                return AlignNumericArgumentByMeasureUnit((double)initialArgument, numericalSummaryOptions.MeasureUnit);
            }
            return initialArgument;
        }
        /// <summary>
        /// Starts at index 1 to skip the argument container. Members are keyed by their DataMember,
        /// so a repeated member keeps its last value, and the raw row goes under the empty key.
        /// </summary>
        public static DataSourceValuesCore GetSummaryValues(ISummaryBindingProvider summaryBindingProvider, List<IDataMemberContainer> dataMemberContainers, object dataRow) {
            DataSourceValuesCore values = summaryBindingProvider.CreateDataSourceValues();
            for (int i = 1; i < dataMemberContainers.Count; i++)
                values[dataMemberContainers[i].DataMember] = dataMemberContainers[i].BoxedValue;
            values[string.Empty] = dataRow;
            return values;
        }
        /// <summary>
        /// Example: root "Orders" with function arguments "Price" and "Qty" gives "Orders.Price"
        /// and "Orders.Qty".
        /// </summary>
        public static string[] GetSummaryDataMembers(ISummaryBindingProvider summaryBindingProvider, string dataMember) {
            var parser = new SummaryFunctionParserCore(summaryBindingProvider);
            string[] arguments = parser.Arguments;
            string[] result = new string[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
                result[i] = BindingHelperCore.ConvertToActualDataMember(dataMember, arguments[i]);
            return result;
        }
    }
    public static class PredefinedTypesHelper {
        /// <summary>
        /// char and bool are listed too, so they count as numerical types here.
        /// </summary>
        public static readonly Type[] NumericTypes = { typeof(double), typeof(float), typeof(int), typeof(decimal), typeof(uint), typeof(long), typeof(ulong), typeof(short), typeof(ushort), typeof(byte), typeof(sbyte), typeof(char), typeof(bool) };
        /// <summary>
        /// A null type is never matched, while a null or empty candidate list matches any type;
        /// nullable types are unwrapped first, so int? is tested as int.
        /// </summary>
        public static bool IsAssignableFrom(Type type, params Type[] types) {
            if(type == null)
                return false;
            else if(types == null || types.Length == 0)
                return true;
            Type underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType == null)
                underlyingType = type.UnderlyingSystemType;
            foreach (Type currentType in types)
                if (currentType.IsAssignableFrom(underlyingType))
                    return true;
            return false;
        }
        public static bool IsNumericalType(Type type) {
            return IsAssignableFrom(type, NumericTypes);
        }
        public static bool IsDateTimeType(Type type) {
            return IsAssignableFrom(type, typeof(DateTime));
        }
        public static bool IsTimeSpanType(Type type) {
            return IsAssignableFrom(type, typeof(TimeSpan));
        }
    }

    public static class BindingHelperCore {
        /// <summary>
        /// DBNull sorts before any other value and equals another DBNull; a first value that is not
        /// IComparable compares as equal to anything.
        /// </summary>
        public static int CompareValues(object x, object y) {
            if(x is DBNull)
                return y is DBNull ? 0 : -1;
            else if(y is DBNull)
                return 1;
            IComparable comparer = x as IComparable;
            return comparer != null ? comparer.CompareTo(y) : 0;
        }
        public static bool IsValidDataParams(object dataSource, string dataMember) {
            return dataSource != null && !string.IsNullOrEmpty(dataMember);
        }
        /// <summary>
        /// Every row fits when there is no adapter or filter helper, or when filtering is disabled;
        /// otherwise the helper must be a ControlFilterHelper&lt;object&gt; for the cast to
        /// succeed.
        /// </summary>
        public static bool IsFit(ISeriesDataAdapter dataAdapter, object dataRow) {
            if(dataAdapter != null && dataAdapter.FilterHelper != null && dataAdapter.FilterHelper.Enabled)
                return ((ControlFilterHelper<object>)dataAdapter.FilterHelper).IsFit(dataRow);
            return true;
        }
        /// <summary>
        /// Tries three lookups in turn: a data browser for the member over the row, then a property
        /// of the adapter member's list items, then a property found through a new environment over
        /// the adapter's own data source. When all fail it returns false and sets value to null.
        /// </summary>
        public static bool TryGetValue(DataContextBase context, object dataRow, string dataMember, ISeriesDataAdapter seriesDataAdapter, out object value) {
            using(BindingEnvironment environment = new BindingEnvironment(context, dataRow, seriesDataAdapter != null ? seriesDataAdapter.CalculatedFields : null)) {
                DataBrowser dataBrowser = environment.GetDataBrowser(dataMember, true);
                if (dataBrowser != null) {
                    value = dataBrowser.Current;
                    return true;
                }
                if(seriesDataAdapter != null) {
                    PropertyDescriptor property = environment.GetListItemProperties(seriesDataAdapter.DataMember).Find(dataMember, true);
                    if(property == null) {
                        using(BindingEnvironment sEnvironment = new BindingEnvironment(seriesDataAdapter.DataContext, seriesDataAdapter.DataSource, seriesDataAdapter.CalculatedFields))
                        property = sEnvironment.GetItemProperties(seriesDataAdapter.DataMember).Find(dataMember, true);
                    }
                    if (property != null) {
                        value = property.GetValue(dataRow);
                        return true;
                    }
                }
            }
            value = null;
            return false;
        }
        /// <summary>
        /// Tries a browser over the row first, then a property of the data source's items; returns
        /// null when neither finds the member, which can't be told apart from a found null value.
        /// </summary>
        public static object GetValue(object dataRow, object dataSource, string dataMember) {
            using(BindingEnvironment environment = new BindingEnvironment(null, dataRow, (IEnumerable<ICalculatedField>)null)) {
                DataBrowser dataBrowser = environment.GetDataBrowser(dataMember, true);
                if(dataBrowser != null)
                    return dataBrowser.Current;
            }
            using(BindingEnvironment environment = new BindingEnvironment(null, dataSource)) {
                PropertyDescriptor property = environment.GetItemProperties(null).Find(dataMember, true);
                return property != null ? property.GetValue(dataRow) : null;
            }
        }
        /// <summary>
        /// The success flag is discarded, so a missing member and a null value both give null.
        /// </summary>
        public static object GetValue(DataContextBase context, object dataRow, string dataMember, ISeriesDataAdapter seriesDataAdapter) {
            object value;
            TryGetValue(context, dataRow, dataMember, seriesDataAdapter, out value);
            return value;
        }
        /// <summary>
        /// Joins with a dot only when both parts are non-empty: "Orders" and "Price" give
        /// "Orders.Price", while an empty root returns dataMember unchanged.
        /// </summary>
        public static string ConvertToActualDataMember(string rootDataMember, string dataMember) {
            return !(string.IsNullOrEmpty(rootDataMember) || string.IsNullOrEmpty(dataMember)) ?
                        rootDataMember + "." + dataMember :
                        dataMember;
        }
        /// <summary>
        /// With a data member it returns the browser's source type; without one it returns the
        /// element type of a list source, such as double for double[] or List&lt;double&gt;, and
        /// keeps it only for numeric, DateTime, string or TimeSpan. Otherwise it returns null.
        /// </summary>
        public static Type GetMemberType(DataContextBase dataContext, object dataSource, string dataMember, IEnumerable<ICalculatedField> calculatedFields) {
            Type result = null;
            if(dataSource != null) {
                using(BindingEnvironment environment = new BindingEnvironment(dataContext, dataSource, calculatedFields)) {
                    DataBrowser dataBrowser = environment.GetDataBrowser(dataMember, true);
                    if(dataBrowser != null) {
                       if(!string.IsNullOrEmpty(dataMember))
                            result = dataBrowser.DataSourceType;
                        else if(dataBrowser.DataSourceType != null && dataBrowser is ListBrowser) {
                            var type = dataBrowser.DataSourceType.GetElementType();
                            // A single generic argument overrides the array element type, which is
                            // null for non-array types.
                            if(dataBrowser.DataSourceType.GenericTypeArguments.Length == 1)
                                type = dataBrowser.DataSourceType.GenericTypeArguments[0];
                            if(type != null && (PredefinedTypesHelper.IsNumericalType(type) || PredefinedTypesHelper.IsAssignableFrom(type, typeof(DateTime), typeof(string), typeof(TimeSpan))))
                                result = type;
                        }
                    }
                }                
            }
            return result;
        }
        /// <summary>
        /// Tests DateTime, then TimeSpan, then numeric types, so bool maps to Numerical; other
        /// known types map to Qualitative, and an unresolved type maps to Auto.
        /// </summary>
        public static Scale GetScaleType(DataContextBase dataContext, object dataSource, string dataMember, IEnumerable<ICalculatedField> calculatedFields) {
            Type memberType = GetMemberType(dataContext, dataSource, dataMember, calculatedFields);
            if(memberType != null) {
                if(PredefinedTypesHelper.IsDateTimeType(memberType))
                    return Scale.DateTime;
                else if(PredefinedTypesHelper.IsTimeSpanType(memberType))
                    return Scale.TimeSpan;
                else if(PredefinedTypesHelper.IsNumericalType(memberType))
                    return Scale.Numerical;
                else
                    return Scale.Qualitative;
            }
            return Scale.Auto;
        }
        public static DataBrowser CreateListBrowser(BindingEnvironment environment, string dataMember) {
            return CreateListBrowser(environment.DataSource, environment.DataContext, dataMember);
        }
        /// <summary>
        /// Walks a dotted member path: for "Orders.Lines.Price" it first tries the whole path on
        /// the root browser, then on the "Orders" browser as "Lines.Price", then on the
        /// "Orders.Lines" browser as "Price", stopping as soon as the remainder is an item
        /// property.
        /// </summary>
        public static DataBrowser CreateListBrowser(object dataSource, DataContextBase dataContext, string dataMember) {
            DataBrowser dataBrowser = dataContext.GetDataBrowser(dataSource, string.Empty, true);
            if(dataBrowser == null)
                return null;
            string currentDataMember = dataMember;
            string endDataMember = string.Empty;
            ListBrowser listDataBrowser = dataBrowser as ListBrowser;
            // The loop also stops when no dot is left, when a prefix has no browser, or when any
            // step throws.
            while(currentDataMember != null && dataBrowser.FindItemProperty(currentDataMember, false) == null) {
                try {
                    int index = currentDataMember.IndexOf('.');
                    if(index == -1)
                        break;
                    if(endDataMember != string.Empty)
                        endDataMember += ".";
                    endDataMember += currentDataMember.Substring(0, index);
                    dataBrowser = dataContext.GetDataBrowser(dataSource, endDataMember, true);
                    if(dataBrowser == null)
                        break;
                    if(dataBrowser as ListBrowser != null)
                        listDataBrowser = (ListBrowser) dataBrowser;
                    currentDataMember = currentDataMember.Substring(index + 1, currentDataMember.Length - index - 1);
                }
                catch {
                    break;
                }
            }
            // Prefers the deepest ListBrowser met on the way and falls back to the last browser
            // reached.
            return listDataBrowser != null ? listDataBrowser : dataBrowser;
        }

        public static IList<string> GetSummaryDataMembers(ISummaryBindingProvider summaryBindingProvider) {
            var parser = new SummaryFunctionParserCore(summaryBindingProvider);
            return parser.Arguments;
        }

        /// <summary>
        /// Only the first indicator with at least one value member is used, since the method
        /// returns inside the loop. Empty names, non-double containers and empty containers leave 0
        /// in their slots, and a name with no container makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public static IIndicatorDataPoint CreateIndicatorPoint(IList<IDataSourceIndicator> indicators, Dictionary<string, IDataMemberContainer> additionalContainers) {
            if(indicators != null && indicators.Count > 0)
                foreach(var indicator in indicators) {
                    int dataMembersCount = indicator.ValueDataMembers.Count;
                    if(dataMembersCount > 0) {
                        double[] valuesToParse = new double[dataMembersCount];
                        for(int i = 0; i < dataMembersCount; i++) {
                            string name = indicator.ValueDataMembers[i];
                            if(!string.IsNullOrEmpty(name)) {
                                IDataMemberContainer<double> container = additionalContainers[name] as IDataMemberContainer<double>;
                                if(container != null && !container.IsEmpty)
                                    valuesToParse[i] = container.Value;
                            }
                        }
                        return indicator.CreatePoint(valuesToParse);
                    }
                }
            // Reached when there are no indicators or none of them has value members.
            return null;
        }
    }
}
