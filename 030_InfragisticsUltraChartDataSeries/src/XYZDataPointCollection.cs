using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Data.Series
{
	/// <summary>
	/// Summary description for XYZDataPointCollection.
	/// </summary>
	public class XYZDataPointCollection : DataPointCollection
	{
        #region Constructor

        /// <summary>
        /// XYZDataPointCollection Constructor
        /// </summary>
        public XYZDataPointCollection() : this( null )
        {
        }

        /// <summary>
        /// XYZDataPointCollection Constructor
        /// </summary>
        public XYZDataPointCollection( IChartComponent component ) : base( component )
        {
        }

        #endregion

        /// <summary>
        /// Indexer for the XYZDataPoint class
        /// </summary>
        public XYZDataPoint this[ int index ]
        {
            get
            {
                // Returns null when the stored item is not an XYZDataPoint.
                return this.List[ index ] as XYZDataPoint;
            }

            set
            {
                // Writes straight into the list without going through AddPoint.
                this.List[ index ] = value;
            }
        }

        /// <summary>
        /// Adds a XYZDataPoint to the XYZDataPointCollection
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public int Add( XYZDataPoint point )
        {
            // Returns the index the point was stored at. OnAddNew relies on it.
            return this.AddPoint( point );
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
        public XYZDataPointCollection Clone()
        {
            // The copy has no chart component attached.
            XYZDataPointCollection collection = new XYZDataPointCollection();
            for ( int i = 0; i < this.Count; i++ )
                collection.Add( ( (ICloneable)this[i] ).Clone() as XYZDataPoint );
            return collection;
        }

        /// <summary>
        /// Adds a new default XYZDataPoint object to the collection
        /// </summary>
        /// <returns></returns>
        protected override object OnAddNew()
        {
            // Adds a default point and returns that same instance by its index.
            return this[ this.Add( new XYZDataPoint( ) ) ];
        }
	}
}
