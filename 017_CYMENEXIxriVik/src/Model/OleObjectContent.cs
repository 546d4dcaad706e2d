/*
 * Base for OLE content that carries a file name, guarded against null at construction.
 */
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	public abstract class OleObjectContent {
		protected OleObjectContent(string fileName) {
			Guard.ArgumentNotNull(fileName, "fileName");
			this.FileName = fileName;
		}
		public string FileName { get; set; }
	}
}
