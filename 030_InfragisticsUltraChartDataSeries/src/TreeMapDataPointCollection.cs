using System;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Win.UltraWinChart;


using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;

namespace Infragistics.UltraChart.Data.Series
{
	/// <summary>
	/// Summary description for TreeMapDataPointCollection.
	/// </summary>
	public class TreeMapDataPointCollection : DataPointCollection
	{
        #region ValueComparer Internal class

        /// <summary>
        /// Represents the internal class of value comparer.
        /// </summary>
        internal class ValueComparer : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Orders tree map points by SizeValue, ascending. A null or non-TreeMapDataPoint item
            /// compares equal to anything, so such items have no defined place in the sorted order.
            /// </summary>
            int IComparer.Compare(object a, object b)
            {
                TreeMapDataPoint point1 = a as TreeMapDataPoint;
                TreeMapDataPoint point2 = b as TreeMapDataPoint;
                // Catches the same reference and also two nulls before any member is read.
                if (point1 == point2)
                    return 0;
                if (point1 != null && point2 != null)
                    return point1.SizeValue.CompareTo( point2.SizeValue);
                return 0;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Returns the point array
        /// </summary>
        /// <returns></returns>
        public virtual TreeMapDataPoint[] ToArray()
        {
            // The array is sized from Count at the time of the call, so points added later are not
            // in it.
            TreeMapDataPoint[] points = new TreeMapDataPoint[this.Count];
            CopyTo( points, 0 );
            return points;
        }

        /// <summary>
        /// Add a collection of TreeMapDataPoint objects.
        /// </summary>
        /// <param name="points">An array of TreeMapDataPoint objects</param>
        public virtual void AddRange( TreeMapDataPoint[] points )
        {
            // A null array throws here. Each point goes through Add, so it is registered the same
            // way as a single add.
            foreach ( TreeMapDataPoint point in points )
                this.Add( point );
        }
        /// <summary>
        /// Determines if the specified point is already in the collection.
        /// </summary>
        /// <param name="point">A TreeMapDataPoint object.</param>
        /// <returns>True if the point is already in the collection or false otherwise.</returns>
		public virtual bool Contains( TreeMapDataPoint point )
        {
            // Uses the list's own equality, which for points without an equality override means
            // the same reference.
            return this.List.Contains( point );
        }

        #region Constructor

        /// <summary>
        /// TreeMapDataPointCollection Constructor
        /// </summary>
        public TreeMapDataPointCollection() : this( null )
        {
        }

        /// <summary>
        /// TreeMapDataPointCollection Constructor
        /// </summary>
        public TreeMapDataPointCollection( IChartComponent chartComponent ) : base ( chartComponent )
        {
        }

        #endregion


        /// <summary>
        /// Indexer for the TreeMapDataPoint class
        /// </summary>
        public TreeMapDataPoint this[int index]
        {
            get
            {
                // Returns null, not an exception, when the stored item is not a TreeMapDataPoint.
                return this.List[index] as TreeMapDataPoint;
            }

            set
            {
                // Writes straight into the list without going through AddPoint.
                this.List[index] = value;
            }
        }

        /// <summary>
        /// Adds a TreeMapDataPoint to the TreeMapDataPointCollection
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public int Add(TreeMapDataPoint point)
        {
            // Returns the index the point was stored at. OnAddNew relies on that index to read the
            // point back.
            return this.AddPoint(point);
        }

        #region Clone

        /// <summary>
        /// Not Used to clone type.
        /// </summary>
        /// <returns></returns>
        protected override DataPointCollection OnClone()
        {
            // Routes the base clone hook to the typed Clone below.
            return this.Clone();
        }
		#endregion
	
        /// <summary>
        /// Clones the collection and its contained objects
        /// </summary>
        /// <returns></returns>
        public TreeMapDataPointCollection Clone()
        {
            // The copy is built with no chart component. The caller must attach one if it needs
            // invalidation.
            TreeMapDataPointCollection collection = new TreeMapDataPointCollection();

            // Each point is cloned, so edits to the copy's points leave this collection's points
            // unchanged.
            for (int i = 0; i < this.Count; i++)
                collection.Add(this[i].Clone());

            return collection;
        }

        /// <summary>
        /// Adds a new default TreeMapDataPoint object to the collection
        /// </summary>
        /// <returns></returns>
        protected override object OnAddNew()
        {
            // Adds a default point and hands back the same instance through its returned index.
            return this[ this.Add( new TreeMapDataPoint() ) ];
        }

        /// <summary>
        /// Sorts the list against the value
        /// </summary>
        public virtual void Sort( )
        {
            // ArrayList.Sort is not stable, so points with equal SizeValue may change their
            // relative order.
            this.List.Sort( new ValueComparer( ) );
        }

        /// <summary>
        /// Reverses the list
        /// </summary>
        public virtual void Reverse( )
        {
            // Calling this after Sort gives descending size order.
            this.List.Reverse( );
        }
    }
}
