/*
 * Builds the descriptor objects for a spreadsheet ribbon: the catalog of worksheet functions,
 * calculation-mode and recalculation entries, sort buttons and filter buttons. The class is
 * static, declares no fields and shares no state, and every method here takes no arguments. Each
 * method assembles its descriptor from string resource keys, SpreadsheetCommandId values and the
 * results of helper calls, so the methods can be called in any order and as often as needed. Menu
 * descriptors nest: a top-level RibbonMenuItemInfo holds RibbonMenuSubItemInfo entries, and those
 * entries can hold further entries in their own Items collection. Button descriptors come from a
 * single helper, GetRibbonButtonItem, which is given a key, a command identifier and two flags.
 */
using System;
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static partial class RibbonItemsData {
        /// <summary>
        /// Returns a three-level tree. The top is the menu item itself. Under it are four category
        /// sub-items: statistical, engineering, information and compatibility. Under each category
        /// is one leaf per worksheet function, each built by GetFormulaItem. Nothing is cached, so
        /// every call allocates the whole tree again with new collections. A caller can therefore
        /// change what it receives without affecting the result of any other call. To add a
        /// function, add one GetFormulaItem line to the category where it belongs, at the position
        /// where it should sit.
        /// </summary>
        public static RibbonMenuItemInfo GetMoreFunctionsItemInfo() {
            // The object initializer sets the properties after the parameterless constructor runs.
            // The collection initializers call Add once per entry, in source order, and
            // Collection<T> keeps that order, so Items holds the categories exactly as listed.
            // Every icon in this tree comes from GetIconName, keyed by a SpreadsheetCommandId
            // member. The LocalizationId values, by contrast, are plain string literals that the
            // compiler never checks; a misspelled key still builds. The information category's key
            // has a different prefix from the other three category keys, but it is handled the
            // same way: passed straight through as a string.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsMoreCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.FunctionsMoreCommandGroup),
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // Each category's leaves are ordered by hand rather than sorted. For
                        // example, GAMMA.DIST comes before GAMMA and PHI comes before
                        // PERCENTILE.EXC, and the Collection keeps that written order. Each
                        // GetFormulaItem call pairs a function name, such as "AVERAGE" or the
                        // dotted "CHISQ.DIST.RT", with a resource key string. The pairing is
                        // purely positional: swapping the two arguments, or giving a name the
                        // wrong key, still compiles. The compatibility category lists undotted
                        // names such as BETADIST, which are different literals from the dotted
                        // ones here, so both forms appear as separate leaves.
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsStatisticalCommandGroup",
                        Icon = GetIconName(SpreadsheetCommandId.FunctionsStatisticalCommandGroup),
                        Items = new Collection<RibbonMenuSubItemInfo>() {
                            GetFormulaItem("AVEDEV", "SyvoRiaFunctionNameStringId.Avedev"),
                            GetFormulaItem("AVERAGE", "SyvoRiaFunctionNameStringId.Average"),
                            GetFormulaItem("AVERAGEA", "SyvoRiaFunctionNameStringId.AverageA"),
                            GetFormulaItem("AVERAGEIF", "SyvoRiaFunctionNameStringId.AverageIf"),
                            GetFormulaItem("AVERAGEIFS", "SyvoRiaFunctionNameStringId.AverageIfs"),
                            GetFormulaItem("BETA.DIST", "SyvoRiaFunctionNameStringId.BetaDist"),
                            GetFormulaItem("BETA.INV", "SyvoRiaFunctionNameStringId.BetaDotInv"),
                            GetFormulaItem("BINOM.DIST", "SyvoRiaFunctionNameStringId.BinomDotDist"),
                            GetFormulaItem("BINOM.DIST.RANGE", "SyvoRiaFunctionNameStringId.BinomDistRange"),
                            GetFormulaItem("BINOM.INV", "SyvoRiaFunctionNameStringId.BinomDotInv"),
                            GetFormulaItem("CHISQ.DIST", "SyvoRiaFunctionNameStringId.ChisqDotDist"),
                            GetFormulaItem("CHISQ.DIST.RT", "SyvoRiaFunctionNameStringId.ChisqDotDistDotRt"),
                            GetFormulaItem("CHISQ.INV", "SyvoRiaFunctionNameStringId.ChisqDotInv"),
                            GetFormulaItem("CHISQ.INV.RT", "SyvoRiaFunctionNameStringId.ChisqDotInvDotRt"),
                            GetFormulaItem("CHISQ.TEST", "SyvoRiaFunctionNameStringId.ChisqDotTest"),
                            GetFormulaItem("CONFIDENCE.NORM", "SyvoRiaFunctionNameStringId.ConfidenceNorm"),
                            GetFormulaItem("CONFIDENCE.T", "SyvoRiaFunctionNameStringId.ConfidenceDotT"),
                            GetFormulaItem("CORREL", "SyvoRiaFunctionNameStringId.Correl"),
                            GetFormulaItem("COUNT", "SyvoRiaFunctionNameStringId.Count"),
                            GetFormulaItem("COUNTA", "SyvoRiaFunctionNameStringId.CountA"),
                            GetFormulaItem("COUNTBLANK", "SyvoRiaFunctionNameStringId.CountBlank"),
                            GetFormulaItem("COUNTIF", "SyvoRiaFunctionNameStringId.CountIf"),
                            GetFormulaItem("COUNTIFS", "SyvoRiaFunctionNameStringId.CountIfs"),
                            GetFormulaItem("COVARIANCE.P", "SyvoRiaFunctionNameStringId.CovarianceP"),
                            GetFormulaItem("COVARIANCE.S", "SyvoRiaFunctionNameStringId.CovarianceS"),
                            GetFormulaItem("DEVSQ", "SyvoRiaFunctionNameStringId.DevSq"),
                            GetFormulaItem("EXPON.DIST", "SyvoRiaFunctionNameStringId.ExponDotDist"),
                            GetFormulaItem("F.DIST", "SyvoRiaFunctionNameStringId.FDotDist"),
                            GetFormulaItem("F.DIST.RT", "SyvoRiaFunctionNameStringId.FDotDistDotRt"),
                            GetFormulaItem("F.INV", "SyvoRiaFunctionNameStringId.FDotInv"),
                            GetFormulaItem("F.INV.RT", "SyvoRiaFunctionNameStringId.FDotinvDotRt"),
                            GetFormulaItem("F.TEST", "SyvoRiaFunctionNameStringId.FDotTest"),
                            GetFormulaItem("FISHER", "SyvoRiaFunctionNameStringId.Fisher"),
                            GetFormulaItem("FISHERINV", "SyvoRiaFunctionNameStringId.FisherInv"),
                            GetFormulaItem("FORECAST", "SyvoRiaFunctionNameStringId.Forecast"),
                            GetFormulaItem("FREQUENCY", "SyvoRiaFunctionNameStringId.Frequency"),
                            GetFormulaItem("GAMMA.DIST", "SyvoRiaFunctionNameStringId.GammaDotDist"),
                            GetFormulaItem("GAMMA.INV", "SyvoRiaFunctionNameStringId.GammaDotInv"),
                            GetFormulaItem("GAMMA", "SyvoRiaFunctionNameStringId.Gamma"),
                            GetFormulaItem("GAMMALN", "SyvoRiaFunctionNameStringId.GammaLn"),
                            GetFormulaItem("GAMMALN.PRECISE", "SyvoRiaFunctionNameStringId.GammaLnPrecise"),
                            GetFormulaItem("GAUSS", "SyvoRiaFunctionNameStringId.Gauss"),
                            GetFormulaItem("GEOMEAN", "SyvoRiaFunctionNameStringId.Geomean"),
                            GetFormulaItem("GROWTH", "SyvoRiaFunctionNameStringId.Growth"),
                            GetFormulaItem("HARMEAN", "SyvoRiaFunctionNameStringId.HarMean"),
                            GetFormulaItem("HYPGEOM.DIST", "SyvoRiaFunctionNameStringId.HypgeomDotDist"),
                            GetFormulaItem("INTERCEPT", "SyvoRiaFunctionNameStringId.Intercept"),
                            GetFormulaItem("KURT", "SyvoRiaFunctionNameStringId.Kurt"),
                            GetFormulaItem("LARGE", "SyvoRiaFunctionNameStringId.Large"),
                            GetFormulaItem("LINEST", "SyvoRiaFunctionNameStringId.Linest"),
                            GetFormulaItem("LOGEST", "SyvoRiaFunctionNameStringId.Logest"),
                            GetFormulaItem("LOGNORM.DIST", "SyvoRiaFunctionNameStringId.LogNormDist"),
                            GetFormulaItem("LOGNORM.INV", "SyvoRiaFunctionNameStringId.LogNormInv"),
                            GetFormulaItem("MAX", "SyvoRiaFunctionNameStringId.Max"),
                            GetFormulaItem("MAXA", "SyvoRiaFunctionNameStringId.MaxA"),
                            GetFormulaItem("MEDIAN", "SyvoRiaFunctionNameStringId.Median"),
                            GetFormulaItem("MIN", "SyvoRiaFunctionNameStringId.Min"),
                            GetFormulaItem("MINA", "SyvoRiaFunctionNameStringId.MinA"),
                            GetFormulaItem("MODE.MULT", "SyvoRiaFunctionNameStringId.ModeMult"),
                            GetFormulaItem("MODE.SNGL", "SyvoRiaFunctionNameStringId.ModeSngl"),
                            GetFormulaItem("NEGBINOM.DIST", "SyvoRiaFunctionNameStringId.NegbinomDotDist"),
                            GetFormulaItem("NORM.DIST", "SyvoRiaFunctionNameStringId.NormDist"),
                            GetFormulaItem("NORM.INV", "SyvoRiaFunctionNameStringId.NormInv"),
                            GetFormulaItem("NORM.S.DIST", "SyvoRiaFunctionNameStringId.NormSDist"),
                            GetFormulaItem("NORM.S.INV", "SyvoRiaFunctionNameStringId.NormSInv"),
                            GetFormulaItem("PEARSON", "SyvoRiaFunctionNameStringId.Pearson"),
                            GetFormulaItem("PERMUTATIONA", "SyvoRiaFunctionNameStringId.Permutationa"),
                            GetFormulaItem("PHI", "SyvoRiaFunctionNameStringId.Phi"),
                            GetFormulaItem("PERCENTILE.EXC", "SyvoRiaFunctionNameStringId.PercentileExc"),
                            GetFormulaItem("PERCENTILE.INC", "SyvoRiaFunctionNameStringId.PercentileInc"),
                            GetFormulaItem("PERCENTRANK.EXC", "SyvoRiaFunctionNameStringId.PercentRankExc"),
                            GetFormulaItem("PERCENTRANK.INC", "SyvoRiaFunctionNameStringId.PercentRankInc"),
                            GetFormulaItem("PERMUT", "SyvoRiaFunctionNameStringId.Permut"),
                            GetFormulaItem("POISSON.DIST", "SyvoRiaFunctionNameStringId.PoissonDotDist"),
                            GetFormulaItem("PROB", "SyvoRiaFunctionNameStringId.Prob"),
                            GetFormulaItem("QUARTILE.EXC", "SyvoRiaFunctionNameStringId.QuartileExc"),
                            GetFormulaItem("QUARTILE.INC", "SyvoRiaFunctionNameStringId.QuartileInc"),
                            GetFormulaItem("RANK.AVG", "SyvoRiaFunctionNameStringId.RankDotAvg"),
                            GetFormulaItem("RANK.EQ", "SyvoRiaFunctionNameStringId.RankDotEq"),
                            GetFormulaItem("RSQ", "SyvoRiaFunctionNameStringId.Rsq"),
                            GetFormulaItem("SKEW", "SyvoRiaFunctionNameStringId.Skew"),
                            GetFormulaItem("SKEW.P", "SyvoRiaFunctionNameStringId.SkewP"),
                            GetFormulaItem("SLOPE", "SyvoRiaFunctionNameStringId.Slope"),
                            GetFormulaItem("SMALL", "SyvoRiaFunctionNameStringId.Small"),
                            GetFormulaItem("STANDARDIZE", "SyvoRiaFunctionNameStringId.Standardize"),
                            GetFormulaItem("STDEV.P", "SyvoRiaFunctionNameStringId.StDevDotP"),
                            GetFormulaItem("STDEV.S", "SyvoRiaFunctionNameStringId.StDevDotS"),
                            GetFormulaItem("STDEVA", "SyvoRiaFunctionNameStringId.StDevA"),
                            GetFormulaItem("STDEVPA", "SyvoRiaFunctionNameStringId.StDevPA"),
                            GetFormulaItem("STEYX", "SyvoRiaFunctionNameStringId.StEYX"),
                            GetFormulaItem("T.DIST", "SyvoRiaFunctionNameStringId.TDotDist"),
                            GetFormulaItem("T.DIST.2T", "SyvoRiaFunctionNameStringId.TDotDistDot2t"),
                            GetFormulaItem("T.DIST.RT", "SyvoRiaFunctionNameStringId.TDotDistDotTt"),
                            GetFormulaItem("T.INV", "SyvoRiaFunctionNameStringId.TDotInv"),
                            GetFormulaItem("T.INV.2T", "SyvoRiaFunctionNameStringId.TDotInvDot2t"),
                            GetFormulaItem("TREND", "SyvoRiaFunctionNameStringId.Trend"),
                            GetFormulaItem("TRIMMEAN", "SyvoRiaFunctionNameStringId.Trimmean"),
                            GetFormulaItem("T.TEST", "SyvoRiaFunctionNameStringId.TDotTest"),
                            GetFormulaItem("VAR.P", "SyvoRiaFunctionNameStringId.VarDotP"),
                            GetFormulaItem("VAR.S", "SyvoRiaFunctionNameStringId.VarDotS"),
                            GetFormulaItem("VARA", "SyvoRiaFunctionNameStringId.VarA"),
                            GetFormulaItem("VARPA", "SyvoRiaFunctionNameStringId.VarPA"),
                            GetFormulaItem("WEIBULL.DIST", "SyvoRiaFunctionNameStringId.WeibullDotDist"),
                            GetFormulaItem("Z.TEST", "SyvoRiaFunctionNameStringId.ZDotTest")
                        }
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsEngineeringCommandGroup",
                        Icon = GetIconName(SpreadsheetCommandId.FunctionsEngineeringCommandGroup),
                        Items = new Collection<RibbonMenuSubItemInfo>() {
                            GetFormulaItem("BESSELI", "SyvoRiaFunctionNameStringId.BesselI"),
                            GetFormulaItem("BESSELJ", "SyvoRiaFunctionNameStringId.BesselJ"),
                            GetFormulaItem("BESSELK", "SyvoRiaFunctionNameStringId.BesselK"),
                            GetFormulaItem("BESSELY", "SyvoRiaFunctionNameStringId.BesselY"),
                            GetFormulaItem("BIN2DEC", "SyvoRiaFunctionNameStringId.Bin2Dec"),
                            GetFormulaItem("BIN2HEX", "SyvoRiaFunctionNameStringId.Bin2Hex"),
                            GetFormulaItem("BIN2OCT", "SyvoRiaFunctionNameStringId.Bin2Oct"),
                            GetFormulaItem("BITAND", "SyvoRiaFunctionNameStringId.BitAnd"),
                            GetFormulaItem("BITLSHIFT", "SyvoRiaFunctionNameStringId.BitLShift"),
                            GetFormulaItem("BITOR", "SyvoRiaFunctionNameStringId.BitOr"),
                            GetFormulaItem("BITRSHIFT", "SyvoRiaFunctionNameStringId.BitRShift"),
                            GetFormulaItem("BITXOR", "SyvoRiaFunctionNameStringId.BitXor"),
                            GetFormulaItem("COMPLEX", "SyvoRiaFunctionNameStringId.Complex"),
                            GetFormulaItem("CONVERT", "SyvoRiaFunctionNameStringId.Convert"),
                            GetFormulaItem("DEC2BIN", "SyvoRiaFunctionNameStringId.Dec2Bin"),
                            GetFormulaItem("DEC2HEX", "SyvoRiaFunctionNameStringId.Dec2Hex"),
                            GetFormulaItem("DEC2OCT", "SyvoRiaFunctionNameStringId.Dec2Oct"),
                            GetFormulaItem("DELTA", "SyvoRiaFunctionNameStringId.Delta"),
                            GetFormulaItem("ERF", "SyvoRiaFunctionNameStringId.Erf"),
                            GetFormulaItem("ERF.PRECISE", "SyvoRiaFunctionNameStringId.ErfPrecise"),
                            GetFormulaItem("ERFC", "SyvoRiaFunctionNameStringId.Erfc"),
                            GetFormulaItem("ERFC.PRECISE", "SyvoRiaFunctionNameStringId.ErfcPrecise"),
                            GetFormulaItem("GESTEP", "SyvoRiaFunctionNameStringId.Gestep"),
                            GetFormulaItem("HEX2BIN", "SyvoRiaFunctionNameStringId.Hex2Bin"),
                            GetFormulaItem("HEX2DEC", "SyvoRiaFunctionNameStringId.Hex2Dec"),
                            GetFormulaItem("HEX2OCT", "SyvoRiaFunctionNameStringId.Hex2Oct"),
                            GetFormulaItem("IMABS", "SyvoRiaFunctionNameStringId.ImAbs"),
                            GetFormulaItem("IMAGINARY", "SyvoRiaFunctionNameStringId.Imaginary"),
                            GetFormulaItem("IMARGUMENT", "SyvoRiaFunctionNameStringId.ImArgument"),
                            GetFormulaItem("IMCONJUGATE", "SyvoRiaFunctionNameStringId.ImConjugate"),
                            GetFormulaItem("IMCOS", "SyvoRiaFunctionNameStringId.ImCos"),
                            GetFormulaItem("IMCOSH", "SyvoRiaFunctionNameStringId.ImCosH"),
                            GetFormulaItem("IMCOT", "SyvoRiaFunctionNameStringId.ImCot"),
                            GetFormulaItem("IMCSC", "SyvoRiaFunctionNameStringId.ImCsc"),
                            GetFormulaItem("IMCSCH", "SyvoRiaFunctionNameStringId.ImCscH"),
                            GetFormulaItem("IMDIV", "SyvoRiaFunctionNameStringId.ImDiv"),
                            GetFormulaItem("IMEXP", "SyvoRiaFunctionNameStringId.ImExp"),
                            GetFormulaItem("IMLN", "SyvoRiaFunctionNameStringId.ImLn"),
                            GetFormulaItem("IMLOG10", "SyvoRiaFunctionNameStringId.ImLog10"),
                            GetFormulaItem("IMLOG2", "SyvoRiaFunctionNameStringId.ImLog2"),
                            GetFormulaItem("IMPOWER", "SyvoRiaFunctionNameStringId.ImPower"),
                            GetFormulaItem("IMPRODUCT", "SyvoRiaFunctionNameStringId.ImProduct"),
                            GetFormulaItem("IMREAL", "SyvoRiaFunctionNameStringId.ImReal"),
                            GetFormulaItem("IMSEC", "SyvoRiaFunctionNameStringId.ImSec"),
                            GetFormulaItem("IMSECH", "SyvoRiaFunctionNameStringId.ImSecH"),
                            GetFormulaItem("IMSIN", "SyvoRiaFunctionNameStringId.ImSin"),
                            GetFormulaItem("IMSINH", "SyvoRiaFunctionNameStringId.ImSinH"),
                            GetFormulaItem("IMSQRT", "SyvoRiaFunctionNameStringId.ImSqrt"),
                            GetFormulaItem("IMSUB", "SyvoRiaFunctionNameStringId.ImSub"),
                            GetFormulaItem("IMSUM", "SyvoRiaFunctionNameStringId.ImSum"),
                            GetFormulaItem("IMTAN", "SyvoRiaFunctionNameStringId.ImTan"),
                            GetFormulaItem("OCT2BIN", "SyvoRiaFunctionNameStringId.Oct2Bin"),
                            GetFormulaItem("OCT2DEC", "SyvoRiaFunctionNameStringId.Oct2Dec"),
                            GetFormulaItem("OCT2HEX", "SyvoRiaFunctionNameStringId.Oct2Hex")
                        }
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "ASPxSpreadsheetStringId.MessageBox_InformationTitle",
                        Icon = GetIconName(SpreadsheetCommandId.FunctionsInformationCommandGroup),
                        Items = new Collection<RibbonMenuSubItemInfo>() {
                            GetFormulaItem("CELL", "SyvoRiaFunctionNameStringId.Cell"),
                            GetFormulaItem("ERROR.TYPE", "SyvoRiaFunctionNameStringId.ErrorType"),
                            GetFormulaItem("INFO", "SyvoRiaFunctionNameStringId.Info"),
                            GetFormulaItem("ISBLANK", "SyvoRiaFunctionNameStringId.IsBlank"),
                            GetFormulaItem("ISERR", "SyvoRiaFunctionNameStringId.IsErr"),
                            GetFormulaItem("ISERROR", "SyvoRiaFunctionNameStringId.IsError"),
                            GetFormulaItem("ISEVEN", "SyvoRiaFunctionNameStringId.IsEven"),
                            GetFormulaItem("ISFORMULA", "SyvoRiaFunctionNameStringId.IsFormula"),
                            GetFormulaItem("ISLOGICAL", "SyvoRiaFunctionNameStringId.IsLogical"),
                            GetFormulaItem("ISNA", "SyvoRiaFunctionNameStringId.IsNA"),
                            GetFormulaItem("ISNONTEXT", "SyvoRiaFunctionNameStringId.IsNonText"),
                            GetFormulaItem("ISNUMBER", "SyvoRiaFunctionNameStringId.IsNumber"),
                            GetFormulaItem("ISODD", "SyvoRiaFunctionNameStringId.IsOdd"),
                            GetFormulaItem("ISREF", "SyvoRiaFunctionNameStringId.IsRef"),
                            GetFormulaItem("ISTEXT", "SyvoRiaFunctionNameStringId.IsText"),
                            GetFormulaItem("N", "SyvoRiaFunctionNameStringId.N"),
                            GetFormulaItem("NA", "SyvoRiaFunctionNameStringId.NA"),
                            GetFormulaItem("SHEET", "SyvoRiaFunctionNameStringId.Sheet"),
                            GetFormulaItem("SHEETS", "SyvoRiaFunctionNameStringId.Sheets"),
                            GetFormulaItem("TYPE", "SyvoRiaFunctionNameStringId.Type")
                        }
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaStringId.MenuCmd_FunctionsCompatibilityCommandGroup",
                        Icon = GetIconName(SpreadsheetCommandId.FunctionsCompatibilityCommandGroup),
                        Items = new Collection<RibbonMenuSubItemInfo>() {
                            GetFormulaItem("BETADIST", "SyvoRiaFunctionNameStringId.BetaDistCompatibility"),
                            GetFormulaItem("BETAINV", "SyvoRiaFunctionNameStringId.BetaInv"),
                            GetFormulaItem("BINOMDIST", "SyvoRiaFunctionNameStringId.BinomDist"),
                            GetFormulaItem("CHIDIST", "SyvoRiaFunctionNameStringId.ChiDist"),
                            GetFormulaItem("CHIINV", "SyvoRiaFunctionNameStringId.ChiInv"),
                            GetFormulaItem("CHITEST", "SyvoRiaFunctionNameStringId.ChiTest"),
                            GetFormulaItem("CONFIDENCE", "SyvoRiaFunctionNameStringId.Confidence"),
                            GetFormulaItem("COVAR", "SyvoRiaFunctionNameStringId.Covar"),
                            GetFormulaItem("CRITBINOM", "SyvoRiaFunctionNameStringId.CritBinom"),
                            GetFormulaItem("FDIST", "SyvoRiaFunctionNameStringId.FDist"),
                            GetFormulaItem("FINV", "SyvoRiaFunctionNameStringId.FInv"),
                            GetFormulaItem("FTEST", "SyvoRiaFunctionNameStringId.FTest"),
                            GetFormulaItem("GAMMADIST", "SyvoRiaFunctionNameStringId.GammaDist"),
                            GetFormulaItem("GAMMAINV", "SyvoRiaFunctionNameStringId.GammaInv"),
                            GetFormulaItem("HYPGEOMDIST", "SyvoRiaFunctionNameStringId.HypGeomDist"),
                            GetFormulaItem("LOGINV", "SyvoRiaFunctionNameStringId.LogInvCompatibility"),
                            GetFormulaItem("LOGNORMDIST", "SyvoRiaFunctionNameStringId.LogNormDistCompatibility"),
                            GetFormulaItem("MODE", "SyvoRiaFunctionNameStringId.Mode"),
                            GetFormulaItem("NEGBINOMDIST", "SyvoRiaFunctionNameStringId.NegBinomDist"),
                            GetFormulaItem("NORMDIST", "SyvoRiaFunctionNameStringId.NormDistCompatibility"),
                            GetFormulaItem("NORMINV", "SyvoRiaFunctionNameStringId.NormInvCompatibility"),
                            GetFormulaItem("NORMSDIST", "SyvoRiaFunctionNameStringId.NormSDistCompatibility"),
                            GetFormulaItem("NORMSINV", "SyvoRiaFunctionNameStringId.NormSInvCompatibility"),
                            GetFormulaItem("PERCENTILE", "SyvoRiaFunctionNameStringId.Percentile"),
                            GetFormulaItem("PERCENTRANK", "SyvoRiaFunctionNameStringId.PercentRank"),
                            GetFormulaItem("POISSON", "SyvoRiaFunctionNameStringId.Poisson"),
                            GetFormulaItem("QUARTILE", "SyvoRiaFunctionNameStringId.Quartile"),
                            GetFormulaItem("RANK", "SyvoRiaFunctionNameStringId.Rank"),
                            GetFormulaItem("STDEV", "SyvoRiaFunctionNameStringId.StDev"),
                            GetFormulaItem("STDEVP", "SyvoRiaFunctionNameStringId.StDevP"),
                            GetFormulaItem("TDIST", "SyvoRiaFunctionNameStringId.TDist"),
                            GetFormulaItem("TINV", "SyvoRiaFunctionNameStringId.Tinv"),
                            GetFormulaItem("TTEST", "SyvoRiaFunctionNameStringId.TTest"),
                            GetFormulaItem("VAR", "SyvoRiaFunctionNameStringId.Var"),
                            GetFormulaItem("VARP", "SyvoRiaFunctionNameStringId.VarP"),
                            GetFormulaItem("WEIBULL", "SyvoRiaFunctionNameStringId.Weibull"),
                            GetFormulaItem("ZTEST", "SyvoRiaFunctionNameStringId.ZTest")
                        }
                    }
                }
            };
        }
        /// <summary>
        /// Returns a two-level menu whose two leaves are the automatic and manual calculation
        /// modes. The function categories above set an Icon and their own Items; these leaves
        /// instead set a Name, obtained from GetCommandName for their command identifier, and have
        /// no Items. That makes them the selectable entries directly under the menu. BeginGroup is
        /// set to true here; of the methods in this class section, this is the only one that sets
        /// that property explicitly.
        /// </summary>
        public static RibbonMenuItemInfo GetCalculationOptionsItemInfo() {
            // As in the function menu, each call builds new descriptor instances. The menu's own
            // icon is looked up from the calculation-options command group identifier through
            // GetIconName. Its label key comes from the menu-command key set, while both leaves
            // below take their keys from the function-name key set; the literals are used exactly
            // as written.
            return new RibbonMenuItemInfo() {
                LocalizationId = "SyvoRiaStringId.MenuCmd_CalculationOptionsCommandGroup",
                Icon = GetIconName(SpreadsheetCommandId.FormulasCalculationOptionsCommandGroup),
                BeginGroup = true,
                Items = new Collection<RibbonMenuSubItemInfo>() {
                    new RibbonMenuSubItemInfo() {
                        // Automatic mode is added first and manual second, and the Collection
                        // keeps that order. Nothing in this descriptor links the two entries to
                        // each other. Each is tied only to its own SpreadsheetCommandId member
                        // through GetCommandName, so swapping or renaming one entry does not
                        // affect the other.
                        LocalizationId = "SyvoRiaFunctionNameStringId.AutoCalcMode",
                        Name = GetCommandName(SpreadsheetCommandId.FormulasCalculationModeAutomatic)
                    },
                    new RibbonMenuSubItemInfo() {
                        LocalizationId = "SyvoRiaFunctionNameStringId.ManualCalcMode",
                        Name = GetCommandName(SpreadsheetCommandId.FormulasCalculationModeManual)
                    }
                }
            };
        }
        /// <summary>
        /// Delegates the whole button to GetRibbonButtonItem, passing the calculate-now key and the
        /// FormulasCalculateNow identifier. All six button getters in this class section pass false
        /// for both trailing flags. The buttons therefore differ only in the key and the command
        /// identifier each one supplies.
        /// </summary>
        public static RibbonButtonItemInfo GetCalculateNowItemInfo() {
            // The key and the command identifier are independent arguments. Changing one without
            // the other leaves the button's label and its command out of step. The compiler cannot
            // catch that mismatch, because the key is only a string.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_CalculateNow", SpreadsheetCommandId.FormulasCalculateNow, false, false);
        }
        /// <summary>
        /// Has the same shape as GetCalculateNowItemInfo but is bound to FormulasCalculateSheet and
        /// its own key. The two recalculation buttons differ in nothing else.
        /// </summary>
        public static RibbonButtonItemInfo GetCalculateSheetItemInfo() {
            // Returns whatever GetRibbonButtonItem produces without any further change. Whether
            // the result is a new object on each call is decided inside that helper, not here.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_CalculateSheet", SpreadsheetCommandId.FormulasCalculateSheet, false, false);
        }
        #region Sort
        /// <summary>
        /// Sort-ascending button. The label key passed is the pivot sort-ascending entry, while the
        /// command is DataSortAscending. The label and the command are looked up independently: one
        /// through the string key, the other through the enum identifier.
        /// </summary>
        public static RibbonButtonItemInfo GetSortAscendingItemInfo() {
            // The two flags are passed positionally as literals. Two bool arguments can trade
            // places without any compiler error, so if GetRibbonButtonItem's parameter order ever
            // changes, every one of these calls has to be checked again.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_PivotSortAscending", SpreadsheetCommandId.DataSortAscending, false, false);
        }
        /// <summary>
        /// Mirrors GetSortAscendingItemInfo and differs only in the key and the DataSortDescending
        /// identifier. Keeping the pair next to each other makes it easy to keep their flags
        /// matched.
        /// </summary>
        public static RibbonButtonItemInfo GetSortDescendingItemInfo() {
            // The command identifier is a SpreadsheetCommandId enum member, so unlike the string
            // key it is checked at compile time. A misspelled identifier fails the build; a
            // misspelled key does not.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_PivotSortDescending", SpreadsheetCommandId.DataSortDescending, false, false);
        }
        #endregion
        #region Filter
        /// <summary>
        /// Binds the DataFilterToggle identifier to a label key taken from a caption-group entry
        /// rather than a menu-command entry. Like every other key here, it is passed through
        /// unchanged as a string literal.
        /// </summary>
        public static RibbonButtonItemInfo GetFilterItemInfo() {
            // Uses the same false, false flags as every other button getter here. Any difference
            // in how this button behaves therefore comes only from its identifier and key, not
            // from the flags.
            return GetRibbonButtonItem("SyvoRiaStringId.Caption_GroupMailMergeFiltering", SpreadsheetCommandId.DataFilterToggle, false, false);
        }
        /// <summary>
        /// Builds the clear-filter button with DataFilterClear. It shares nothing with
        /// GetFilterItemInfo beyond the helper it calls, so a caller can use either method without
        /// the other.
        /// </summary>
        public static RibbonButtonItemInfo GetClearFilterItemInfo() {
            // The key and DataFilterClear travel together into GetRibbonButtonItem. If a different
            // command is substituted here, its matching key must be changed as well, or the label
            // will stop describing the action.
            return GetRibbonButtonItem("SyvoRiaStringId.MenuCmd_DataFilterClear", SpreadsheetCommandId.DataFilterClear, false, false);
        }
        #endregion
    }
}
