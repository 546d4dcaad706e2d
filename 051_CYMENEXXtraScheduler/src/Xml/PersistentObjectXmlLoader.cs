/*
 * Abstract base for loaders of storage-backed scheduler objects. It keeps the root XML node in a
 * readonly field.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Xml {
	public abstract partial class PersistentObjectXmlLoader : ObjectXmlLoader {
		protected PersistentObjectXmlLoader(XmlNode root)
			: base(root) {
			this.Root = root;
		}
		readonly XmlNode Root;
	}
}
