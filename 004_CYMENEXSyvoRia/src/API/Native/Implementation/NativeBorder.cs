/*
 * Exposes one side of a cell border as a color and a line style. The side is chosen by BorderType,
 * and the values are read either from the plain border info or from the actual border info. Both
 * classes map each known border type to the matching property. Any type not listed in the switch
 * falls through to the vertical values. A diagonal has one color but two line styles, chosen by
 * DiagonalBorderType. Writes do not touch the info objects directly; they go through SetColor and
 * SetLineStyle on the shared base.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    #region NativeBorder

    /// <summary>
    /// Reads the border's own values from ReadOnlyBorderInfo on the base.
    /// </summary>
    internal class NativeBorder : NativeBorderBase
    {
        public NativeBorder(IBorderPropertiesAccessor formatAccessor, NativeBorderType borderType)
            : base(formatAccessor, borderType)
        {
        }
        /// <summary>
        /// This overload also records which diagonal, up or down, the wrapper stands for; LineStyle
        /// uses it for the Diagonal type.
        /// </summary>
        public NativeBorder(IBorderPropertiesAccessor formatAccessor, NativeBorderType borderType, DiagonalBorderType diagonalBorderType)
            : base(formatAccessor, borderType, diagonalBorderType)
        {
        }

        public override System.Drawing.Color Color
        {
            get
            {
                // The border types listed here each map to their own property; whatever remains,
                // such as inside vertical, is served by the default case.
                switch (BorderType)
                {
                    case NativeBorderType.Bottom:
                        return ReadOnlyBorderInfo.BottomColor;
                    // Up and down diagonals share one DiagonalColor, so DiagonalBorderType does
                    // not matter for color.
                    case NativeBorderType.Diagonal:
                        return ReadOnlyBorderInfo.DiagonalColor;
                    case NativeBorderType.InsideHorizontal:
                        return ReadOnlyBorderInfo.HorizontalColor;
                    case NativeBorderType.Left:
                        return ReadOnlyBorderInfo.LeftColor;
                    case NativeBorderType.Right:
                        return ReadOnlyBorderInfo.RightColor;
                    case NativeBorderType.Top:
                        return ReadOnlyBorderInfo.TopColor;
                    default:
                        return ReadOnlyBorderInfo.VerticalColor;
                }
            }
            // The setter does not branch on BorderType here; that choice belongs to SetColor on
            // the base.
            set
            {
                SetColor(value);
            }
        }


        public override  CYMENEX.Spreadsheet.BorderLineStyle LineStyle
        {
            get
            {
                switch (BorderType)
                {
                    case NativeBorderType.Bottom:
                        return ReadOnlyBorderInfo.BottomLineStyle;
                    case NativeBorderType.Diagonal:
                        // Up and UpAndDown both read the up style, and any other diagonal value
                        // reads the down style. For UpAndDown, the getter therefore reports only
                        // the up line.
                        if (DiagonalBorderType == DiagonalBorderType.Up || DiagonalBorderType ==
                            DiagonalBorderType.UpAndDown)
                            return ReadOnlyBorderInfo.DiagonalUpLineStyle;
                        return ReadOnlyBorderInfo.DiagonalDownLineStyle;
                    case NativeBorderType.InsideHorizontal:
                        return ReadOnlyBorderInfo.HorizontalLineStyle;
                    case NativeBorderType.Left:
                        return ReadOnlyBorderInfo.LeftLineStyle;
                    case NativeBorderType.Right:
                        return ReadOnlyBorderInfo.RightLineStyle;
                    case NativeBorderType.Top:
                        return ReadOnlyBorderInfo.TopLineStyle;
                    default:
                        return ReadOnlyBorderInfo.VerticalLineStyle;
                }
            }
            // As with Color, picking the side to write is left to the base SetLineStyle.
            set
            {
                SetLineStyle(value);
            }
        }
    }

    #endregion

    #region NativeActualBorder

    /// <summary>
    /// Like NativeBorder, but reads the values in effect for the cell from the actual border info
    /// rather than from the format's own border info. Writes still go through the base setters.
    /// </summary>
    internal class NativeActualBorder : NativeBorderBase
    {
        /// <summary>
        /// The readOnlyActualBorderInfo argument is not stored. Reads fetch the actual info through
        /// the accessor every time instead.
        /// </summary>
        public NativeActualBorder(BorderActualPropertiesAccessor formatAccessor,
            IActualBorderInfo readOnlyActualBorderInfo,
            NativeBorderType borderType)
            : base(formatAccessor, borderType)
        {
        }

        /// <summary>
        /// Casts the stored accessor back to the type the constructor requires, then asks it for
        /// the actual border info on each access, so every read reflects the accessor's current
        /// read-only format.
        /// </summary>
        IActualBorderInfo ReadOnlyActualBorderInfo
        {
            get
            {
                var formatAccessor = (BorderActualPropertiesAccessor)FormatAccessor;
                return formatAccessor.ReadOnlyActualBorderInfo;
            }
        }

        public override System.Drawing.Color Color  
        {
            get
            {
                // Uses the same mapping as NativeBorder.Color, with every unlisted type reading
                // VerticalColor.
                switch (BorderType)
                {
                    case NativeBorderType.Bottom:
                        return ReadOnlyActualBorderInfo.BottomColor;
                    case NativeBorderType.Diagonal:
                        return ReadOnlyActualBorderInfo.DiagonalColor;
                    case NativeBorderType.InsideHorizontal:
                        return ReadOnlyActualBorderInfo.HorizontalColor;
                    case NativeBorderType.Left:
                        return ReadOnlyActualBorderInfo.LeftColor;
                    case NativeBorderType.Right:
                        return ReadOnlyActualBorderInfo.RightColor;
                    case NativeBorderType.Top:
                        return ReadOnlyActualBorderInfo.TopColor;
                    default:
                        return ReadOnlyActualBorderInfo.VerticalColor;
                }
            }
            set
            {
                SetColor(value);
            }
        }

        public override CYMENEX.Spreadsheet.BorderLineStyle LineStyle 
        {
            get
            {
                switch (BorderType)
                {
                    case NativeBorderType.Bottom:
                        return ReadOnlyActualBorderInfo.BottomLineStyle;
                    // Uses the same diagonal rule as NativeBorder: Up or UpAndDown reads the up
                    // style, anything else reads the down style.
                    case NativeBorderType.Diagonal:
                        if (DiagonalBorderType == DiagonalBorderType.Up || DiagonalBorderType ==
                            DiagonalBorderType.UpAndDown)
                            return ReadOnlyActualBorderInfo.DiagonalUpLineStyle;
                        return ReadOnlyActualBorderInfo.DiagonalDownLineStyle;
                    case NativeBorderType.InsideHorizontal:
                        return ReadOnlyActualBorderInfo.HorizontalLineStyle;
                    case NativeBorderType.Left:
                        return ReadOnlyActualBorderInfo.LeftLineStyle;
                    case NativeBorderType.Right:
                        return ReadOnlyActualBorderInfo.RightLineStyle;
                    case NativeBorderType.Top:
                        return ReadOnlyActualBorderInfo.TopLineStyle;
                    default:
                        return ReadOnlyActualBorderInfo.VerticalLineStyle;
                }
            }
            set
            {
                SetLineStyle(value);
            }
        }
    }

    #endregion
}
