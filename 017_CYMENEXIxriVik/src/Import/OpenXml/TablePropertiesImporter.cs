/*
 * Maps table, row and cell property elements onto the model's property objects. Container
 * destinations, such as cell margins and cell borders, pick a child destination per side name.
 * Leaf destinations have an empty handler table and read the element's "val" attribute on open or
 * close, converting it through lookup dictionaries or the importer's on/off and integer helpers.
 * The base classes keep the property object passed to the constructor, and their static handlers
 * fetch it back by casting the importer's top destination, so a handler works only while its own
 * destination is the current one. Horizontal merging writes importer state rather than cell
 * properties.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
    #region TableRowAlignmentDestination
    public class TableRowAlignmentDestination : TableRowPropertiesLeafElementDestination {
        #region Fields

        /// <summary>
        /// Both maps are built on first use by Lazy. The transitional map names the sides "left"
        /// and "right", the strict map names them "start" and "end", and the other four entries are
        /// identical.
        /// </summary>
        static readonly Lazy<Dictionary<TableRowAlignment, string>> tableRowAlignmentTable = new Lazy<Dictionary<TableRowAlignment, string>>(CreateTableRowAlignmentTable);
        static readonly Lazy<Dictionary<TableRowAlignment, string>> strictTableRowAlignmentTable = new Lazy<Dictionary<TableRowAlignment, string>>(CreateStrictTableRowAlignmentTable);

        #endregion

        /// <summary>
        /// Each TableRowAlignment value maps to one attribute token; GetWpEnumValue is given the
        /// whole map and returns the enum value for a token.
        /// </summary>
        static Dictionary<TableRowAlignment, string> CreateTableRowAlignmentTable() {
            return new Dictionary<TableRowAlignment, string>() {
                { TableRowAlignment.Both, "both" },
                { TableRowAlignment.Center, "center" },
                { TableRowAlignment.Distribute, "distribute" },
                { TableRowAlignment.Left, "left" },
                { TableRowAlignment.NumTab, "numTab" },
                { TableRowAlignment.Right, "right" }
            };
        }                                                   
        static Dictionary<TableRowAlignment, string> CreateStrictTableRowAlignmentTable() {
            return new Dictionary<TableRowAlignment, string>() {
                { TableRowAlignment.Both, "both" },
                { TableRowAlignment.Center, "center" },
                { TableRowAlignment.Distribute, "distribute" },
                { TableRowAlignment.Left, "start" },
                { TableRowAlignment.NumTab, "numTab" },
                { TableRowAlignment.Right, "end" }
            };
        }
   
        public TableRowAlignmentDestination(WordProcessingMLBaseImporter importer, TableRowProperties rowProperties)
            : base(importer, rowProperties) {
        }

        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            // Picks the map by the importer's strict flag, so the tokens looked up follow the
            // document's conformance class. Left is passed to GetWpEnumValue as the default.
            Lazy<Dictionary<TableRowAlignment, string>> dictionary = Importer.StrictOpenXml ? strictTableRowAlignmentTable : tableRowAlignmentTable;
            RowProperties.TableRowAlignment = Importer.GetWpEnumValue(reader, "val", dictionary, TableRowAlignment.Left);
        }
        #endregion
    }

    #endregion

    #region TableRowHeaderDestination
    public class TableRowHeaderDestination : TableRowPropertiesLeafElementDestination {
        public TableRowHeaderDestination(WordProcessingMLBaseImporter importer, TableRowProperties rowProperties)
            : base(importer, rowProperties) {
        }

        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            // Reads the on/off "val" attribute into Header. Unlike the cell on/off flags in this
            // file, this call passes true as an extra argument.
            RowProperties.Header = Importer.GetWpSTOnOffValue(reader, "val", true);
        }
        #endregion
    }

    #endregion

    #region TableRowConditionalFormattingDestination
    public class TableRowConditionalFormattingDestination : TableRowPropertiesLeafElementDestination {
        public TableRowConditionalFormattingDestination(WordProcessingMLBaseImporter importer, TableRowProperties rowProperties)
            : base(importer, rowProperties) { 
        }

        #region Overrides of ElementDestination
        /// <summary>
        /// Empty body, so this element changes no row property; the empty handler table of the base
        /// class still applies.
        /// </summary>
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {}
        #endregion
    }

    #endregion

    #region TableCellMarginsDestination
    /// <summary>
    /// Routes the side elements of a margin block to width readers bound to one CellMargins object.
    /// The strict names "start" and "end" share the handlers of "left" and "right", so either
    /// spelling fills the same margin.
    /// </summary>
    public class TableCellMarginsDestination : ElementDestination {
        #region Static Members
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("top", new ElementHandler(OnTopCellMargin));
            table.Add("left", new ElementHandler(OnLeftCellMargin));
            table.Add("start", new ElementHandler(OnLeftCellMargin));
            table.Add("bottom", new ElementHandler(OnBottomCellMargin));
            table.Add("right", new ElementHandler(OnRightCellMargin));
            table.Add("end", new ElementHandler(OnRightCellMargin));
            return table;
        }
        /// <summary>
        /// Handlers are static, so they recover the instance from the importer's destination stack.
        /// This relies on the margins destination being on top when a child element is dispatched;
        /// the cast fails for any other destination type.
        /// </summary>
        static TableCellMarginsDestination GetThis(WordProcessingMLBaseImporter importer) {
            return (TableCellMarginsDestination)importer.PeekDestination();
        }
        static CellMargins GetCellMargins(WordProcessingMLBaseImporter importer) {
            TableCellMarginsDestination destination = GetThis(importer);
            return destination.CellMargins;
        }
        #endregion

        /// <summary>
        /// Set once by the constructor, which rejects null through Guard. Each side's
        /// WidthUnitDestination writes into one member of this object.
        /// </summary>
        readonly CellMargins cellMargins;

        public TableCellMarginsDestination(WordProcessingMLBaseImporter importer, CellMargins cellMargins) : base(importer) {
            Guard.ArgumentNotNull(cellMargins, "cellMargins");
            this.cellMargins = cellMargins;
        }

        #region Properties
        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        protected internal CellMargins CellMargins {
            get { return cellMargins; }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Top, Left, Bottom and Right are read from the same CellMargins instance, so all four
        /// side readers fill one shared object.
        /// </summary>
        static Destination OnTopCellMargin(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new WidthUnitDestination(importer, GetCellMargins(importer).Top);
        }
        static Destination OnLeftCellMargin(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new WidthUnitDestination(importer, GetCellMargins(importer).Left);
        }
        static Destination OnBottomCellMargin(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new WidthUnitDestination(importer, GetCellMargins(importer).Bottom);
        }
        static Destination OnRightCellMargin(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new WidthUnitDestination(importer, GetCellMargins(importer).Right);
        }
        #endregion
    }
    #endregion

    #region TableShadingDestination
    public class TableShadingDestination : TablePropertiesLeafElementDestination {
        public TableShadingDestination(WordProcessingMLBaseImporter importer, TableProperties tableProperties)
            : base(importer, tableProperties) { }
        #region Overrides of ElementDestination
        /// <summary>
        /// Overridden with an empty body, so closing the shading element writes nothing into
        /// TableProperties.
        /// </summary>
        public override void ProcessElementClose(System.Xml.XmlReader reader) {}
        #endregion
    }

    #endregion

    #region TableCellBordersDestination
    /// <summary>
    /// Dispatches cell border elements to border readers over the cell's TableCellBorders. "start"
    /// and "end" are aliases of "left" and "right", while the inside borders and both diagonals
    /// each have their own target.
    /// </summary>
    public class TableCellBordersDestination : TableCellPropertiesElementBaseDestination {
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable table = new ElementHandlerTable();
            table.Add("top", new ElementHandler(OnTopBorder));
            table.Add("left", new ElementHandler(OnLeftBorder));
            table.Add("start", new ElementHandler(OnLeftBorder));
            table.Add("bottom", new ElementHandler(OnBottomBorder));
            table.Add("right", new ElementHandler(OnRightBorder));
            table.Add("end", new ElementHandler(OnRightBorder));
            table.Add("insideH", new ElementHandler(OnInsideHorizontalBorder));
            table.Add("insideV", new ElementHandler(OnInsideVerticalBorder));
            table.Add("tl2br", new ElementHandler(OnTopLeftDiagonalBorder));
            table.Add("tr2bl", new ElementHandler(OnTopRightDiagonalBorder));
            return table;
        }
        /// <summary>
        /// GetProperties from the base class casts the current destination, so this must run while
        /// the borders destination is on top of the importer's stack.
        /// </summary>
        static TableCellBorders GetCellBorders(WordProcessingMLBaseImporter importer) {
            return GetProperties(importer).Borders;
        }
        static Destination OnTopBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).TopBorder);
        }
        static Destination OnLeftBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).LeftBorder);
        }
        static Destination OnBottomBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).BottomBorder);
        }
        static Destination OnRightBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).RightBorder);
        }
        static Destination OnInsideHorizontalBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).InsideHorizontalBorder);
        }
        static Destination OnInsideVerticalBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).InsideVerticalBorder);
        }
        static Destination OnTopLeftDiagonalBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).TopLeftDiagonalBorder);
        }
        static Destination OnTopRightDiagonalBorder(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return new TableCellBorderElementDestination(importer, GetCellBorders(importer).TopRightDiagonalBorder);
        }

        public TableCellBordersDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {}

        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
    }

    #endregion

    #region TableCellVerticalMergingStateDestination
    public abstract class TableCellMergingStateDestination : TableCellPropertiesLeafElementDestination {
        /// <summary>
        /// One lazily built "val" map is shared by the vertical and horizontal merge destinations.
        /// It is protected static so that both subclasses read it directly.
        /// </summary>
        protected static Lazy<Dictionary<MergingState, string>> mergingStateTable = new Lazy<Dictionary<MergingState, string>>(CreateMergingStateTable);

        /// <summary>
        /// Public helper that reads a merge state from any reader; Continue is passed as the
        /// default, the same value the subclasses pass.
        /// </summary>
        public static MergingState GetMergingStateValue(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
            return importer.GetWpEnumValue(reader, "val", mergingStateTable, MergingState.Continue);
        }
        static Dictionary<MergingState, string> CreateMergingStateTable() {
            return new Dictionary<MergingState, string>() {
                { MergingState.None, "none" },
                { MergingState.Restart, "restart" },
                { MergingState.Continue, "continue" }
            };
        }

        public TableCellMergingStateDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) { 
        }
    }
    public class TableCellVerticalMergingStateDestination : TableCellMergingStateDestination {
        public TableCellVerticalMergingStateDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {}
        #region Overrides of ElementDestination
        /// <summary>
        /// Reads "val" when the element closes, not when it opens, and stores the result as the
        /// cell's vertical merge state.
        /// </summary>
        public override void ProcessElementClose(System.Xml.XmlReader reader) {
            MergingState val = Importer.GetWpEnumValue(reader, "val", mergingStateTable, MergingState.Continue);
            CellProperties.VerticalMerging = val;
        }
        #endregion
    }
    #endregion

    #region TableCellHorizontalMergingStateDestination
    public class TableCellHorizontalMergingStateDestination : TableCellMergingStateDestination {
        public TableCellHorizontalMergingStateDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {}
        #region Overrides of ElementDestination
        /// <summary>
        /// Horizontal merging is stored in the importer's CurrentCellMergingState rather than in
        /// the cell properties. A cell continues a merge only when its value is Continue and the
        /// state left by the previous cell is not None; every other case restarts. For example, a
        /// previous Restart with "continue" gives Continue, a previous None with "continue" gives
        /// Restart, and an explicit "restart" or "none" gives Restart.
        /// </summary>
        public override void ProcessElementClose(System.Xml.XmlReader reader) {
            MergingState val = Importer.GetWpEnumValue(reader, "val", mergingStateTable, MergingState.Continue);
            if (val == MergingState.Continue && Importer.CurrentCellMergingState != MergingState.None)
                Importer.CurrentCellMergingState = MergingState.Continue;
            else
                Importer.CurrentCellMergingState = MergingState.Restart;
        }
        #endregion
    }
    #endregion
        
    #region TableCellColumnSpanDestination
    public class TableCellColumnSpanDestination : TableCellPropertiesLeafElementDestination {
        public TableCellColumnSpanDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) { 
        }
        #region Overrides of ElementDestination
        /// <summary>
        /// Int32.MinValue and 0 return early, so ColumnSpan keeps its earlier value. Any other
        /// integer, such as 3, is stored as read.
        /// </summary>
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            int value = Importer.GetWpSTIntegerValue(reader, "val");
            if (value == Int32.MinValue || value == 0)
                return;
            CellProperties.ColumnSpan = value;
        }
        #endregion
    }

    #endregion
   
    #region TableCellFitTextDestination
    public class TableCellFitTextDestination : TableCellPropertiesLeafElementDestination {
        public TableCellFitTextDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {}
        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            // On/off flag read with the helper's two-argument form; NoWrap and HideCellMark below
            // follow the same pattern.
            CellProperties.FitText = Importer.GetWpSTOnOffValue(reader, "val");
        }
        #endregion
    }
    #endregion

    #region TableCellNoWrapDestination
    public class TableCellNoWrapDestination : TableCellPropertiesLeafElementDestination {
        public TableCellNoWrapDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {
        }
        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            CellProperties.NoWrap = Importer.GetWpSTOnOffValue(reader, "val");
        }
        #endregion
    }
    #endregion
        
    #region TableCellHideMarkDestination
    public class TableCellHideMarkDestination : TableCellPropertiesLeafElementDestination {
        public TableCellHideMarkDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {
        }
        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            CellProperties.HideCellMark = Importer.GetWpSTOnOffValue(reader, "val");
        }
        #endregion
    }

    #endregion

    #region TableCellTextDirectionDestination
    public class TableCellTextDirectionDestination : TableCellPropertiesLeafElementDestination {
        /// <summary>
        /// Lazily built map from each TextDirection value to its attribute token; LeftToRight is
        /// passed as the default for the lookup.
        /// </summary>
        static readonly Lazy<Dictionary<TextDirection, string>> textDirectionTable = new Lazy<Dictionary<TextDirection, string>>(CreateTextDirectionTable);
        static Dictionary<TextDirection, string> CreateTextDirectionTable() {
            return new Dictionary<TextDirection, string>() {
                { TextDirection.BottomToTop, "btLr" },
                { TextDirection.LeftToRight, "lrTb" },
                { TextDirection.LeftToRightRotated, "lrTbV" },
                { TextDirection.TopToBottomRotated, "tbLrV" },
                { TextDirection.TopToBottom, "tbRl" },
                { TextDirection.TopToBottomRotated180, "tbRlV" },
            };
        }
        public TableCellTextDirectionDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {
        }
        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            CellProperties.TextDirection = Importer.GetWpEnumValue(reader, "val", textDirectionTable, TextDirection.LeftToRight);
        }
        #endregion
    }
    #endregion

    #region TableCellVerticalAlignmentDestination
    public class TableCellVerticalAlignmentDestination : TableCellPropertiesLeafElementDestination {
        /// <summary>
        /// Four vertical alignments are mapped, and Top is passed as the default.
        /// </summary>
        static readonly Lazy<Dictionary<VerticalAlignment, string>> verticalAlignmentTable = new Lazy<Dictionary<VerticalAlignment, string>>(CreateVerticalAlignmentTable);
        static Dictionary<VerticalAlignment, string> CreateVerticalAlignmentTable() {
            return new Dictionary<VerticalAlignment, string>() {
                { VerticalAlignment.Both, "both" },
                { VerticalAlignment.Bottom, "bottom" },
                { VerticalAlignment.Center, "center" },
                { VerticalAlignment.Top, "top" }
            };
        }
        public TableCellVerticalAlignmentDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {
        }
        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            CellProperties.VerticalAlignment = Importer.GetWpEnumValue(reader, "val", verticalAlignmentTable, VerticalAlignment.Top);
        }
        #endregion
    }
    #endregion

    #region TableCellConditionalFormattingDestination
    public class TableCellConditionalFormattingDestination : TableCellPropertiesLeafElementDestination {
        public TableCellConditionalFormattingDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {
        }
        #region Overrides of ElementDestination
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            // The attribute is read from the importer's WordprocessingML namespace. A missing or
            // empty value returns early and leaves CellConditionalFormatting unchanged.
            string xmlVal = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
            if (String.IsNullOrEmpty(xmlVal)) return;
            // Parses the attribute as a string of binary digits: "000001000000" gives 64 and "101"
            // gives 5. The integer is then cast to the flags type. Characters other than 0 and 1
            // make Convert.ToInt32 throw FormatException.
            int val = Convert.ToInt32(xmlVal, 2);
            CellProperties.CellConditionalFormatting = (ConditionalTableStyleFormattingTypes)val;
        }
        #endregion
    }

    #endregion

    #region TablePropertiesBaseDestination
    /// <summary>
    /// Generic base for destinations that update a properties container between element open and
    /// close; the constructor rejects a null container through Guard.
    /// </summary>
    public abstract class TablePropertiesBaseDestination<T> : ElementDestination where T : IPropertiesContainer {
        readonly T properties;
        protected TablePropertiesBaseDestination(WordProcessingMLBaseImporter importer, T properties)
            : base(importer) {
            Guard.ArgumentNotNull(properties, "properties");
            this.properties = properties;
        }
        protected T Properties { get { return properties; } }
        #region Overrides of ElementDestination
        /// <summary>
        /// Opens a batch update on the container, and the close override ends it. A subclass
        /// overriding either method must keep the base call so that each Begin is matched by one
        /// End.
        /// </summary>
        public override void ProcessElementOpen(System.Xml.XmlReader reader) {
            properties.BeginPropertiesUpdate();
        }
        public override void ProcessElementClose(System.Xml.XmlReader reader) {
            properties.EndPropertiesUpdate();
        }
        #endregion
    }
    #endregion

    #region TablePropertiesElementBaseDestination
    public abstract class TablePropertiesElementBaseDestination : ElementDestination {
        readonly TableProperties tableProperties;
        /// <summary>
        /// Recovers the current destination from the importer's stack. The cast succeeds only when
        /// a table-properties destination is on top, which holds while its own static handlers run.
        /// </summary>
        static TablePropertiesElementBaseDestination GetThis(WordProcessingMLBaseImporter importer) {
            return (TablePropertiesElementBaseDestination)importer.PeekDestination();
        }
        protected static TableProperties GetProperties(WordProcessingMLBaseImporter importer) {
            TablePropertiesElementBaseDestination destination = GetThis(importer);
            return destination.TableProperties;
        }
        protected TablePropertiesElementBaseDestination(WordProcessingMLBaseImporter importer, TableProperties tableProperties) : base(importer) {
            Guard.ArgumentNotNull(tableProperties, "tableProperties");
            this.tableProperties = tableProperties;
        }
        protected internal TableProperties TableProperties { get { return tableProperties; } }
    }
    #endregion
    
    #region TablePropertiesLeafElementDestination
    public abstract class TablePropertiesLeafElementDestination : TablePropertiesElementBaseDestination {
        protected TablePropertiesLeafElementDestination(WordProcessingMLBaseImporter importer, TableProperties tableProperties)
            : base(importer, tableProperties) {
        }
        /// <summary>
        /// Leaf destinations return the shared empty table, so no child element gets a handler.
        /// </summary>
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
    #endregion

    #region TableRowPropertiesElementBaseDestination
    public abstract class TableRowPropertiesElementBaseDestination : ElementDestination {
        readonly TableRowProperties rowProperties;
        /// <summary>
        /// Same stack lookup as the table-level base, but it expects a row-properties destination
        /// on top.
        /// </summary>
        static TableRowPropertiesElementBaseDestination GetThis(WordProcessingMLBaseImporter importer) {
            return (TableRowPropertiesElementBaseDestination)importer.PeekDestination();
        }
        protected static TableRowProperties GetProperties(WordProcessingMLBaseImporter importer) {
            TableRowPropertiesElementBaseDestination destination = GetThis(importer);
            return destination.RowProperties;
        }
        protected TableRowPropertiesElementBaseDestination(WordProcessingMLBaseImporter importer, TableRowProperties rowProperties) : base(importer) {
            Guard.ArgumentNotNull(rowProperties, "rowProperties");
            this.rowProperties = rowProperties;
        }
        protected internal TableRowProperties RowProperties { get { return rowProperties; } }
    }
    #endregion

    #region TableRowPropertiesLeafElementDestination
    public abstract class TableRowPropertiesLeafElementDestination : TableRowPropertiesElementBaseDestination {
        protected TableRowPropertiesLeafElementDestination(WordProcessingMLBaseImporter importer, TableRowProperties rowProperties)
            : base(importer, rowProperties) {
        }
        /// <summary>
        /// The empty handler table makes every row-property leaf ignore child elements.
        /// </summary>
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
    #endregion

    #region TableCellPropertiesElementBaseDestination
    public abstract class TableCellPropertiesElementBaseDestination : ElementDestination {
        readonly TableCellProperties cellProperties;
        /// <summary>
        /// Same stack lookup, but it expects a cell-properties destination on top; the cell borders
        /// handlers depend on it.
        /// </summary>
        static TableCellPropertiesElementBaseDestination GetThis(WordProcessingMLBaseImporter importer) {
            return (TableCellPropertiesElementBaseDestination)importer.PeekDestination();
        }
        protected static TableCellProperties GetProperties(WordProcessingMLBaseImporter importer) {
            TableCellPropertiesElementBaseDestination destination = GetThis(importer);
            return destination.CellProperties;
        }
        protected TableCellPropertiesElementBaseDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties) : base(importer) {
            Guard.ArgumentNotNull(cellProperties, "cellProperties");
            this.cellProperties = cellProperties;
        }
        protected internal TableCellProperties CellProperties { get { return cellProperties; } }
    }
    #endregion

    #region TableCellPropertiesLeafElementDestination
    public abstract class TableCellPropertiesLeafElementDestination : TableCellPropertiesElementBaseDestination {
        protected TableCellPropertiesLeafElementDestination(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
            : base(importer, cellProperties) {
        }
        /// <summary>
        /// The empty handler table makes every cell-property leaf ignore child elements; subclasses
        /// act only in their open or close override.
        /// </summary>
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
    }
    #endregion
}
