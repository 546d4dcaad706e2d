/*
 * Keeps an obsolete type as a thin subclass of the image combo box item. It adds only a
 * parameterless constructor, so using it gives the base behavior plus a compiler warning naming
 * the replacement.
 */
using System;
using System.Drawing.Design;
using System.Linq.Expressions;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.Base;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.Data;
using System.Data.Linq.Mapping;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraEditors.Repository {
    [Obsolete("Use the RepositoryItemImageComboBox component instead.")]
    public class RepositoryItemPickImage : RepositoryItemImageComboBox {
        public RepositoryItemPickImage() { }
    }
}
