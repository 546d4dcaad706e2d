/*
 * A contract for writing a data source to an XElement and reading it back from one.
 */
using System.Xml.Linq;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IFederationDataSourceSerializer {
		XElement SaveToXml();
		void LoadFromXml(XElement dataSourceEl);
	}
}
