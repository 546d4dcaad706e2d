using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;

namespace Infragistics.UltraChart.Data.Series
{
	/// <summary>
	/// Summary description for XYDataPointCollection.
	/// </summary>
	public class XYDataPointCollection : DataPointCollection
	{
        #region Constructor

        /// <summary>
        /// XYDataPointCollection Constructor
        /// </summary>
        public XYDataPointCollection() : this( null )
        {
        }

        /// <summary>
        /// XYDataPointCollection Constructor
        /// </summary>
        public XYDataPointCollection( IChartComponent component ) : base( component )
        {
        }

        #endregion

        /// <summary>
        /// Indexer for the XYDataPoint class
        /// </summary>
        public XYDataPoint this[ int index ]
        {
            get
            {
                // Returns null, not an exception, when the stored item is not an XYDataPoint.
                return this.List[ index ] as XYDataPoint;
            }

            set
            {
                // Writes straight into the list without going through AddPoint.
                this.List[ index ] = value;
            }
        }


        /// <summary>
        /// Adds a XYDataPoint to the XYDataPointCollection
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public int Add( XYDataPoint point )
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
        public XYDataPointCollection Clone()
        {
            // The copy has no chart component attached.
            XYDataPointCollection collection = new XYDataPointCollection();
            // Points are cloned one by one, so the copy shares no point instances with this
            // collection.
            for ( int i = 0; i < this.Count; i++ )
                collection.Add( this[i].Clone() );
            return collection;
        }

        /// <summary>
        /// Adds a new default XYDataPoint object to the collection
        /// </summary>
        /// <returns></returns>
        protected override object OnAddNew()
        {
            // Adds a default point and returns that same instance by its index.
            return this[ this.Add( new XYDataPoint( ) ) ];
        }
	}
}
