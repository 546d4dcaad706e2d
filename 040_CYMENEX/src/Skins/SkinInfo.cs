/*
 * Carries the hit-test and sample-painting data for one skin element.
 */
using System.Drawing;
using CYMENEX.Skins.Info;

namespace CYMENEX.Skins {
	public class SkinInfo {
		/// <summary>
		/// Defaults to the Editors product and an empty, non-null element name.
		/// </summary>
		public SkinInfo() { 
			productId = SkinProductId.Editors;
			elementName = string.Empty;
			SkinCounters.SkinInfoCounter++;
		}
		Point location;
		Rectangle elementBounds;
		object hitInfo;
		SkinProductId productId;

		#region Internal properties
		SkinElementInfo sampleInfo;
		public SkinElementInfo SampleInfo { 
			get { return sampleInfo; }
			set { sampleInfo = value; }
		}
		SkinElementPainter samplePainter;
		public SkinElementPainter SamplePainter { 
			get { return samplePainter; }
			set { samplePainter = value; }
		}
		public Rectangle ElementBounds { 
			get { return elementBounds; }
			set { elementBounds = value; }
		}
		public Point Location { 
			get { return location; } 
			set { location = value; }
		} 
		public object HitInfo { 
			get { return hitInfo; }
			set { hitInfo = value; }
		}
		string elementName;
		public SkinProductId ProductId { 
			get { return productId; }
			set { productId = value; }
		}
		public string ElementName { 
			get { return elementName; }
			set { elementName = value; }
		}
		#endregion

	}
}
