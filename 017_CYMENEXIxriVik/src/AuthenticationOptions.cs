/*
 * Stores the user name, group, e-mail and password used for document protection, and each setter
 * calls OnChanged only on a real change. The password lives in an EncryptionPassword object, which
 * is disposed when the password is cleared, on Dispose, and on finalization.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils.Controls;
using CYMENEX.Office.Crypto;
using CYMENEX.IxriVik.Model;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik {
	#region AuthenticationOptions
	[System.Runtime.InteropServices.ComVisible(true)]
	public class AuthenticationOptions : RichEditNotificationOptions, IDisposable {
		string userName;
		string group;
		string eMail;

		#region UserName
		[Description("Gets or sets a name used to authenticate a user, if document protection is enabled."), DefaultValue("")]
		public virtual string UserName {
			get { return userName; }
			set {
				if (userName == value) return;
				string oldValue = this.UserName;
				userName = value;
				OnChanged("UserName", oldValue, value);
			}
		}
		#endregion

		#region Group
		[Description("Gets or sets user group name used to authenticate a user if document protection is enabled."), DefaultValue("")]
		public virtual string Group {
			get { return group; }
			set {
				if (group == value) return;
				string oldValue = this.Group;
				group = value;
				OnChanged("Group", oldValue, value);
			}
		}
		#endregion

		#region EMail
		[Description("Gets or sets email address used to authenticate a user if document protection is enabled."), DefaultValue("")]
		public virtual string EMail {
			get { return eMail; }
			set {
				if (eMail == value) return;
				string oldValue = this.EMail;
				eMail = value;
				OnChanged("EMail", oldValue, value);
			}
		}
		#endregion

		#region Password
		/// <summary>
		/// With no EncryptionPassword held, this flag lets the getter tell a password set to ""
		/// (which returns "") from one set to null (which returns null).
		/// </summary>
		bool isPasswordEmpty;
		EncryptionPassword password;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Password {
			get {
				if (password == null)
					return isPasswordEmpty ? string.Empty : null;
				return password.Password;
			}
			set {
				string oldValue = this.Password;
				if (oldValue == value)
					return;
				if (String.IsNullOrEmpty(value)) {
					// Setting "" turns the flag on and setting null turns it off; both cases
					// dispose and drop the holder.
					isPasswordEmpty = value != null;
					password?.Dispose();
					password = null;
				} else {
					// One holder is reused for all non-empty values until the password is cleared.
					if (password == null)
						password = new EncryptionPassword();
					password.Password = value;
				}
				OnChanged("Password", oldValue, value);
			}
		}
		#endregion

		protected internal override void ResetCore() {
			UserName = String.Empty;
			Group = String.Empty;
			EMail = String.Empty;
			// After a reset, isPasswordEmpty is true, so Password reads back as "" rather than
			// null.
			Password = String.Empty;
		}

		public void CopyFrom(AuthenticationOptions authenticationOptions) {
			EMail = authenticationOptions.EMail;
			Group = authenticationOptions.Group;
			// Copying through the getter keeps the source's null-versus-empty distinction.
			Password = authenticationOptions.Password;
			UserName = authenticationOptions.UserName;
		}
		#region IDisposable Members
		void IDisposable.Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~AuthenticationOptions() {
			Dispose(false);
		}
		/// <summary>
		/// Runs the same cleanup on both the explicit and finalizer paths; a second call does
		/// nothing because the field is then null.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			password?.Dispose();
			password = null;
		}
		#endregion
	}
	#endregion

}
