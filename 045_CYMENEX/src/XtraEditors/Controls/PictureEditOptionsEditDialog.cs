using System.ComponentModel;
using CYMENEX.Utils.Controls;
using System.Drawing;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraEditors.Controls {
    /// <summary>
    /// A set of options that define how the PictureEdit's dialog is invoked to edit an image.
    /// </summary>
    public class PictureEditOptionsEditDialog : BaseOptions {
        CYMENEX.XtraEditors.Repository.RepositoryItemPictureEdit owner;
        OutputImageFormat outputFormat;
        /// <summary>
        /// Initializes a new instance of the PictureEditOptionsEditDialog class with the specified owner.
        /// </summary>
        /// <param name="owner">A RepositoryItemPictureEdit instance that represents the owner of this options set.</param>
        public PictureEditOptionsEditDialog(CYMENEX.XtraEditors.Repository.RepositoryItemPictureEdit owner) {
            this.owner = owner;
            outputFormat = OutputImageFormat.Default;
        }
        /// <summary>
        /// Gets or sets the output image format for the Image Editor dialog.
        /// </summary>
        [Description("Gets or sets the output image format for the Image Editor dialog."),
        Category("Behavior"),
        DefaultValue(OutputImageFormat.Default)]
        public OutputImageFormat OutputImageFormat {
            get { return outputFormat; }
            set { outputFormat = value; }
        }
        /// <summary>
        /// Copies the format only when the source is a PictureEditOptionsEditDialog; other sources
        /// get only the base assignment.
        /// </summary>
        public override void Assign(BaseOptions options) {
            base.Assign(options);
            PictureEditOptionsEditDialog opts = options as PictureEditOptionsEditDialog;
            if(opts != null) {
                this.OutputImageFormat = opts.OutputImageFormat;
            }
        }
        public override void Reset() {
            base.Reset();
            // Resets to the value declared in DefaultValue, so the designer does not serialize it.
            this.OutputImageFormat = OutputImageFormat.Default;
        }
    }
}
