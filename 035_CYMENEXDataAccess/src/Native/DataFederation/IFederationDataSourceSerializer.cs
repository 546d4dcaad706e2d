using System.Xml.Linq;
using CYMENEX.DataAccess.DataFederation;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IFederationDataSourceSerializer {
		XElement SaveToXml();
		void LoadFromXml(XElement dataSourceEl);
	}
}
