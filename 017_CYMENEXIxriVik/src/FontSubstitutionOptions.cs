/*
 * Holds four substitution font names, one each for ASCII, high-ANSI, complex-script and East Asian
 * text, and all of them default to the empty string. Each setter calls OnChanged with the old and
 * new name only when the name differs. ResetCore sets all four back to empty. Assign copies them
 * from another instance of this type after the base copy.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik {
	#region FontSubstitutionOptions
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FontSubstitutionOptions : RichEditNotificationOptions {
		#region Ascii
		string ascii = string.Empty;
		[Description("Gets or sets the ASCII font used for substitution."), NotifyParentProperty(true), DefaultValue("")]
		public string Ascii {
			get { return ascii; }
			set {
				// Strings compare by value here, and null is not equal to "", so setting null over
				// "" still raises a change.
				if(this.ascii == value) return;
				string oldValue = this.ascii;
				this.ascii = value;
				OnChanged("Ascii", oldValue, value);
			}
		}
		#endregion
		#region HighAnsi
		string highAnsi = string.Empty;
		[Description("Gets or sets the High Ansi font name used for substitution."), NotifyParentProperty(true), DefaultValue("")]
		public string HighAnsi {
			get { return highAnsi; }
			set {
				if(this.highAnsi == value) return;
				string oldValue = this.highAnsi;
				this.highAnsi = value;
				OnChanged("HighAnsi", oldValue, value);
			}
		}
		#endregion
		#region ComplexScript
		string complexScript = string.Empty;
		[Description("Gets or sets the Complex Script font used for substitution."), NotifyParentProperty(true), DefaultValue("")]
		public string ComplexScript {
			get { return complexScript; }
			set {
				if(this.complexScript == value) return;
				string oldValue = this.complexScript;
				this.complexScript = value;
				OnChanged("ComplexScript", oldValue, value);
			}
		}
		#endregion
		#region EastAsia
		string eastAsia = string.Empty;
		[Description("Gets or sets the East Asian Unicode font used for substitution."), NotifyParentProperty(true), DefaultValue("")]
		public string EastAsia {
			get { return eastAsia; }
			set {
				if(this.eastAsia == value) return;
				string oldValue = this.eastAsia;
				this.eastAsia = value;
				OnChanged("EastAsia", oldValue, value);
			}
		}
		#endregion
		protected internal override void ResetCore() {
			Ascii = String.Empty;
			HighAnsi = String.Empty;
			ComplexScript = String.Empty;
			EastAsia = String.Empty;
		}

		public override void Assign(CYMENEX.Utils.Controls.BaseOptions options) {
			base.Assign(options);
			// If options is some other type, only base.Assign runs and all four names stay as they
			// are.
			FontSubstitutionOptions newOptions = options as FontSubstitutionOptions;
			if(newOptions != null) {
				// Each name is assigned through its property, so every name that differs raises
				// its own OnChanged.
				Ascii = newOptions.Ascii;
				HighAnsi = newOptions.HighAnsi;
				ComplexScript = newOptions.ComplexScript;
				EastAsia = newOptions.EastAsia;
			}
		}
	}
	#endregion
}
