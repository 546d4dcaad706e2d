/*
 * Wraps a model CustomMark for the public API and ties it to the NativeSubDocument it belongs to.
 * Position is guarded by an IsValid flag that outside code can set. Equality is defined by the
 * wrapped model mark, so two wrappers around the same mark compare equal.
 */
#region Using Directives

using CYMENEX.Utils;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Utils;
#endregion

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeCustomMark
	public class NativeCustomMark : CustomMark {
		readonly CYMENEX.IxriVik.Model.CustomMark modelCustomMark;
		readonly NativeSubDocument document;
		public NativeCustomMark(NativeSubDocument document, CYMENEX.IxriVik.Model.CustomMark modelCustomMark) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(modelCustomMark, "modelCustomMark");
			this.document = document;
			this.modelCustomMark = modelCustomMark;
		}
		bool isValid = true;
		/// <summary>
		/// The public setter lets the owning code mark this wrapper as deleted, after which
		/// Position fails.
		/// </summary>
		public bool IsValid { get { return isValid; } set { isValid = value; } }
		protected NativeSubDocument Document { get { return document; } }
		protected internal CYMENEX.IxriVik.Model.CustomMark ModelCustomMark { get { return modelCustomMark; } }
		/// <summary>
		/// Builds a new NativeDocumentPosition on the main document from a Clone of the model
		/// position on each call.
		/// </summary>
		protected DocumentPosition GetPosition() {
			return new NativeDocumentPosition(document.MainDocument, modelCustomMark.Position.Clone());
		}
		protected virtual void CheckValid() {
			if (!IsValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseDeletedCustomMarkError);
		}
		public DocumentPosition Position { get { CheckValid(); return GetPosition(); } }
		public object UserData { get { return ModelCustomMark.UserData; } }
		/// <summary>
		/// Returns false for null or for any object that is not a NativeCustomMark. Otherwise it
		/// compares the wrapped model marks with ==.
		/// </summary>
		public override bool Equals(object obj) {
			NativeCustomMark other = obj as NativeCustomMark;
			if(other == null)
				return false;
			return ModelCustomMark == other.ModelCustomMark;
		}
		/// <summary>
		/// Hashes the model mark, which is the same member Equals compares on.
		/// </summary>
		public override int GetHashCode() {
			return modelCustomMark.GetHashCode();
		}
	}
	#endregion
}
