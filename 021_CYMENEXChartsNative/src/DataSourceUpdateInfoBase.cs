/*
 * Carries one data-source change notice: the sender, the update type, the start index and the item
 * count, of which only Index can change after construction.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public class DataSourceUpdateInfoBase<TSender>
    {
        readonly int count;
        readonly TSender sender;
        readonly ChartDataSourceUpdateType type;
        public TSender Sender { get { return sender; } }
        public ChartDataSourceUpdateType Type { get { return type; } }
        public int Count { get { return count; } }
        public int Index { get; set; }
        public DataSourceUpdateInfoBase(TSender sender, ChartDataSourceUpdateType type, int index, int count)
        {
            this.sender = sender;
            this.type = type;
            Index = index;
            this.count = count;
        }
    }
}
