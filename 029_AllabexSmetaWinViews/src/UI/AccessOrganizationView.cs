/*
 * Adapts the object access view for organizations or roles by changing its object label text and
 * hiding one toolbar tool once base configuration has run.
 */
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.WinViews.UI;
using Allabex.Smeta.Views.UI;
using System.Windows.Forms;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.Tree;
using Allabex.Smeta.DomainObjects.Items;

namespace Allabex.Smeta.WinViews.UI
{
    public class AccessOrganizationView : ObjAccessView, IAccessOrganizationView
    {
        protected override void Configure()
        {
            // Runs first so the label and toolbar are set up before they are changed.
            base.Configure();

            LabelObject.Text = "Организация/Роль:";
            MainToolbarsManager.Tools["btoolToolbar"].SharedProps.Visible = false;
        }
    }
}
