/*
 * Base user control for one wizard page that keeps the owning wizard form and its page and exposes
 * the form's layout and look-and-feel. Initialize stores the page, then passes the form to the
 * overridable InitializeChart. PerformChangeState validates the page's content and only then lets
 * subclasses commit and release, returning false without calling either when validation fails.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CYMENEX.Data;
using CYMENEX.Utils;

namespace CYMENEX.XtraCharts.Wizard
{
	[ObsoleteAttribute]
	internal class InternalWizardControlBase:CYMENEX.Utils.UI.ValidateControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private CYMENEX.XtraCharts.Native.WizardFormBase form;
		private System.ComponentModel.Container components = null;
		private WizardPage wizardPage;
		/// <summary>
		/// Fixed namespace prefix, ending in a dot, for embedded wizard image resource names.
		/// </summary>
		public static string BaseImageResourcePath {get {return "CYMENEX.XtraCharts.Design.Wizard.Images."; } }
		protected Native.WizardFormBase WizardForm { get { return form; } }
		public WizardPage WizardPage {get{return wizardPage;}}
		public Native.WizardFormLayout WizardFormLayout {
			get {
				// Returns null until InitializeChart has set the form.
				if (form != null)
					return form.FormLayout;
				else
					return null;
			}
		}
		#region init

		public InternalWizardControlBase() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public virtual void InitializeChart(Native.WizardFormBase form) {
			this.form = form;
		}

		public virtual void CompleteChanges() { }
		public virtual void Release() {}
		public void Initialize(CYMENEX.XtraCharts.Native.WizardFormBase initClass,WizardPage wizardPage) {
			// Stored before InitializeChart runs, so overrides can already read WizardPage.
			this.wizardPage = wizardPage;
			InitializeChart(initClass);
		}

		public CYMENEX.LookAndFeel.UserLookAndFeel WizardLookAndFeel {
			get {
				// Requires Initialize to have run, because form is read without a null check.
				return form.LookAndFeel;
			}
		}
		public bool PerformChangeState() {
			if (!ValidateContent())
				return false;
			// CompleteChanges always runs before Release.
			CompleteChanges();
			Release();
			return true;
		}
		#endregion

		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) 
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// InternalWizardControlBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "InternalWizardControlBase";
			this.Size = new System.Drawing.Size(256, 296);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
