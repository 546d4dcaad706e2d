/*
 * Handles the fill records of an XLSB style sheet. A begin command reads a fill count and supplies
 * a factory that accepts fill records (id 45) until the end record (id 604). Each fill record is
 * parsed and registered in the style sheet, either as a gradient fill or as a pattern fill, and
 * can be written back in the same layout. Gradient stops are read as colour and position pairs and
 * stored as indices from the document model's gradient stop cache. Every executed fill also
 * appends its kind to the builder's FillType map, which XF records later look up by fill index.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.Collections.Generic;
	using System.IO;
	using CYMENEX.Export.Xl;
	using CYMENEX.Office.Model;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	public class XlsbBeginFillsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(45, typeof(XlsbFillCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(604, typeof(XlsbEndCommand)));
			return factory;
		}
		public int CountOfFills { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The count is stored and written back exactly as read. Nothing in this file validates
			// it.
			CountOfFills = reader.ReadInt32();
		}
		#region IXlsbCommand Members
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			return base.Execute(contentBuilder);
		}
		#endregion
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(CountOfFills);
		}
		protected override int GetSize() {
			return 4;
		}
		#region IXlsbCommand Members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
	}
	public class XlsbFillCommand : XlsbCommandBase {
		#region Properties
		public int FillPatternType { get; set; }
		public ColorModelInfo ForegroundColor { get; set; }
		public ColorModelInfo BackgroundColor { get; set; }
		public int GradientType { get; set; }
		public double LinearGradientAngle { get; set; }
		public double LeftEdgeRectangularGradient { get; set; }
		public double RightEdgeRectangularGradient { get; set; }
		public double TopEdgeRectangularGradient { get; set; }
		public double BottomEdgeRectangularGradient { get; set; }
		public int GradientStopCount { get; set; }
		public List<GradientStop> GradientStops { get; set; }
		#endregion
		#region IXlsbCommand Members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The field order here must match WriteCore exactly: pattern type, two colours,
			// gradient type, angle, four rectangle edges, then the stop count.
			FillPatternType = reader.ReadInt32();
			ForegroundColor = BrtColor.FromStream(reader, false);
			BackgroundColor = BrtColor.FromStream(reader, false);
			GradientType = reader.ReadInt32();
			LinearGradientAngle = reader.ReadDouble();
			LeftEdgeRectangularGradient = reader.ReadDouble();
			RightEdgeRectangularGradient = reader.ReadDouble();
			TopEdgeRectangularGradient = reader.ReadDouble();
			BottomEdgeRectangularGradient = reader.ReadDouble();
			GradientStopCount = reader.ReadInt32();
			// A negative stop count is rejected before the list is built. A count of zero yields
			// an empty list.
			XlsbCommandBase.CheckParameterBounds(GradientStopCount, 0, int.MaxValue, "stylesheets", "gradient stop count");
			GradientStops = new List<GradientStop>();
			for(int i = 0; i < GradientStopCount; i++)
				GradientStops.Add(GradientStop.FromStream(reader));
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// A pattern type of 0x28 (40) selects a gradient fill. Every other value is cast
			// directly to XlPatternType and registered as a pattern fill.
			if(FillPatternType == 0x28) {
				GradientFillInfo info = new GradientFillInfo();
				info.Type = (ModelGradientFillType)GradientType;
				info.Degree = LinearGradientAngle;
				info.Left = (float)LeftEdgeRectangularGradient;
				info.Right = (float)RightEdgeRectangularGradient;
				info.Top = (float)TopEdgeRectangularGradient;
				info.Bottom = (float)BottomEdgeRectangularGradient;
				IGradientStopCollection gradient = CreateGradientStopInfoCollection(contentBuilder.DocumentModel);
				contentBuilder.StyleSheet.RegisterGradientFill(info, gradient);
				// The key is the map's current count, so keys run 0, 1, 2 in the order fill
				// records are executed. This matches the zero-based FillIndex that XlsbXFCommand
				// looks up.
				contentBuilder.FillType.Add(contentBuilder.FillType.Count, ModelFillType.Gradient);
			}
			else {
				FillInfo fillInfo = new FillInfo(); 
				fillInfo.PatternType = (XlPatternType)FillPatternType;
				fillInfo.ForeColorIndex = contentBuilder.StyleSheet.RegisterColor(ForegroundColor);
				fillInfo.BackColorIndex = contentBuilder.StyleSheet.RegisterColor(BackgroundColor);
				contentBuilder.StyleSheet.RegisterPatternFill(fillInfo);
				// The pattern branch appends under the next key in the same way, so gradient and
				// pattern fills share one numbering.
				contentBuilder.FillType.Add(contentBuilder.FillType.Count, ModelFillType.Pattern);
			}
			return XlsbCommandReturnCode.None;
		}
		/// <summary>
		/// Converts each stop to a cache index, so the gradient holds indices rather than stop
		/// objects. An empty stop list returns GradientStopInfoIndexCollection.Empty without
		/// touching the cache.
		/// </summary>
		IGradientStopCollection CreateGradientStopInfoCollection(DocumentModel documentModel) {
			int count = GradientStops.Count;
			if(count == 0)
				return GradientStopInfoIndexCollection.Empty;
			int[] gradientStopInfoArray = new int[count];
			for(int i = 0; i < count; i++)
				gradientStopInfoArray[i] = GetGradientStopInfoIndex(documentModel, GradientStops[i]);
			return new GradientStopInfoIndexCollection(gradientStopInfoArray);
		}
		int GetGradientStopInfoIndex(DocumentModel documentModel, GradientStop stop) {
			GradientStopInfo info = new GradientStopInfo();
			info.Position = stop.Position;
			info.SetColorIndex(documentModel, stop.Color);
			// The stop is represented by the index the gradient stop cache returns for its
			// position and colour.
			return documentModel.Cache.GradientStopInfoCache.GetItemIndex(info);
		}
		#endregion
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(FillPatternType);
			BrtColor.WriteColor(writer, ForegroundColor);
			BrtColor.WriteColor(writer, BackgroundColor);
			writer.Write(GradientType);
			writer.Write(LinearGradientAngle);
			writer.Write(LeftEdgeRectangularGradient);
			writer.Write(RightEdgeRectangularGradient);
			writer.Write(TopEdgeRectangularGradient);
			writer.Write(BottomEdgeRectangularGradient);
			writer.Write(GradientStopCount);
			foreach (GradientStop gradientStop in GradientStops)
				gradientStop.Write(writer);
		}
		protected override int GetSize() {
			// The constant 68 covers three Int32 fields and five doubles (52 bytes) plus the two
			// colours. Each stop adds GradientStop.GetSize() bytes; for example, 2 stops give 68 +
			// 32 = 100. This uses GradientStopCount while WriteCore iterates GradientStops, so the
			// two must agree.
			return 68 + GradientStopCount * GradientStop.GetSize();
		}
	}
	/// <summary>
	/// Pairs a colour with a position. The private constructor means instances come only from
	/// FromStream or FromColorAndPosition.
	/// </summary>
	public class GradientStop {
		#region Properties
		public ColorModelInfo Color { get; set; }
		public double Position  { get; set; }
		#endregion
		public static GradientStop FromStream(XlReader reader) {
			ColorModelInfo color = BrtColor.FromStream(reader, false);
			double position = reader.ReadDouble();
			// Positions are expected in 0..1, but the check is only a debug assertion, so other
			// builds keep out-of-range values.
			System.Diagnostics.Debug.Assert((position >= 0.0) && (position <= 1.0));
			return new GradientStop { Color = color, Position = position };
		}
		public static GradientStop FromColorAndPosition(ColorModelInfo color, double position) {
			return new GradientStop { Color = color, Position = position };
		}
		public static int GetSize() {
			// Matches Write: a colour followed by an eight-byte double position.
			return 16;
		}
		private GradientStop() {
		}
		public void Write(BinaryWriter writer) {
			BrtColor.WriteColor(writer, Color);
			writer.Write(Position);
		}
	}
}
