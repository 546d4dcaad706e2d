/*
 * Lets the user pick an annotation kind in a dialog and create an instance of it. The new
 * annotation gets a name from the collection and is added to the chart's annotation collection,
 * and its index is returned.
 */
namespace CYMENEX.XtraCharts.Wizard.AnnotationControls
{
    using CYMENEX.Utils.Localization;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Native;

    internal class AnnotationListRedactControl : AddRemoveChartNamedElementControl
    {
        private System.ComponentModel.IContainer components = null;

        public AnnotationListRedactControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns -1 if the dialog is not confirmed with OK, if no kind is chosen, or if the kind
        /// yields no instance. The using block disposes the form on every path.
        /// </summary>
        protected override int Add()
        {
            using (AnnotationTypesForm form = new AnnotationTypesForm())
            {
                if ((form.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (form.AnnotationKind != null))
                {
                    Annotation annotation = form.AnnotationKind.CreateInstance();
                    if (annotation != null)
                    {
                        IAnnotationCollection collection = (IAnnotationCollection) this.Collection;
                        // The name is set before the annotation is added. The collection builds it
                        // from the annotation's name prefix.
                        annotation.Name = collection.GenerateName(((INamedElement) annotation).NamePrefix);
                        return collection.Add(annotation);
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Asks the element combo box to update its text, so that a renamed annotation is shown
        /// under its current name.
        /// </summary>
        internal void ChangeAnnotationName()
        {
            this.cbElement.UpdateText();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(AnnotationListRedactControl));
            ((System.ComponentModel.ISupportInitialize) this.cbElement.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.panelControl6).BeginInit();
            this.panelControl6.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.cbElement, "cbElement");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            resources.ApplyResources(this.panelControl6, "panelControl6");
            resources.ApplyResources(this, "$this");
            base.Name = "AnnotationListRedactControl";
            ((System.ComponentModel.ISupportInitialize) this.cbElement.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.panelControl6).EndInit();
            this.panelControl6.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
