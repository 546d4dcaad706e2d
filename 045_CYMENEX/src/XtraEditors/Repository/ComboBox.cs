/*
 * Declares the handler signatures for two combo box events: one takes
 * CustomComboBoxItemTemplateEventArgs and the other CustomizeComboBoxItemEventArgs, and each also
 * receives the sender.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void CustomComboBoxItemTemplateEventHandler(object sender, CustomComboBoxItemTemplateEventArgs e);
    public delegate void CustomizeComboBoxItemEventHandler(object sender, CustomizeComboBoxItemEventArgs e);
}
