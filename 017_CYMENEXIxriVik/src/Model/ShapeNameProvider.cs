/*
 * Maps shape presets to display names and falls back to the enum member's own name for presets
 * missing from the map. The map is built once by a static initializer and is afterwards only read,
 * by GetName.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Model {
	#region ShapeNameProvider
	class ShapeNameProvider {
		#region Fields
		/// <summary>
		/// Built once when the type initializes, and never changed afterwards by this class.
		/// </summary>
		static Dictionary<ShapePreset, string> presetToNameMap = CreatePresetToNameMap();
		#endregion
		/// <summary>
		/// Dictionary.Add throws ArgumentException on a repeated key, so each preset may appear
		/// only once here. A duplicate line would make the type initializer fail, and GetName would
		/// then throw TypeInitializationException.
		/// </summary>
		static Dictionary<ShapePreset, string> CreatePresetToNameMap() {
			Dictionary<ShapePreset, string> result = new Dictionary<ShapePreset, string>();
			result.Add(ShapePreset.Custom, "Freeform: Shape");
			// In the callout group the digit picks Line, Bent Line or Double Bent Line, and the
			// prefix picks the border and accent-bar wording. For example,
			// BorderCallout2WithAccentBar gives "Callout: Bent Line with Border and Accent Bar".
			result.Add(ShapePreset.BorderCallout1WithAccentBar, "Callout: Line with Border and Accent Bar");
			result.Add(ShapePreset.BorderCallout2WithAccentBar, "Callout: Bent Line with Border and Accent Bar");
			result.Add(ShapePreset.BorderCallout3WithAccentBar, "Callout: Double Bent Line with Border and Accent Bar");
			result.Add(ShapePreset.AccentCallout1WithAccentBar, "Callout: Line with Accent Bar");
			result.Add(ShapePreset.AccentCallout2WithAccentBar, "Callout: Bent Line with Accent Bar");
			result.Add(ShapePreset.AccentCallout3WithAccentBar, "Callout: Double Bent Line with Accent Bar");
			result.Add(ShapePreset.Callout1, "Callout: Line");
			result.Add(ShapePreset.Callout2, "Callout: Bent Line");
			result.Add(ShapePreset.Callout3, "Callout: Double Bent Line");
			// These presets carry WithAccentBar in their enum names, yet their display names
			// mention only the missing border.
			result.Add(ShapePreset.NoBorderCallout1WithAccentBar, "Callout: Line with No Border");
			result.Add(ShapePreset.NoBorderCallout2WithAccentBar, "Callout: Bent Line with No Border");
			result.Add(ShapePreset.NoBorderCallout3WithAccentBar, "Callout: Double Bent Line with No Border");
			// SpeechRoundRectangle expands to "Rectangle with Corners Rounded", not to a name
			// derived from its enum member.
			result.Add(ShapePreset.ThoughtCloud, "Thought Bubble: Cloud");
			result.Add(ShapePreset.SpeechOval, "Speech Bubble: Oval");
			result.Add(ShapePreset.SpeechRectangle, "Speech Bubble: Rectangle");
			result.Add(ShapePreset.SpeechRoundRectangle, "Speech Bubble: Rectangle with Corners Rounded");
			result.Add(ShapePreset.DoubleWave, "Double Wave");
			result.Add(ShapePreset.Wave, "Wave");
			result.Add(ShapePreset.ScrollHorizontal, "Scroll: Horizontal");
			result.Add(ShapePreset.ScrollVertical, "Scroll: Vertical");
			// The Curved ribbon pair adds "Curved and" before the tilt direction, while the plain
			// pair names only the tilt.
			result.Add(ShapePreset.RibbonCurvedDown, "Ribbon: Curved and Tilted Down");
			result.Add(ShapePreset.RibbonCurvedUp, "Ribbon: Curved and Tilted Up");
			result.Add(ShapePreset.RibbonDown, "Ribbon: Tilted Down");
			result.Add(ShapePreset.RibbonUp, "Ribbon: Tilted Up");
			// Star names follow the point count in the enum name, but the two explosion presets do
			// not: Explosion2 shows 14 points and Explosion1 shows 8.
			result.Add(ShapePreset.Star32, "Star: 32 Points");
			result.Add(ShapePreset.Star24, "Star: 24 Points");
			result.Add(ShapePreset.Star16, "Star: 16 Points");
			result.Add(ShapePreset.Star12, "Star: 12 Points");
			result.Add(ShapePreset.Star10, "Star: 10 Points");
			result.Add(ShapePreset.Star8, "Star: 8 Points");
			result.Add(ShapePreset.Star7, "Star: 7 Points");
			result.Add(ShapePreset.Star6, "Star: 6 Points");
			result.Add(ShapePreset.Star5, "Star: 5 Points");
			result.Add(ShapePreset.Star4, "Star: 4 Points");
			result.Add(ShapePreset.Explosion2, "Explosion: 14 Points");
			result.Add(ShapePreset.Explosion1, "Explosion: 8 Points");
			// Several flowchart names differ from their enum members, so the map decides what is
			// shown. For example, FlowChartOnlineStorage shows "Stored Data", FlowChartPunchedCard
			// shows "Card" and FlowChartInputOutput shows "Data".
			result.Add(ShapePreset.FlowChartDisplay, "Flowchart: Display");
			result.Add(ShapePreset.FlowChartDirectAccessStorage, "Flowchart: Direct Access Storage");
			result.Add(ShapePreset.FlowChartMagneticDisk, "Flowchart: Magnetic Disk");
			result.Add(ShapePreset.FlowChartSequentialAccessStorage, "Flowchart: Sequential Access Storage");
			result.Add(ShapePreset.FlowChartDelay, "Flowchart: Delay");
			result.Add(ShapePreset.FlowChartOnlineStorage, "Flowchart: Stored Data");
			result.Add(ShapePreset.FlowChartMerge, "Flowchart: Merge");
			result.Add(ShapePreset.FlowChartExtract, "Flowchart: Extract");
			result.Add(ShapePreset.FlowChartSort, "Flowchart: Sort");
			result.Add(ShapePreset.FlowChartCollate, "Flowchart: Collate");
			result.Add(ShapePreset.FlowChartOr, "Flowchart: Or");
			result.Add(ShapePreset.FlowChartSummingJunction, "Flowchart: Summing Junction");
			result.Add(ShapePreset.FlowChartPunchedTape, "Flowchart: Punched Tape");
			result.Add(ShapePreset.FlowChartPunchedCard, "Flowchart: Card");
			result.Add(ShapePreset.FlowChartOffPageConnector, "Flowchart: Off-page Connector");
			result.Add(ShapePreset.FlowChartConnector, "Flowchart: Connector");
			result.Add(ShapePreset.FlowChartManualOperation, "Flowchart: Manual Operation");
			result.Add(ShapePreset.FlowChartManualInput, "Flowchart: Manual Input");
			result.Add(ShapePreset.FlowChartPreparation, "Flowchart: Preparation");
			result.Add(ShapePreset.FlowChartTerminator, "Flowchart: Terminator");
			result.Add(ShapePreset.FlowChartMultidocument, "Flowchart: Multidocument");
			result.Add(ShapePreset.FlowChartDocument, "Flowchart: Document");
			result.Add(ShapePreset.FlowChartInternalStorage, "Flowchart: Internal Storage");
			result.Add(ShapePreset.FlowChartPredefinedProcess, "Flowchart: Predefined Process");
			result.Add(ShapePreset.FlowChartInputOutput, "Flowchart: Data");
			result.Add(ShapePreset.FlowChartDecision, "Flowchart: Decision");
			result.Add(ShapePreset.FlowChartAlternateProcess, "Flowchart: Alternate Process");
			result.Add(ShapePreset.FlowChartProcess, "Flowchart: Process");
			// Math presets get sign names without any prefix: MathDivide shows "Division Sign" and
			// MathEqual shows "Equals".
			result.Add(ShapePreset.MathDivide, "Division Sign");
			result.Add(ShapePreset.MathNotEqual, "Not Equal");
			result.Add(ShapePreset.MathEqual, "Equals");
			result.Add(ShapePreset.MathMultiply, "Multiplication Sign");
			result.Add(ShapePreset.MathMinus, "Minus Sign");
			result.Add(ShapePreset.MathPlus, "Plus Sign");
			// Most arrow presets use an "Arrow:" prefix, but the Callout*WithArrows presets go
			// under "Callout:". RightArrowhead and LeftRightArrowhead show "Chevron" and
			// "Pentagon".
			result.Add(ShapePreset.CircularArrow, "Arrow: Circular");
			result.Add(ShapePreset.CalloutQuadWithArrows, "Callout: Quad Arrow");
			result.Add(ShapePreset.CalloutLeftRightWithArrows, "Callout: Left-Right Arrow");
			result.Add(ShapePreset.CalloutUpWithArrows, "Callout: Up Arrow");
			result.Add(ShapePreset.CalloutLeftWithArrows, "Callout: Left Arrow");
			result.Add(ShapePreset.CalloutDownWithArrows, "Callout: Down Arrow");
			result.Add(ShapePreset.CalloutRightWithArrows, "Callout: Right Arrow");
			result.Add(ShapePreset.RightArrowhead, "Arrow: Chevron");
			result.Add(ShapePreset.LeftRightArrowhead, "Arrow: Pentagon");
			result.Add(ShapePreset.NotchedRightArrowhead, "Arrow: Notched Right");
			result.Add(ShapePreset.StripedRightArrowhead, "Arrow: Striped Right");
			result.Add(ShapePreset.CurveDown, "Arrow: Curved Down");
			result.Add(ShapePreset.CurveUp, "Arrow: Curved Up");
			result.Add(ShapePreset.CurveLeft, "Arrow: Curved Left");
			result.Add(ShapePreset.CurveRight, "Arrow: Curved Right");
			result.Add(ShapePreset.BentUpArrow, "Arrow: Bent-Up");
			result.Add(ShapePreset.LeftUpArrow, "Arrow: Left-Up");
			result.Add(ShapePreset.UTurnArrow, "Arrow: U-Turn");
			result.Add(ShapePreset.BentArrow, "Arrow: Bent");
			result.Add(ShapePreset.LeftRightUpArrow, "Arrow: Left-Right-Up");
			result.Add(ShapePreset.QuadArrow, "Arrow: Quad");
			result.Add(ShapePreset.UpDownArrow, "Arrow: Up-Down");
			result.Add(ShapePreset.LeftRightArrow, "Arrow: Left-Right");
			result.Add(ShapePreset.DownArrow, "Arrow: Down");
			result.Add(ShapePreset.UpArrow, "Arrow: Up");
			result.Add(ShapePreset.LeftArrow, "Arrow: Left");
			result.Add(ShapePreset.RightArrow, "Arrow: Right");
			result.Add(ShapePreset.RightBrace, "Right Brace");
			result.Add(ShapePreset.LeftBrace, "Left Brace");
			result.Add(ShapePreset.RightBracket, "Right Bracket");
			result.Add(ShapePreset.LeftBracket, "Left Bracket");
			result.Add(ShapePreset.DoubleBrace, "Double Brace");
			result.Add(ShapePreset.DoubleBracket, "Double Bracket");
			result.Add(ShapePreset.Arc, "Arc");
			result.Add(ShapePreset.Cloud, "Cloud");
			result.Add(ShapePreset.Moon, "Moon");
			result.Add(ShapePreset.Sun, "Sun");
			result.Add(ShapePreset.LightningBolt, "Lightning Bolt");
			result.Add(ShapePreset.Heart, "Heart");
			result.Add(ShapePreset.SmileyFace, "Smiley Face");
			result.Add(ShapePreset.Folder, "Rectangle: Folded Corner");
			result.Add(ShapePreset.BlockArc, "Block Arc");
			// The quotes are stored as HTML entities, so the name reads literally with "&quot;"
			// wherever it is shown without entity decoding.
			result.Add(ShapePreset.No, "&quot;Not Allowed&quot; Symbol");
			// The display name departs from the enum member here too: DonutShape shows "Circle:
			// Hollow", Can shows "Cylinder", Pie shows "Partial Circle", Ellipse shows "Oval" and
			// Folder shows "Rectangle: Folded Corner".
			result.Add(ShapePreset.DonutShape, "Circle: Hollow");
			result.Add(ShapePreset.Bevel, "Rectangle: Beveled");
			result.Add(ShapePreset.Cube, "Cube");
			result.Add(ShapePreset.Can, "Cylinder");
			result.Add(ShapePreset.Plaque, "Plaque");
			result.Add(ShapePreset.Cross, "Cross");
			result.Add(ShapePreset.DiagonalStripe, "Diagonal Stripe");
			result.Add(ShapePreset.LShape, "L-Shape");
			result.Add(ShapePreset.HalfFrame, "Half Frame");
			result.Add(ShapePreset.FrameShape, "Frame");
			result.Add(ShapePreset.TeardropShape, "Teardrop");
			result.Add(ShapePreset.Chord, "Chord");
			result.Add(ShapePreset.Pie, "Partial Circle");
			result.Add(ShapePreset.Dodecagon, "Dodecagon");
			result.Add(ShapePreset.Decagon, "Decagon");
			result.Add(ShapePreset.Octagon, "Octagon");
			result.Add(ShapePreset.Heptagon, "Heptagon");
			result.Add(ShapePreset.Hexagon, "Hexagon");
			result.Add(ShapePreset.Pentagon, "Pentagon");
			result.Add(ShapePreset.Diamond, "Diamond");
			result.Add(ShapePreset.Trapezoid, "Trapezoid");
			result.Add(ShapePreset.Parallelogram, "Parallelogram");
			result.Add(ShapePreset.RightTriangle, "Right Triangle");
			result.Add(ShapePreset.IsoscelesTriangle, "Isosceles Triangle");
			result.Add(ShapePreset.Ellipse, "Oval");
			// Rectangle variants share a "Rectangle:" prefix with the corner treatment after the
			// colon. Plain Rectangle has no suffix.
			result.Add(ShapePreset.DiagonalCornersRoundedRectangle, "Rectangle: Diagonal Corners Rounded");
			result.Add(ShapePreset.Round2TopCornerRectangle, "Rectangle: Top Corners Rounded");
			result.Add(ShapePreset.Round1CornerRectangle, "Rectangle: Single Corner Rounded");
			result.Add(ShapePreset.TopCornersOneRoundedOneSnippedRectangle, "Rectangle: Top Corners One Rounded and One Snipped");
			result.Add(ShapePreset.DiagonalCornersSnippedRectangle, "Rectangle: Diagonal Corners Snipped");
			result.Add(ShapePreset.TopCornersSnippedRectangle, "Rectangle: Top Corners Snipped");
			result.Add(ShapePreset.Snip1CornerRectangle, "Rectangle: Single Corner Snipped");
			result.Add(ShapePreset.RoundedRectangle, "Rectangle: Rounded Corners");
			result.Add(ShapePreset.Rectangle, "Rectangle");
			// Presets share names here: all four curved connectors show "Connector: Curved" and
			// all four bent ones show "Connector: Elbow". A name therefore does not identify one
			// preset, and reversing the map into a name-to-preset lookup would lose entries.
			result.Add(ShapePreset.CurvedConnector5, "Connector: Curved");
			result.Add(ShapePreset.CurvedConnector4, "Connector: Curved");
			result.Add(ShapePreset.CurvedConnector3, "Connector: Curved");
			result.Add(ShapePreset.CurvedConnector2, "Connector: Curved");
			result.Add(ShapePreset.BentConnector5, "Connector: Elbow");
			result.Add(ShapePreset.BentConnector4, "Connector: Elbow");
			result.Add(ShapePreset.BentConnector3, "Connector: Elbow");
			result.Add(ShapePreset.BentConnector2, "Connector: Elbow");
			// Only StraightConnector1 mentions an arrow. Line is shown as a plain straight
			// connector.
			result.Add(ShapePreset.StraightConnector1, "Straight Arrow Connector");
			result.Add(ShapePreset.Line, "Straight Connector");
			return result;
		}
		/// <summary>
		/// TryGetValue avoids a KeyNotFoundException for unmapped presets. Those return
		/// Enum.ToString, which is the member name, or the numeric value when the value matches no
		/// named member.
		/// </summary>
		public static string GetName(ShapePreset preset) {
			string result;
			if (presetToNameMap.TryGetValue(preset, out result))
				return result;
			else
				return preset.ToString();
		}
	}
	#endregion
}
