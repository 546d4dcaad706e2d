/*
 * Exposes a document model's built-in properties through the public API, forwarding each getter to
 * the model and each setter to the model's matching Set method. Every member first calls
 * CheckValid, so after Invalidate any access throws an InvalidOperationException instead of
 * reaching the model. Author and Creator read and write the same model value.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDocumentProperties
	public class NativeDocumentProperties : DocumentProperties, ReadOnlyDocumentBuiltInProperties {
		/// <summary>
		/// The wrapped model object; the constructor rejects null through Guard.
		/// </summary>
		readonly CYMENEX.IxriVik.Model.DocumentProperties documentProperties;
		/// <summary>
		/// Cleared only by Invalidate and never set back to true.
		/// </summary>
		bool isValid = true;
		internal NativeDocumentProperties(CYMENEX.IxriVik.Model.DocumentProperties documentProperties) {
			Guard.ArgumentNotNull(documentProperties, "documentProperties");
			this.documentProperties = documentProperties;
		}
		#region DocumentPropertyes Members
		/// <summary>
		/// Plain setters write straight to the model with no history transaction of their own,
		/// unlike Application and AppVersion.
		/// </summary>
		public string Category { get { CheckValid(); return documentProperties.Category; } set { CheckValid(); documentProperties.SetCategory(value); } }
		public string ContentStatus { get { CheckValid(); return documentProperties.ContentStatus; } set { CheckValid(); documentProperties.SetContentStatus(value); } }
		public string ContentType { get { CheckValid(); return documentProperties.ContentType; } set { CheckValid(); documentProperties.SetContentType(value); } }
		public System.DateTime Created { get { CheckValid(); return documentProperties.Created; } set { CheckValid(); documentProperties.SetCreated(value); } }
		/// <summary>
		/// Author is an alias for Creator, so writing either one changes both.
		/// </summary>
		public string Author { get { CheckValid(); return documentProperties.Creator; } set { CheckValid(); documentProperties.SetCreator(value); } }
		public string Creator { get { CheckValid(); return documentProperties.Creator; } set { CheckValid(); documentProperties.SetCreator(value); } }
		public string Description { get { CheckValid(); return documentProperties.Description; } set { CheckValid(); documentProperties.SetDescription(value); } }
		public string Identifier { get { CheckValid(); return documentProperties.Identifier; } set { CheckValid(); documentProperties.SetIdentifier(value); } }
		public string Keywords { get { CheckValid(); return documentProperties.Keywords; } set { CheckValid(); documentProperties.SetKeywords(value); } }
		public string Language { get { CheckValid(); return documentProperties.Language; } set { CheckValid(); documentProperties.SetLanguage(value); } }
		public string LastModifiedBy { get { CheckValid(); return documentProperties.LastModifiedBy; } set { CheckValid(); documentProperties.SetLastModifiedBy(value); } }
		public System.DateTime LastPrinted { get { CheckValid(); return documentProperties.LastPrinted; } set { CheckValid(); documentProperties.SetLastPrinted(value); } }
		public System.DateTime Modified { get { CheckValid(); return documentProperties.Modified; } set { CheckValid(); documentProperties.SetModified(value); } }
		public int Revision { get { CheckValid(); return documentProperties.Revision; } set { CheckValid(); documentProperties.SetRevision(value); } }
		public string Subject { get { CheckValid(); return documentProperties.Subject; } set { CheckValid(); documentProperties.SetSubject(value); } }
		public string Title { get { CheckValid(); return documentProperties.Title; } set { CheckValid(); documentProperties.SetTitle(value); } }
		public string Version { get { CheckValid(); return documentProperties.Version; } set { CheckValid(); documentProperties.SetVersion(value); } }
		public string Application { get { CheckValid(); return documentProperties.Application; }
			set {
				CheckValid();
				// The flag and the new value are set inside one history transaction, so the
				// document history records them together.
				using (new HistoryTransaction(documentProperties.DocumentModel.History)) { 
					// Marks application and version as custom values; the AppVersion setter sets
					// the same flag.
					documentProperties.SetCustomApplicationAndVersion(true);
					documentProperties.SetApplication(value);
				}
			}
		}
		public string AppVersion { get { CheckValid(); return documentProperties.AppVersion; }
			set {
				CheckValid();
				using (new HistoryTransaction(documentProperties.DocumentModel.History)) {
					documentProperties.SetCustomApplicationAndVersion(true);
					documentProperties.SetAppVersion(value);
				}
			}
		}
		public string Company { get { CheckValid(); return documentProperties.Company; } set { CheckValid(); documentProperties.SetCompany(value); } }
		public string Manager { get { CheckValid(); return documentProperties.Manager; } set { CheckValid(); documentProperties.SetManager(value); } }
		public string Template { get { CheckValid(); return documentProperties.Template; } set { CheckValid(); documentProperties.SetTemplate(value); } }
		public void Clear() {
			CheckValid();
			documentProperties.Reset();
		}
		#endregion
		/// <summary>
		/// After this call, every getter, setter and Clear throws through CheckValid.
		/// </summary>
		internal void Invalidate() {
			this.isValid = false;
		}
		/// <summary>
		/// Throws through RichEditExceptions with the invalid-properties message once Invalidate
		/// has run; otherwise it does nothing.
		/// </summary>
		protected void CheckValid() {
			if (!this.isValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseInvalidDocumentProperties);
		}
	}
	#endregion
}
