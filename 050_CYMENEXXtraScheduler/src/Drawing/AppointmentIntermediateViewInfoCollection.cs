/*
 * Collects the intermediate view infos of appointments for one resource and time interval, and the
 * base collection rejects duplicate items. Explicit interface members expose the same items under
 * the core and layout interfaces. When adding or removing, they cast core items down to
 * AppointmentIntermediateViewInfo. Sorting wraps an appointment comparer in
 * AppointmentIntermediateViewInfoComparer. The collection also carries a list of grouped view info
 * collections and a ManualResetEventSlim signal, and only the resource-and-interval constructor
 * creates either of them.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Localization;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CYMENEX.XtraScheduler.Drawing
{
    #region AppointmentIntermediateViewInfoCollection
    public class AppointmentIntermediateViewInfoCollection : DXCollection<AppointmentIntermediateViewInfo>, IAppointmentIntermediateViewInfoCoreCollection, IAppointmentIntermediateLayoutViewInfoCoreCollection
    {
        Resource resource;
        TimeInterval interval;
        List<IAppointmentIntermediateLayoutViewInfoCoreCollection> groupedViewInfos;
        /// <summary>
        /// Exposed through Signal so callers can wait on it or set it. Nothing in this class sets
        /// or resets it.
        /// </summary>
        ManualResetEventSlim signal;
        
        public AppointmentIntermediateViewInfoCollection(Resource resource, TimeInterval interval) :
            base(DXCollectionUniquenessProviderType.PreventDuplicates)
        {
            this.resource = resource;
            this.interval = interval;
            this.groupedViewInfos = new List<IAppointmentIntermediateLayoutViewInfoCoreCollection>();
            this.signal = new ManualResetEventSlim();
        }
        /// <summary>
        /// Leaves resource, interval, the grouped list and the signal null. SetResourceAndInterval
        /// can supply the first two later, but GroupedViewInfos and Signal stay null for instances
        /// built this way.
        /// </summary>
        public AppointmentIntermediateViewInfoCollection() : base(DXCollectionUniquenessProviderType.PreventDuplicates)
        {
        }
        /// <summary>
        /// Starts null under both constructors until a caller assigns it.
        /// </summary>
        public double[] MaxIndexPositionByCells { get; set; }

        public void SetResourceAndInterval(Resource resource, TimeInterval interval)
        {
            this.resource = resource;
            this.interval = interval;
        }
        #region IAppointmentViewInfoCollection Members

        AppointmentIntermediateViewInfoCore IAppointmentIntermediateViewInfoCoreCollection.this[int index]
        {
            get { return this[index]; }
        }

        bool IAppointmentIntermediateViewInfoCoreCollection.Remove(AppointmentIntermediateViewInfoCore value)
        {
            // Passing a core item that is not an AppointmentIntermediateViewInfo throws
            // InvalidCastException.
            return Remove((AppointmentIntermediateViewInfo)value);
        }

        int IAppointmentIntermediateViewInfoCoreCollection.Add(AppointmentIntermediateViewInfoCore value)
        {
            // Same cast as in Remove, so an item of another core type throws instead of being
            // added.
            return Add((AppointmentIntermediateViewInfo)value);
        }

        void IAppointmentIntermediateViewInfoCoreCollection.Sort(AppointmentBaseComparer aptComparer)
        {
            // A new comparer is built on each call. The order comes entirely from aptComparer as
            // used by the base comparer.
            Sort(new AppointmentIntermediateViewInfoComparer(aptComparer));
        }
        #endregion

        public Resource Resource
        {
            get
            {
                return this.resource;
            }
        }

        public TimeInterval Interval
        {
            get
            {
                return this.interval;
            }
        }

        public List<IAppointmentIntermediateLayoutViewInfoCoreCollection> GroupedViewInfos { 
            get
            {
                return this.groupedViewInfos;
            }
        }

        public ManualResetEventSlim Signal { 
            get
            {
                return this.signal;
            }
        }

        IAppointmentIntermediateLayoutViewInfo IAppointmentIntermediateLayoutViewInfoCoreCollection.this[int index] 
        { 
            get
            {
                return this[index];
            }
        }
    }

    #endregion
}
