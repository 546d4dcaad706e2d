/*
 * Builds the data that describes spreadsheet ribbon menus: three chart menus (area, scatter with
 * bubble, and stock with radar), a hyperlink button, and financial, logical and text function
 * lists. Each chart menu is a RibbonMenuItemInfo whose header takes a localization key and a group
 * icon, and whose Items collection holds sub items that each turn one SpreadsheetCommandId into a
 * command name and an icon through GetCommandName and GetIconName. The function menus build their
 * entries with GetFormulaItem from two strings per function, and the hyperlink comes from
 * GetRibbonButtonItem. No method reads or writes shared state. Each call builds a new object tree,
 * so the methods can be called in any order and as often as needed.
 */
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.SyvoRia.Commands;
using System.Collections.ObjectModel;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
        /// <summary>
        /// Returns the area chart menu with six entries: three 2D variants (plain, stacked, percent
        /// stacked), then the same three in 3D. BeginGroup on the first 3D entry marks where the 3D
        /// group starts. The header reuses the MenuCmd_InsertChartArea key of its first sub item,
        /// but its icon comes from the InsertChartAreaCommandGroup id, so the header and the first
        /// entry share a label and not an icon.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertAreaChartItemInfo() {
            // A new RibbonMenuItemInfo and Collection are made on every call. A caller that adds
            // or removes sub items changes only its own copy, and later calls still return all six
            // entries.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartArea",
                Icon = GetIconName(SpreadsheetCommandId.InsertChartAreaCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // Name and Icon come from the same SpreadsheetCommandId, so those two
                        // always agree. LocalizationId is a separate literal key, so when an entry
                        // is renamed or swapped, this string must be edited by hand to match the
                        // command.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartArea",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartArea),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartArea)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStackedArea",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartStackedArea),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartStackedArea)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPercentStackedArea",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartPercentStackedArea),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartPercentStackedArea)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartArea3D",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartArea3D),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartArea3D),
                        BeginGroup = true
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStackedArea3D",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartStackedArea3D),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartStackedArea3D),
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartPercentStackedArea3D",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartPercentStackedArea3D),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartPercentStackedArea3D),
                    }
                }
            };
        }
        /// <summary>
        /// Returns the scatter menu with seven entries: five scatter variants (markers only, smooth
        /// lines with markers, smooth lines, straight lines with markers, straight lines), then
        /// Bubble and Bubble3D. BeginGroup on Bubble opens the second group. Unlike the area menu,
        /// the header key names the command group itself (MenuCmd_InsertChartScatterCommandGroup),
        /// not its first entry.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertScatterChartItemInfo() {
            // The header carries no Name, only a key, an icon and Items, so the command group id
            // is used here just to pick the icon.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartScatterCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.InsertChartScatterCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // The Items collection keeps the order written here. Moving a block of
                        // initializers reorders the menu, and a BeginGroup flag stays on whichever
                        // entry carries it.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartScatterMarkers",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartScatterMarkers),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartScatterMarkers)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartScatterSmoothLinesAndMarkers",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartScatterSmoothLinesAndMarkers),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartScatterSmoothLinesAndMarkers)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartScatterSmoothLines",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartScatterSmoothLines),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartScatterSmoothLines)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartScatterLinesAndMarkers",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartScatterLinesAndMarkers),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartScatterLinesAndMarkers)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartScatterLines",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartScatterLines),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartScatterLines)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBubble",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartBubble),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartBubble),
                        BeginGroup = true
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartBubble3D",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartBubble3D),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartBubble3D)
                    }
                }
            };
        }
        /// <summary>
        /// Returns the menu for the remaining chart types with seven entries: four stock variants,
        /// each adding open and/or volume series to high-low-close, then three radar variants
        /// (plain, with markers, filled). BeginGroup on InsertChartRadar divides the stock group
        /// from the radar group.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertOtherChartsItemInfo() {
            // As in the scatter menu, the header key and icon both name the command group
            // (InsertChartOtherCommandGroup), and no command name is set for the header itself.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartOtherCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.InsertChartOtherCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // In each sub item, the suffix of the localization key matches the
                        // SpreadsheetCommandId member name, for example
                        // MenuCmd_InsertChartStockHighLowClose with InsertChartStockHighLowClose.
                        // New entries should keep that pairing so the label and the command stay
                        // aligned.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStockHighLowClose",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartStockHighLowClose),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartStockHighLowClose)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStockOpenHighLowClose",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartStockOpenHighLowClose),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartStockOpenHighLowClose)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStockVolumeHighLowClose",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartStockVolumeHighLowClose),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartStockVolumeHighLowClose)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartStockVolumeOpenHighLowClose",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartStockVolumeOpenHighLowClose),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartStockVolumeOpenHighLowClose)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartRadar",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartRadar),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartRadar),
                        BeginGroup = true
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartRadarWithMarkers",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartRadarWithMarkers),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartRadarWithMarkers)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_InsertChartRadarFilled",
                        Name = GetCommandName(SpreadsheetCommandId.InsertChartRadarFilled),
                        Icon = GetIconName(SpreadsheetCommandId.InsertChartRadarFilled)
                    }
                }
            };
        }
        /// <summary>
        /// Returns a single button, not a menu. Its label key comes from the OfficeStringId table,
        /// and its command id comes from WebSpreadsheetCommandID (the ASPxSpreadsheet commands
        /// namespace) instead of SpreadsheetCommandId. Commands from both id sets therefore end up
        /// on the same ribbon.
        /// </summary>
        public static RibbonButtonItemInfo GetInsertHyperlinkItemInfo() {
            // The two boolean arguments are passed by position. What they control is set by
            // GetRibbonButtonItem's parameter order, so check that signature before swapping or
            // changing them.
            return GetRibbonButtonItem("OfficeStringId.MenuCmd_Hyperlink", WebSpreadsheetCommandID.InsertHyperlink, true, false);
        }
        /// <summary>
        /// Financial functions list. Unlike the chart menus, entries come from GetFormulaItem,
        /// which receives only strings. The first is the function name as written in a formula, in
        /// upper case. The second is its key in SyvoRiaFunctionNameStringId. Both must name
        /// the same function, and nothing here checks that they match.
        /// </summary>
        public static RibbonMenuItemInfo GetFinancialFunctionsItemInfo() {
            // GetFormulaItem is called once per entry while the collection initializer runs, so
            // every financial entry is built on every call to this method. The second argument
            // must match an existing key exactly, including its uneven casing such as CoupDaybs,
            // Accrintm, NPer and RRI. Nothing here normalizes the case, so a key written with the
            // "expected" casing would not be the same string. To add a function, add one line with
            // its upper-case formula name and its key. The list order written here is the only
            // order applied.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsFinancialCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.FunctionsFinancialCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    GetFormulaItem("ACCRINTM", "SyvoRiaFunctionNameStringId.Accrintm"),
                    GetFormulaItem("COUPDAYBS", "SyvoRiaFunctionNameStringId.CoupDaybs"),
                    GetFormulaItem("COUPNCD", "SyvoRiaFunctionNameStringId.Coupncd"),
                    GetFormulaItem("COUPNUM", "SyvoRiaFunctionNameStringId.CoupNum"),
                    GetFormulaItem("COUPPCD", "SyvoRiaFunctionNameStringId.Couppcd"),
                    GetFormulaItem("CUMIPMT", "SyvoRiaFunctionNameStringId.CumIpmt"),
                    GetFormulaItem("DB", "SyvoRiaFunctionNameStringId.Db"),
                    GetFormulaItem("DDB", "SyvoRiaFunctionNameStringId.Ddb"),
                    GetFormulaItem("DISC", "SyvoRiaFunctionNameStringId.Disc"),
                    GetFormulaItem("DOLLARDE", "SyvoRiaFunctionNameStringId.DollarDe"),
                    GetFormulaItem("DOLLARFR", "SyvoRiaFunctionNameStringId.DollarFr"),
                    GetFormulaItem("EFFECT", "SyvoRiaFunctionNameStringId.Effect"),
                    GetFormulaItem("FV", "SyvoRiaFunctionNameStringId.Fv"),
                    GetFormulaItem("INTRATE", "SyvoRiaFunctionNameStringId.Intrate"),
                    GetFormulaItem("IPMT", "SyvoRiaFunctionNameStringId.Ipmt"),
                    GetFormulaItem("IRR", "SyvoRiaFunctionNameStringId.Irr"),
                    GetFormulaItem("ISPMT", "SyvoRiaFunctionNameStringId.IsPmt"),
                    GetFormulaItem("MIRR", "SyvoRiaFunctionNameStringId.Mirr"),
                    GetFormulaItem("NOMINAL", "SyvoRiaFunctionNameStringId.Nominal"),
                    GetFormulaItem("NPER", "SyvoRiaFunctionNameStringId.NPer"),
                    GetFormulaItem("NPV", "SyvoRiaFunctionNameStringId.Npv"),
                    GetFormulaItem("PDURATION", "SyvoRiaFunctionNameStringId.PDuration"),
                    GetFormulaItem("PMT", "SyvoRiaFunctionNameStringId.Pmt"),
                    GetFormulaItem("PPMT", "SyvoRiaFunctionNameStringId.Ppmt"),
                    GetFormulaItem("PRICEDISC", "SyvoRiaFunctionNameStringId.PriceDisc"),
                    GetFormulaItem("PV", "SyvoRiaFunctionNameStringId.Pv"),
                    GetFormulaItem("RATE", "SyvoRiaFunctionNameStringId.Rate"),
                    GetFormulaItem("RECEIVED", "SyvoRiaFunctionNameStringId.Received"),
                    GetFormulaItem("SLN", "SyvoRiaFunctionNameStringId.Sln"),
                    GetFormulaItem("SYD", "SyvoRiaFunctionNameStringId.Syd"),
                    GetFormulaItem("SLN", "SyvoRiaFunctionNameStringId.Sln"),
                    GetFormulaItem("TBILLEQ", "SyvoRiaFunctionNameStringId.TbillEq"),
                    GetFormulaItem("TBILLPRICE", "SyvoRiaFunctionNameStringId.TbillPrice"),
                    GetFormulaItem("TBILLYIELD", "SyvoRiaFunctionNameStringId.TbillYield"),
                    GetFormulaItem("VDB", "SyvoRiaFunctionNameStringId.Vdb"),
                    GetFormulaItem("XIRR", "SyvoRiaFunctionNameStringId.Xirr"),
                    GetFormulaItem("RRI", "SyvoRiaFunctionNameStringId.RRI"),
                    GetFormulaItem("XNPV", "SyvoRiaFunctionNameStringId.Xnpv"),
                    GetFormulaItem("YIELDDISC", "SyvoRiaFunctionNameStringId.YieldDisc")
                }
            };
        }
        /// <summary>
        /// Returns nine logical functions, AND through XOR, in alphabetical order. GetFormulaItem
        /// takes only the two strings, so the function menus set no BeginGroup on any entry and
        /// each list forms one group. A new entry goes in alphabetical position only by hand,
        /// because nothing sorts the collection.
        /// </summary>
        public static RibbonMenuItemInfo GetLogicalFunctionsItemInfo() {
            // The key and icon follow the SyvoRiaStringId and FunctionsLogicalCommandGroup
            // naming used by the financial menu.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsLogicalCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.FunctionsLogicalCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    GetFormulaItem("AND", "SyvoRiaFunctionNameStringId.And"),
                    GetFormulaItem("FALSE", "SyvoRiaFunctionNameStringId.False"),
                    GetFormulaItem("IF", "SyvoRiaFunctionNameStringId.If"),
                    GetFormulaItem("IFERROR", "SyvoRiaFunctionNameStringId.IfError"),
                    GetFormulaItem("IFNA", "SyvoRiaFunctionNameStringId.IfNA"),
                    GetFormulaItem("NOT", "SyvoRiaFunctionNameStringId.Not"),
                    GetFormulaItem("OR", "SyvoRiaFunctionNameStringId.Or"),
                    GetFormulaItem("TRUE", "SyvoRiaFunctionNameStringId.True"),
                    GetFormulaItem("XOR", "SyvoRiaFunctionNameStringId.XOr")
                }
            };
        }
        /// <summary>
        /// Returns thirty-six text functions. The first thirty-four run alphabetically from ASC to
        /// VALUE, with each byte-suffixed name (FINDB, LEFTB, LENB, MIDB, REPLACEB, RIGHTB,
        /// SEARCHB) right after its base name. CONCAT and TEXTJOIN are appended after VALUE, out of
        /// alphabetical order. Because the collection keeps insertion order, they sit at the end of
        /// the list, and a new entry lands wherever its line is placed.
        /// </summary>
        public static RibbonMenuItemInfo GetTextFunctionsItemInfo() {
            // The header key comes from the ASPxSpreadsheetStringId table, not
            // SyvoRiaStringId as on the other menus. Its icon still uses the
            // FunctionsTextCommandGroup id.
            return new RibbonMenuItemInfo() {
                LocalizationId = "ASPxSpreadsheetStringId.InsertLink_Text",
                Icon = GetIconName(SpreadsheetCommandId.FunctionsTextCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    GetFormulaItem("ASC", "SyvoRiaFunctionNameStringId.Asc"),
                    GetFormulaItem("BAHTTEXT", "SyvoRiaFunctionNameStringId.BahtText"),
                    GetFormulaItem("CHAR", "SyvoRiaFunctionNameStringId.Char"),
                    GetFormulaItem("CLEAN", "SyvoRiaFunctionNameStringId.Clean"),
                    GetFormulaItem("CODE", "SyvoRiaFunctionNameStringId.Code"),
                    GetFormulaItem("CONCATENATE", "SyvoRiaFunctionNameStringId.Concatenate"),
                    GetFormulaItem("DOLLAR", "SyvoRiaFunctionNameStringId.Dollar"),
                    GetFormulaItem("EXACT", "SyvoRiaFunctionNameStringId.Exact"),
                    GetFormulaItem("FIND", "SyvoRiaFunctionNameStringId.Find"),
                    GetFormulaItem("FINDB", "SyvoRiaFunctionNameStringId.FindB"),
                    GetFormulaItem("FIXED", "SyvoRiaFunctionNameStringId.Fixed"),
                    GetFormulaItem("LEFT", "SyvoRiaFunctionNameStringId.Left"),
                    GetFormulaItem("LEFTB", "SyvoRiaFunctionNameStringId.LeftB"),
                    GetFormulaItem("LEN", "SyvoRiaFunctionNameStringId.Len"),
                    GetFormulaItem("LENB", "SyvoRiaFunctionNameStringId.LenB"),
                    GetFormulaItem("LOWER", "SyvoRiaFunctionNameStringId.Lower"),
                    GetFormulaItem("MID", "SyvoRiaFunctionNameStringId.Mid"),
                    GetFormulaItem("MIDB", "SyvoRiaFunctionNameStringId.MidB"),
                    GetFormulaItem("NUMBERVALUE", "SyvoRiaFunctionNameStringId.NumberValue"),
                    GetFormulaItem("PHONETIC", "SyvoRiaFunctionNameStringId.Phonetic"),
                    GetFormulaItem("PROPER", "SyvoRiaFunctionNameStringId.Proper"),
                    GetFormulaItem("REPLACE", "SyvoRiaFunctionNameStringId.Replace"),
                    GetFormulaItem("REPLACEB", "SyvoRiaFunctionNameStringId.ReplaceB"),
                    GetFormulaItem("REPT", "SyvoRiaFunctionNameStringId.Rept"),
                    GetFormulaItem("RIGHT", "SyvoRiaFunctionNameStringId.Right"),
                    GetFormulaItem("RIGHTB", "SyvoRiaFunctionNameStringId.RightB"),
                    GetFormulaItem("SEARCH", "SyvoRiaFunctionNameStringId.Search"),
                    GetFormulaItem("SEARCHB", "SyvoRiaFunctionNameStringId.SearchB"),
                    GetFormulaItem("SUBSTITUTE", "SyvoRiaFunctionNameStringId.Substitute"),
                    GetFormulaItem("T", "SyvoRiaFunctionNameStringId.T"),
                    GetFormulaItem("TEXT", "SyvoRiaFunctionNameStringId.Text"),
                    GetFormulaItem("TRIM", "SyvoRiaFunctionNameStringId.Trim"),
                    GetFormulaItem("UNICODE", "SyvoRiaFunctionNameStringId.Unicode"),
                    GetFormulaItem("VALUE", "SyvoRiaFunctionNameStringId.Value"),
                    GetFormulaItem("CONCAT","SyvoRiaFunctionNameStringId.Concat"),
                    GetFormulaItem("TEXTJOIN","SyvoRiaFunctionNameStringId.TextJoin")
                }
            };
        }
    }
}
