/*
 * Declares the custom week number delegate: its handlers receive the sender and a
 * CustomWeekNumberEventArgs instance.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.Data.Utils;
using CYMENEX.Localization;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void CustomWeekNumberEventHandler(object sender, CustomWeekNumberEventArgs e);
}
