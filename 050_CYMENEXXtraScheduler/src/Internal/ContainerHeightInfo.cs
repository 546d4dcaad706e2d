/*
 * Pairs a container index with its fixed content height and an adjustable actual height, and
 * reports how much of the actual height the content leaves unused.
 */
using System;

namespace CYMENEX.XtraScheduler.Internal {
    internal class ContainerHeightInfo {
        readonly int contentHeight;
        int actualHeight;
        readonly int containerIndex;

        public ContainerHeightInfo(int containerIndex, int actualHeight, int contentHeight) {
            this.containerIndex = containerIndex;
            this.actualHeight = actualHeight;
            this.contentHeight = contentHeight;
        }



        public int ContainerIndex => containerIndex;
        public int ContentHeight => contentHeight;
        public int ActualHeight {
            get => actualHeight;
            set => actualHeight = value;
        }


        /// <summary>
        /// Clamped at zero: actual 80 with content 55 gives 25, while actual 40 with content 55
        /// gives 0 rather than -15.
        /// </summary>
        public int AvailableSpace { get { return Math.Max(0, ActualHeight - ContentHeight); } }
    }
}
