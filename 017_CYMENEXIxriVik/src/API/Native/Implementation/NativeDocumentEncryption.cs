/*
 * Wraps a model DocumentEncryption for the public API: each property accessor and Clear first
 * calls CheckValid, so once Invalidate has run, every later access throws
 * InvalidOperationException instead of reaching the wrapped object.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	internal class NativeDocumentEncryption : DocumentEncryption {
		readonly CYMENEX.IxriVik.Model.DocumentEncryption documentEncryption;
		bool isValid = true;
		internal NativeDocumentEncryption(CYMENEX.IxriVik.Model.DocumentEncryption documentEncryption) {
			Guard.ArgumentNotNull(documentEncryption, "documentEncryption");
			this.documentEncryption = documentEncryption;
		}
		public EncryptionType Type {
			get {
				CheckValid();
				return documentEncryption.Type;
			}
			set {
				CheckValid();
				documentEncryption.Type = value;
			}
		}
		public string Password {
			get {
				CheckValid();
				return documentEncryption.Password;
			}
			set {
				CheckValid();
				// Setting goes through SetPassword rather than a direct assignment.
				documentEncryption.SetPassword(value);
			}
		}
		public void Clear() {
			CheckValid();
			documentEncryption.Reset();
		}
		/// <summary>
		/// One-way: nothing here sets isValid back to true.
		/// </summary>
		internal void Invalidate() {
			isValid = false;
		}
		protected void CheckValid() {
			if (!isValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseInvalidDocumentEncryption);
		}
	}
}
