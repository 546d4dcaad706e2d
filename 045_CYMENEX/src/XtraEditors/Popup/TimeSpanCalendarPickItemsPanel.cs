/*
 * Gives time-span pick panels their own calculator and item info. Each item info gets the
 * increment of the panel's provider, and the calculator leaves item indexes unadjusted.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Popups;
using CYMENEX.Utils.UI.Native;
using CYMENEX.Drawing;
using CYMENEX.XtraEditors.Renders;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Popup
{
    public class TimeSpanCalendarPickItemsPanel : CalendarPickItemsPanel
    {
        /// <summary>
        /// Kept so CreateItemInfo can read the provider's Increment.
        /// </summary>
        private IItemsProvider provider;
        private PickItemsPanelCalculator calculator;

        public TimeSpanCalendarPickItemsPanel(PickItemsContainer container, IItemsProvider provider)
            : base(container, provider)
        {
            this.provider = provider;
        }

        public TimeSpanCalendarPickItemsPanel(PickItemsContainer container, IItemsProvider provider, int index)
            : base(container, provider, index)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Built on first access and cached, so later reads return the same instance.
        /// </summary>
        public new PickItemsPanelCalculator Calculator
        {
            get
            {
                if (calculator == null)
                {
                    calculator = this.CreatePickItemsPanelCalculator();
                }
                return calculator;
            }
        }

        protected override PickItemsPanelCalculator CreatePickItemsPanelCalculator()
        {
            return new TimeSpanPickItemsPanelCalculator(this);
        }

        public new int SelectedItemRealIndex
        {
            get { return base.SelectedItemRealIndex; }
        }

        protected override PickItemInfo CreateItemInfo()
        {
            // The cast throws InvalidCastException unless the provider is a
            // TimeSpanElementsItemsProvider; every new item copies its Increment.
            return new TimeSpanPickItemInfo(this) {Increment = ((TimeSpanElementsItemsProvider) provider).Increment};
        }
    }

    public class TimeSpanPickItemInfo : PickItemInfo
    {
        public TimeSpanPickItemInfo(PickItemsPanel panel)
            : base(panel)
        {
        }


        /// <summary>
        /// Only code in the same assembly can set this, as CreateItemInfo does.
        /// </summary>
        public int Increment { get; internal set; }
    }

    public class TimeSpanPickItemsPanelCalculator : PickItemsPanelCalculator
    {
        public TimeSpanPickItemsPanelCalculator(PickItemsPanel panel)
            : base(panel)
        {
        }

        /// <summary>
        /// Returns any index as given, so a value such as -1 or 100 passes through with no clamping
        /// or wrapping here.
        /// </summary>
        public override int CheckIndex(int index)
        {
            return index;
        }
    }
}
