/*
 * Lets an owner receive header or footer images keyed by HeaderFooterType and check whether one is
 * present.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils.Internal;

namespace CYMENEX.SyvoRia.Forms {
	public interface IHFPictureOwner {
		void Add(OfficeImage image, HeaderFooterType type);
		bool ContainsKey(HeaderFooterType type);
	}
}
