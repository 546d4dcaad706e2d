/*
 * Defines embedded OLE and ActiveX objects on a self-typed base class. OleObjectBase holds the
 * type, container, reference shape name and id. Clone creates a new T through its parameterless
 * constructor and lets each subclass extend CopyTo with its own fields. OleObject adds display,
 * connection, update and link settings. ActiveX keeps a class id whose setter also rewrites Type.
 * Both classes dispatch themselves to a visitor through Accept.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System;

namespace CYMENEX.IxriVik.Model {
	#region OleObject
	public abstract class OleObjectBase<T> : IEmbeddedObjectContent where T : OleObjectBase<T>, new() {
		public string Type { get; set; } = string.Empty;
		public abstract void Accept(IEmbeddedObjectContentVisitor visitor);
		public IEmbeddedObject Container { get; set; }
		public string ReferenceShapeName { get; set; }
		public string Id { get; set; }
		/// <summary>
		/// CopyTo never sets Container, so a clone starts with a null Container.
		/// </summary>
		public IEmbeddedObjectContent Clone() {
			T clone = new T();
			CopyTo(clone);
			return clone;
		}
		protected virtual void CopyTo(T clone) {
			clone.ReferenceShapeName = ReferenceShapeName;
			clone.Type = Type;
			clone.Id = Id;
		}
	}
	public class OleObject : OleObjectBase<OleObject>, IOleObject {
		public OleObjectDrawAspect DrawAspect { get; set; } = OleObjectDrawAspect.Content;
		public OleConnectionType ConnectionType { get; set; } = OleConnectionType.Embed;
		public OleUpdateMode UpdateMode { get; set; }
		public OleObjectContent Content { get; set; }
		public OleLinkType LinkType { get; set; } = OleLinkType.EnhancedMetaFile;
		public bool UpdateLocked { get; set; } = false;
		protected override void CopyTo(OleObject clone) {
			base.CopyTo(clone);
			clone.DrawAspect = DrawAspect;
			clone.ConnectionType = ConnectionType;
			clone.UpdateMode = UpdateMode;
			// Content is assigned by reference, so the clone and the original share one content
			// object.
			clone.Content = Content;
			clone.LinkType = LinkType;
			clone.UpdateLocked = UpdateLocked;
		}
		public override void Accept(IEmbeddedObjectContentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region ActiveX
	public class ActiveX : OleObjectBase<ActiveX>, IActiveX {
		Guid classId = Guid.Empty;
		public IActiveXContent Content { get; set; }
		public Guid ClassId { 
			get { return classId; }
			// Setting ClassId overwrites Type with the prog id looked up for the new id,
			// discarding any Type set earlier.
			set { 
				this.classId = value;
				Type = BinaryObjectImportHelper.GetProgId(value);
			}
		}
		public string License { get; set; } = string.Empty;
		public string Name { get; set; } = string.Empty;
		protected override void CopyTo(ActiveX clone) {
			base.CopyTo(clone);
			clone.Content = Content;
			// The base CopyTo has already copied Type, but this setter recomputes it, so the
			// clone's Type always follows its class id.
			clone.ClassId = ClassId;
			clone.License = License;
			clone.Name = Name;
		}
		public override void Accept(IEmbeddedObjectContentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
