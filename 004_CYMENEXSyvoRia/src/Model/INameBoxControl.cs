using CYMENEX.SyvoRia.Compatibility.Export.Xls;
using CYMENEX.Data.Internal.ServiceSupport;
namespace CYMENEX.SyvoRia.Model {
	public interface INameBoxControl {
		bool SelectionMode { get; set; }
	}
}
