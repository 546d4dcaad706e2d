/*
 * ActiveX content kept as string name/value pairs that reports property-bag persistence. The
 * dictionary passed in is stored as is and not copied.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Model {
	public class PropertyBagActiveXContent : IActiveXContent {
		readonly Dictionary<string, string> properties;
		public PropertyBagActiveXContent(Dictionary<string, string> properties) {
			this.properties = properties;
		}
		public PersistenceType PersistenceType { get { return PersistenceType.PersistPropertyBag; } }
		public Dictionary<string, string> Properties { get { return properties; } }
		public void Accept(IActiveXContentVisitor visitor) {
			visitor.Visit(this);
		}
	}
}
