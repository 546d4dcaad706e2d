/*
 * Supplies four fixed page margin presets, each as a new PageMargins in twips. At 1440 twips per
 * inch, 567 twips are close to one centimetre, which the trailing notes use. The presets differ
 * only in their constants; each getter builds a fresh object, so changing one result affects no
 * other caller.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Internal
{
    #region PageMarginsProvider
    public static class PageMarginsProvider
    {
        #region normal margins
        /// <summary>
        /// 1700 twips is about 1.18 inches, about 3 cm; 1133 rounds down from two centimetres.
        /// </summary>
        const int normalSectionMarginsLeft = 1700;// 3 cm
        const int normalSectionMarginsTop = 1133;// 2 cm
        const int normalSectionMarginsBottom = 1133;// 2 cm
        const int normalSectionMarginsRight = 850;// 1.5 cm
        #endregion
        #region narrow margins
        /// <summary>
        /// 720 twips is half an inch on every side.
        /// </summary>
        const int narrowSectionMarginsLeft = 720;// 1.27 cm
        const int narrowSectionMarginsTop = 720;// 1.27 cm
        const int narrowSectionMarginsBottom = 720;// 1.27 cm
        const int narrowSectionMarginsRight = 720;// 1.27 cm
        #endregion
        #region moderate margins
        /// <summary>
        /// Three quarters of an inch left and right, one inch top and bottom.
        /// </summary>
        const int moderateSectionMarginsLeft = 1080;// 1.91 cm
        const int moderateSectionMarginsTop = 1440;// 2.54 cm
        const int moderateSectionMarginsBottom = 1440;// 2.54 cm
        const int moderateSectionMarginsRight = 1080;// 1.91 cm
        #endregion
        #region wide margins
        /// <summary>
        /// Two inches left and right, one inch top and bottom.
        /// </summary>
        const int wideSectionMarginsLeft = 2880;// 5.08 cm
        const int wideSectionMarginsTop = 1440;// 2.54 cm
        const int wideSectionMarginsBottom = 1440;// 2.54 cm
        const int wideSectionMarginsRight = 2880;// 5.08 cm
        #endregion

        /// <summary>
        /// This is the only preset whose left and right margins differ.
        /// </summary>
        public static PageMargins GetNormalMarginsInTwips() {
            return new PageMargins {
                Left = normalSectionMarginsLeft,
                Top = normalSectionMarginsTop,
                Bottom = normalSectionMarginsBottom,
                Right = normalSectionMarginsRight
            };
        }
        public static PageMargins GetNarrowMarginsInTwips() {
            return new PageMargins {
                Left = narrowSectionMarginsLeft,
                Top = narrowSectionMarginsTop,
                Bottom = narrowSectionMarginsBottom,
                Right = narrowSectionMarginsRight
            };
        }
        public static PageMargins GetModerateMarginsInTwips() {
            return new PageMargins {
                Left = moderateSectionMarginsLeft,
                Top = moderateSectionMarginsTop,
                Bottom = moderateSectionMarginsBottom,
                Right = moderateSectionMarginsRight
            };
        }
        public static PageMargins GetWideMarginsInTwips() {
            return new PageMargins {
                Left = wideSectionMarginsLeft,
                Top = wideSectionMarginsTop,
                Bottom = wideSectionMarginsBottom,
                Right = wideSectionMarginsRight
            };
        }
    }
    #endregion
}
