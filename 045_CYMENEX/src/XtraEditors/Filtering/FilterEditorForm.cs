/*
 * Filter editor form whose only change is a ShowMode override returning AfterInitialization.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Data.Filtering;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
   public class FilterEditorForm : XtraForm {
      protected override FormShowMode ShowMode { get { return FormShowMode.AfterInitialization; } }
   }
}
