/*
 * Imports matrix, matrix column, phantom, radical and sub/superscript structures from
 * WordprocessingML math markup by mapping each element name to a destination object that handles
 * it. Container destinations create their math object in the constructor and keep a static table
 * from child element names to factories. Because those static lambdas have no instance of their
 * own, each factory calls GetThis, which casts importer.PeekDestination() back to the owning type,
 * to reach the current math object. Property destinations receive the math object through their
 * constructors and hand it down to leaf destinations, which read the val attribute in
 * ProcessElementOpen and write one property. Leaf destinations return an empty handler table, so
 * they map no child element names.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Internal;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region MatrixPropertiesDestination
	/// <summary>
	/// Handles the matrix properties element. It receives the MatrixObject built by the enclosing
	/// matrix destination and routes each property child to a destination that writes to that same
	/// object.
	/// </summary>
	public class MatrixPropertiesDestination : MathObjectPropertiesDestination {
		#region Static members
		/// <summary>
		/// Built once when the type initializes and shared by all instances. The lambdas capture no
		/// instance, so they find the current one through GetThis.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			// Keys are element local names. ctrlPr goes to OnCtrlPr rather than to a destination
			// built here; every other key creates a destination bound to this instance's
			// MatrixObject.
			return new ElementHandlerTable {
				{"baseJc",  (importer,reader) => new BaseJustificationDestination(importer, GetThis(importer).MatrixMathObject)},
				{"cGp",     (importer,reader) => new MatrixColumnGapDestination(importer, GetThis(importer).MatrixMathObject)},
				{"cGpRule", (importer,reader) => new MatrixColumnGapRuleDestination(importer, GetThis(importer).MatrixMathObject)},
				{"cSp",     (importer,reader) => new MatrixColumnSpacingDestination(importer, GetThis(importer).MatrixMathObject)},
				{"ctrlPr",  OnCtrlPr},
				{"mcs",     (importer,reader) => new MatrixColumnsPropertiesDestination(importer, GetThis(importer).MatrixMathObject)},
				{"plcHide", (importer,reader) => new HidePlaceholdersDestination(importer, GetThis(importer).MatrixMathObject)},
				{"rSp",     (importer,reader) => new RowSpacingDestination(importer, GetThis(importer).MatrixMathObject)},
				{"rSpRule", (importer,reader) => new RowSpacingRuleDestination(importer, GetThis(importer).MatrixMathObject)}
			};
		}
		#endregion
		/// <summary>
		/// The object is passed to the base class and also kept in MatrixMathObject with its
		/// concrete type, so the factories need no cast to reach the matrix.
		/// </summary>
		public MatrixPropertiesDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer, matrixMathObject) {
			MatrixMathObject = matrixMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		MatrixObject MatrixMathObject { get; set; }
		/// <summary>
		/// Recovers the instance whose element is being read, since the factory lambdas only
		/// receive the importer. If importer.PeekDestination() returns anything other than a
		/// MatrixPropertiesDestination, the cast throws InvalidCastException.
		/// </summary>
		protected static MatrixPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MatrixPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region MatrixColumnPropertiesDestinationBase
	/// <summary>
	/// Shared base for integer-valued matrix properties: ProcessElementOpen reads val as an integer
	/// and hands it to SetValue, so each subclass only chooses which MatrixObject property receives
	/// it.
	/// </summary>
	public abstract class MatrixColumnPropertiesDestinationBase : ElementDestination {
		protected MatrixColumnPropertiesDestinationBase(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		/// <summary>
		/// A new empty table is built on every access, so no child element names are mapped under
		/// these leaf elements.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable { }; } }
		protected MatrixObject MatrixMathObject { get; set; }
		public override void ProcessElementOpen(XmlReader reader) {
			// Reads val in the math namespace with 0 passed as the default. For example, cGp with
			// val 3 reaches MatrixColumnGapDestination.SetValue and ends as MatrixColumnGap = 3.
			SetValue(Importer.GetIntegerValue(reader, "val", Importer.WordProcessingMathNamespaceConst, 0));
		}
		protected abstract void SetValue(int val);
	}
	#endregion
	#region MatrixColumnGapDestination
	public class MatrixColumnGapDestination : MatrixColumnPropertiesDestinationBase {
		public MatrixColumnGapDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer, matrixMathObject) {
		}
		/// <summary>
		/// The integer is stored as read; no range check is made here.
		/// </summary>
		protected override void SetValue(int val) {
			MatrixMathObject.MatrixColumnGap = val;
		}
	}
	#endregion
	#region MatrixColumnGapRuleDestination
	public class MatrixColumnGapRuleDestination : MatrixColumnPropertiesDestinationBase {
		public MatrixColumnGapRuleDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer, matrixMathObject) {
		}
		/// <summary>
		/// The rule value is kept as the raw integer; no mapping to a named rule happens in this
		/// class.
		/// </summary>
		protected override void SetValue(int val) {
			MatrixMathObject.MatrixColumnGapRule = val;
		}
	}
	#endregion
	#region MatrixColumnSpacingDestination
	public class MatrixColumnSpacingDestination : MatrixColumnPropertiesDestinationBase {
		public MatrixColumnSpacingDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer, matrixMathObject) {
		}
		/// <summary>
		/// Same path as the gap: the integer from the base read goes straight into
		/// MatrixColumnSpacing.
		/// </summary>
		protected override void SetValue(int val) {
			MatrixMathObject.MatrixColumnSpacing = val;
		}
	}
	#endregion
	#region MatrixColumnsPropertiesDestination
	/// <summary>
	/// Handles the mcs container, whose only mapped child is mc. Each mc gets a
	/// MatrixColumnDestination bound to the same MatrixObject, not to a per-column object.
	/// </summary>
	public class MatrixColumnsPropertiesDestination : ElementDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
					{"mc",     (importer,reader) => new MatrixColumnDestination(importer, GetThis(importer).MatrixMathObject)}
				};
		}
		#endregion
		public MatrixColumnsPropertiesDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		MatrixObject MatrixMathObject { get; set; }
		/// <summary>
		/// Same pattern as the other GetThis methods. The cast throws InvalidCastException if the
		/// peeked destination is of another type.
		/// </summary>
		protected static MatrixColumnsPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MatrixColumnsPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region HidePlaceholdersDestination
	/// <summary>
	/// Reads the on/off val of plcHide straight into HidePlaceholders, with true passed as the
	/// default, while RadicalDegreeHiddenDestination passes false for its flag.
	/// </summary>
	public class HidePlaceholdersDestination : ElementDestination {
		public HidePlaceholdersDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		/// <summary>
		/// Empty table: plcHide carries its value only in the val attribute.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable { }; } }
		MatrixObject MatrixMathObject { get; set; }
		public override void ProcessElementOpen(XmlReader reader) {
			MatrixMathObject.HidePlaceholders = Importer.GetOnOffValue(reader, "val", Importer.WordProcessingMathNamespaceConst, true);
		}
	}
	#endregion
	#region MatrixColumnDestination
	/// <summary>
	/// Handles one mc element and maps only mcPr. The column properties it reaches are written onto
	/// the whole MatrixObject, so with several mc elements, each one's count and mcJc are assigned
	/// to that one object in document order.
	/// </summary>
	public class MatrixColumnDestination : ElementDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable {
				{"mcPr", (importer, reader) => new MatrixColumnPropertiesDestination(importer, GetThis(importer).MatrixMathObject)}
			};
		}
		#endregion
		public MatrixColumnDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		MatrixObject MatrixMathObject { get; set; }
		/// <summary>
		/// Used by the mcPr factory to pass this column's MatrixObject down to
		/// MatrixColumnPropertiesDestination.
		/// </summary>
		protected static MatrixColumnDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MatrixColumnDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region MatrixColumnPropertiesDestination
	/// <summary>
	/// Handles mcPr, mapping count to ColumnCount and mcJc to ColumnJustification, both on the
	/// matrix passed in.
	/// </summary>
	public class MatrixColumnPropertiesDestination : ElementDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"count", (importer,reader) => new MatrixColumnPropertiesCountDestination(importer, GetThis(importer).MatrixMathObject)},
				{"mcJc",  (importer,reader) => new MatrixColumnJustificationDestination(importer, GetThis(importer).MatrixMathObject)}
			};
		}
		#endregion
		public MatrixColumnPropertiesDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		MatrixObject MatrixMathObject { get; set; }
		protected static MatrixColumnPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MatrixColumnPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region MatrixColumnPropertiesCountDestination
	/// <summary>
	/// Leaf for count: it maps no children and acts only when the element opens.
	/// </summary>
	public class MatrixColumnPropertiesCountDestination : ElementDestination {
		public MatrixColumnPropertiesCountDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable { }; } }
		MatrixObject MatrixMathObject { get; set; }
		public override void ProcessElementOpen(XmlReader reader) {
			// The integer val, with 0 passed as the default, goes straight into ColumnCount
			// without validation.
			MatrixMathObject.ColumnCount = Importer.GetIntegerValue(reader, "val", Importer.WordProcessingMathNamespaceConst, 0);
		}
	}
	#endregion
	#region MatrixColumnJustificationDestination
	public class MatrixColumnJustificationDestination : ElementDestination {
		public MatrixColumnJustificationDestination(WordProcessingMLBaseImporter importer, MatrixObject matrixMathObject)
			: base(importer) {
			MatrixMathObject = matrixMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable { }; } }
		MatrixObject MatrixMathObject { get; set; }
		public override void ProcessElementOpen(XmlReader reader) {
			// Reads the raw attribute string so that a missing or empty val leaves
			// ColumnJustification unchanged instead of applying the fallback.
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			if (!String.IsNullOrEmpty(value)) {
				// Maps the string through the exporter's matrixColumnJustificationTable, so import
				// and export share one mapping. MatrixColumnJustification.Left is passed as the
				// default value for the lookup.
				MatrixMathObject.ColumnJustification = Importer.GetWpEnumValueCore<MatrixColumnJustification>(value, WordProcessingMLBaseExporter.matrixColumnJustificationTable.Value, MatrixColumnJustification.Left);
			}
		}
	}
	#endregion
	#region MatrixRowDestination
	/// <summary>
	/// Builds a MatrixRowObject for one matrix row. Its only mapped child is e, handled by
	/// OnBaseElement, and it maps no properties element.
	/// </summary>
	public class MatrixRowDestination : MathParagraphDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"e", OnBaseElement}
			};
		}
		#endregion
		public MatrixRowDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// The math object is assigned in the constructor, so it exists before any child
			// handler of this destination runs.
			mathObject = new MatrixRowObject(Importer.PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region PhantomFunctionDestination
	/// <summary>
	/// Builds a PhantomFunction. Its e child goes to OnBaseElement, and phantPr receives the object
	/// through GroupCharacterMathObject.
	/// </summary>
	public class PhantomFunctionDestination : MathParagraphDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"e", OnBaseElement},
				{"phantPr", (importer,reader) => new PhantomFunctionPropertiesDestination(importer, GetThis(importer).GroupCharacterMathObject)}
			};
		}
		#endregion
		public PhantomFunctionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new PhantomFunction(Importer.PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Casts the inherited mathObject field to PhantomFunction; it holds the object created in
		/// the constructor.
		/// </summary>
		protected PhantomFunction GroupCharacterMathObject { get { return (PhantomFunction)mathObject; } }
		/// <summary>
		/// Lets the phantPr factory reach the PhantomFunction of the destination currently returned
		/// by PeekDestination.
		/// </summary>
		static PhantomFunctionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (PhantomFunctionDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region PhantomFunctionPropertiesDestination
	/// <summary>
	/// Handles phantPr. The constructor stores the PhantomFunction in the base class, and
	/// PhantomFunctionMathObject casts the base MathObject back, so each factory passes the typed
	/// object to its leaf destination.
	/// </summary>
	public class PhantomFunctionPropertiesDestination : MathObjectPropertiesDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"ctrlPr", OnCtrlPr},
				{"show", (importer,reader) => new PhantomFunctionPropertiesShowDestination(importer, GetThis(importer).PhantomFunctionMathObject)},
				{"transp", (importer,reader) => new PhantomFunctionPropertiesTransparentDestination(importer, GetThis(importer).PhantomFunctionMathObject)},
				{"zeroAsc", (importer,reader) => new PhantomFunctionPropertiesZeroAscentDestination(importer, GetThis(importer).PhantomFunctionMathObject)},
				{"zeroDesc", (importer,reader) => new PhantomFunctionPropertiesZeroDescentDestination(importer, GetThis(importer).PhantomFunctionMathObject)},
				{"zeroWid", (importer,reader) => new PhantomFunctionPropertiesZeroWidthDestination(importer, GetThis(importer).PhantomFunctionMathObject)}
			};
		}
		#endregion
		public PhantomFunctionPropertiesDestination(WordProcessingMLBaseImporter importer, PhantomFunction matrixMathObject)
			: base(importer, matrixMathObject) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected PhantomFunction PhantomFunctionMathObject { get { return (PhantomFunction)MathObject; } }
		/// <summary>
		/// The cast throws InvalidCastException if the peeked destination is not this type when one
		/// of the flag elements is dispatched.
		/// </summary>
		static PhantomFunctionPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (PhantomFunctionPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region PhantomFunctionPropertiesValueDestinationBase
	/// <summary>
	/// Base for the phantom on/off flags: ProcessElementOpen reads val as an on/off value with true
	/// as the default and passes it to SetValue. Given that default, a flag element written without
	/// val is expected to set its property to true.
	/// </summary>
	public abstract class PhantomFunctionPropertiesValueDestinationBase : ElementDestination {
		#region Fields
		/// <summary>
		/// Held privately and read-only. Subclasses reach it only through MathObject, and it cannot
		/// be replaced after construction.
		/// </summary>
		readonly PhantomFunction mathObject;
		#endregion
		protected PhantomFunctionPropertiesValueDestinationBase(WordProcessingMLBaseImporter importer, PhantomFunction mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable { }; } }
		protected PhantomFunction MathObject { get { return mathObject; } }
		public override void ProcessElementOpen(XmlReader reader) {
			SetValue(Importer.GetOnOffValue(reader, "val", Importer.WordProcessingMathNamespaceConst, true));
		}
		/// <summary>
		/// Each subclass writes the flag to exactly one PhantomFunction property.
		/// </summary>
		protected abstract void SetValue(bool val);
	}
	#endregion
	#region PhantomFunctionPropertiesShowDestination
	public class PhantomFunctionPropertiesShowDestination : PhantomFunctionPropertiesValueDestinationBase {
		public PhantomFunctionPropertiesShowDestination(WordProcessingMLBaseImporter importer, PhantomFunction mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			// The show element sets Show.
			MathObject.Show = val;
		}
	}
	#endregion
	#region PhantomFunctionPropertiesTransparentDestination
	public class PhantomFunctionPropertiesTransparentDestination : PhantomFunctionPropertiesValueDestinationBase {
		public PhantomFunctionPropertiesTransparentDestination(WordProcessingMLBaseImporter importer, PhantomFunction mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			// The transp element sets Transparent.
			MathObject.Transparent = val;
		}
	}
	#endregion
	#region PhantomFunctionPropertiesZeroAscentDestination
	public class PhantomFunctionPropertiesZeroAscentDestination : PhantomFunctionPropertiesValueDestinationBase {
		public PhantomFunctionPropertiesZeroAscentDestination(WordProcessingMLBaseImporter importer, PhantomFunction mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			// The zeroAsc element sets PhantomZeroAscent.
			MathObject.PhantomZeroAscent = val;
		}
	}
	#endregion
	#region PhantomFunctionPropertiesZeroDescentDestination
	public class PhantomFunctionPropertiesZeroDescentDestination : PhantomFunctionPropertiesValueDestinationBase {
		public PhantomFunctionPropertiesZeroDescentDestination(WordProcessingMLBaseImporter importer, PhantomFunction mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			// The zeroDesc element sets PhantomZeroDescent.
			MathObject.PhantomZeroDescent = val;
		}
	}
	#endregion
	#region PhantomFunctionPropertiesZeroWidthDestination
	public class PhantomFunctionPropertiesZeroWidthDestination : PhantomFunctionPropertiesValueDestinationBase {
		public PhantomFunctionPropertiesZeroWidthDestination(WordProcessingMLBaseImporter importer, PhantomFunction mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			// The zeroWid element sets PhantomZeroWidth.
			MathObject.PhantomZeroWidth = val;
		}
	}
	#endregion
	#region RadicalDestination
	/// <summary>
	/// Builds a Radical and maps r, e, radPr and deg. radPr receives the radical through
	/// RadicalMathObject, while deg opens a DegreeDestination that creates its own Degree and is
	/// given no reference to the radical.
	/// </summary>
	public class RadicalDestination : MathParagraphDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"r", OnRun},
				{"e", OnBaseElement},
				{"radPr", (importer,reader) => new RadicalPropertiesDestination(importer, GetThis(importer).RadicalMathObject)},
				{"deg", (importer,reader) => new DegreeDestination(importer)}
			};
		}
		#endregion
		public RadicalDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Created here so that RadicalMathObject already returns the radical when a radPr
			// child is dispatched.
			mathObject = new Radical(Importer.PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected Radical RadicalMathObject { get { return (Radical)mathObject; } }
		static RadicalDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (RadicalDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region RadicalPropertiesDestination
	/// <summary>
	/// Handles radPr, mapping degHide to RadicalDegreeHiddenDestination and ctrlPr to OnCtrlPr.
	/// RadicalMathObject casts the base MathObject back to Radical.
	/// </summary>
	public class RadicalPropertiesDestination : MathObjectPropertiesDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"degHide", (importer,reader) => new RadicalDegreeHiddenDestination(importer, GetThis(importer).RadicalMathObject)},
				{"ctrlPr", OnCtrlPr}
			};
		}
		#endregion
		public RadicalPropertiesDestination(WordProcessingMLBaseImporter importer, Radical RadicalMathObject)
			: base(importer, RadicalMathObject) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		Radical RadicalMathObject { get { return (Radical)MathObject; } }
		protected static RadicalPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (RadicalPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region RadicalDegreeHiddenDestination
	/// <summary>
	/// Reads the on/off val of degHide into IsDegreeHidden with false as the default. This leaf
	/// keeps the radical in a readonly field rather than a property.
	/// </summary>
	public class RadicalDegreeHiddenDestination : ElementDestination {
		readonly Radical radicalMathObject;
		public RadicalDegreeHiddenDestination(WordProcessingMLBaseImporter importer, Radical radicalMathObject)
			: base(importer) {
			this.radicalMathObject = radicalMathObject;
		}
		/// <summary>
		/// A fresh empty table, so degHide has no mapped children.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public override void ProcessElementOpen(XmlReader reader) {
			radicalMathObject.IsDegreeHidden = Importer.GetOnOffValue(reader, "val", Importer.WordProcessingMathNamespaceConst, false);
		}
	}
	#endregion
	#region DegreeDestination
	/// <summary>
	/// Creates a Degree for the deg element. It overrides no handler table, so the children of deg
	/// are dispatched by whatever table BaseElementDestination provides.
	/// </summary>
	public class DegreeDestination : BaseElementDestination {
		public DegreeDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new Degree(importer.PieceTable);
		}
	}
	#endregion
	#region SubSuperScriptDestination
	/// <summary>
	/// Builds a SubSuperscript. Besides r and e, its sub and sup children open
	/// SubscriptPartDestination and SuperscriptPartDestination, which are given only the importer.
	/// </summary>
	public class SubSuperScriptDestination : MathParagraphDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"r", OnRun},
				{"e", OnBaseElement},
				{"sSubSupPr", (importer,reader) => new SubSuperscriptPropertiesDestination(importer, GetThis(importer).SubSuperscriptMathObject)},
				{"sub", (importer,reader) => new SubscriptPartDestination(importer)},
				{"sup", (importer,reader) => new SuperscriptPartDestination(importer)}
			};
		}
		#endregion
		public SubSuperScriptDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Uses the inherited PieceTable property, while the matrix row and radical
			// destinations read Importer.PieceTable.
			mathObject = new SubSuperscript(PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected SubSuperscript SubSuperscriptMathObject { get { return (SubSuperscript)mathObject; } }
		static SubSuperScriptDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (SubSuperScriptDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region SubSuperscriptPropertiesDestination
	/// <summary>
	/// Handles sSubSupPr: ctrlPr goes to OnCtrlPr, and alnScr goes to AlignScriptsDestination.
	/// </summary>
	public class SubSuperscriptPropertiesDestination : MathObjectPropertiesDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"ctrlPr", OnCtrlPr},
				{"alnScr", (importer,reader) => new AlignScriptsDestination(importer, (GetThis(importer).MathObject as SubSuperscript))}
			};
		}
		#endregion
		/// <summary>
		/// The constructor accepts only a SubSuperscript, so the as-cast in the alnScr factory gets
		/// back the object passed here.
		/// </summary>
		public SubSuperscriptPropertiesDestination(WordProcessingMLBaseImporter importer, SubSuperscript mathObject)
			: base(importer, mathObject) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static SubSuperscriptPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (SubSuperscriptPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region AlignScriptsDestination
	/// <summary>
	/// Writes the on/off val of alnScr into AlignScripts, passing true as the default.
	/// </summary>
	public class AlignScriptsDestination : ElementDestination {
		readonly SubSuperscript mathObject;
		public AlignScriptsDestination(WordProcessingMLBaseImporter importer, SubSuperscript mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable { }; } }
		public override void ProcessElementOpen(XmlReader reader) {
			mathObject.AlignScripts = Importer.GetOnOffValue(reader, "val", Importer.WordProcessingMathNamespaceConst, true);
		}
	}
	#endregion
	#region PreSubSuperscriptDestination
	/// <summary>
	/// Builds a PreSubSuperscript with the same r, e, sub and sup children as
	/// SubSuperScriptDestination. Only the properties element name, sPrePr, and its destination
	/// type differ.
	/// </summary>
	public class PreSubSuperscriptDestination : MathParagraphDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"r", OnRun},
				{"e", OnBaseElement},
				{"sPrePr", (importer,reader) => new PreSubSuperscriptPropertiesDestination(importer, GetThis(importer).PreSubSuperscriptMathObject)},
				{"sub", (importer,reader) => new SubscriptPartDestination(importer)},
				{"sup", (importer,reader) => new SuperscriptPartDestination(importer)}
			};
		}
		#endregion
		public PreSubSuperscriptDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Assigned before any child handler runs, so the sPrePr factory can read it through
			// PreSubSuperscriptMathObject.
			mathObject = new PreSubSuperscript(PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected PreSubSuperscript PreSubSuperscriptMathObject { get { return (PreSubSuperscript)mathObject; } }
		static PreSubSuperscriptDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (PreSubSuperscriptDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region PreSubSuperscriptPropertiesDestination
	/// <summary>
	/// Handles sPrePr. Its only mapped child is ctrlPr, so this destination sets no pre-script
	/// property of its own.
	/// </summary>
	public class PreSubSuperscriptPropertiesDestination : MathObjectPropertiesDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"ctrlPr", OnCtrlPr}
			};
		}
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public PreSubSuperscriptPropertiesDestination(WordProcessingMLBaseImporter importer, PreSubSuperscript delimiterMathObject)
			: base(importer, delimiterMathObject) {
		}
	}
	#endregion
	#region SuperscriptDestination
	/// <summary>
	/// Builds a Superscript. Unlike SubSuperScriptDestination, it maps sup but not sub, and sSupPr
	/// receives the object through SuperscriptMathObject.
	/// </summary>
	public class SuperscriptDestination : MathParagraphDestination {
		#region Static members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable() {
				{"r", OnRun},
				{"e", OnBaseElement},
				{"sSupPr", (importer,reader) => new SuperscriptPropertiesDestination(importer, GetThis(importer).SuperscriptMathObject)},
				{"sup", (importer,reader) => new SuperscriptPartDestination(importer)}
			};
		}
		#endregion
		public SuperscriptDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new Superscript(PieceTable);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected Superscript SuperscriptMathObject { get { return (Superscript)mathObject; } }
		/// <summary>
		/// Lets the sSupPr factory reach this destination's Superscript. The cast throws
		/// InvalidCastException if another destination is peeked.
		/// </summary>
		static SuperscriptDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (SuperscriptDestination)importer.PeekDestination();
		}
	}
	#endregion
}
