/*
 * Holds the arguments of one recorded path command as mutable properties: its type, up to four
 * points, a rectangle, font and text settings, a matrix, an integer style, a format and a float
 * value. Clone copies all fourteen properties into a new instance.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// 記錄每一個 DirectXPath 的指令的資訊
    /// </summary>
    public class DxPathCommandInfo
    {
        /// <summary>
        /// 是否開啟線段的端點為圓弧引述
        /// </summary>
        public bool OpenPoint { get; set; }


        /// <summary>
        /// 線段的類型 (移動到, 連接到)
        /// </summary>
        public DxPathCommandType Type { get; set; }

        /// <summary>
        /// 存放 貝茲曲線, 橢圓, 圓的移動來源,或控制點
        /// </summary>
        public PointF Point1 { get; set; }

        /// <summary>
        /// 存放 貝茲曲線,橢圓,圓的目的地, 或控制點
        /// </summary>
        public PointF Point2 { get; set; }

        public PointF Point3 { get; set; }
        public PointF Point4 { get; set; }

        public RectangleF Rect { get; set; }


        public FontFamily FontFamily { get; set; }

        public float EmSize { get; set; }


        public DxMatrix Matrix { get; set; }

        public int Style { get; set; }

        public StringFormatInfo Format { get; set; }

        public string Text { get; set; }

        public float Value { get; set; }

        /// <summary>
        /// Reassigning a property on the returned copy leaves the source command unchanged.
        /// </summary>
        public DxPathCommandInfo Clone()
        {
            // PointF and RectangleF are structs and are copied by value, but FontFamily is a
            // reference type, so the clone shares the same FontFamily object as the source.
            return new DxPathCommandInfo()
            {
                OpenPoint = OpenPoint,
                Type = Type,
                Point1 = Point1,
                Point2 = Point2,
                Point3 = Point3,
                Point4 = Point4,
                Rect = Rect,
                FontFamily = FontFamily,
                EmSize = EmSize,
                Matrix = Matrix,
                Style = Style,
                Format = Format,
                Text = Text,
                Value = Value,
            };
        }
    }

}
