/*
 * Windows Forms runners for master-detail editing: the base shows each view as a modal dialog over
 * the owner window, closes it, and creates legacy sub-runners that share its owner and
 * look-and-feel. The two concrete runners differ only in which editor form they build.
 */
using System.Windows.Forms;

using CYMENEX.DataAccess.Native.Sql.MasterDetail;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors;

namespace CYMENEX.DataAccess.UI.Native.Sql.MasterDetail;

public abstract class MasterDetailRunnerWinBase(UserLookAndFeel lookAndFeel, IWin32Window owner) : MasterDetailRunnerBase
{
    public UserLookAndFeel LookAndFeel { get; } = lookAndFeel;

    protected IWin32Window Owner { get; } = owner;

    /// <summary>
    /// Sub-runners are always legacy runners, whatever kind this runner is.
    /// </summary>
    protected override IMasterDetailRunner CreateSub(LegacyEditorSettings settings)
    {
        return new MasterDetailLegacyRunner(LookAndFeel, Owner, settings);
    }

    /// <summary>
    /// The view must be an XtraForm or the cast throws; ShowDialog blocks until the form closes.
    /// </summary>
    protected override void Show(IMasterDetailView view)
    {
        ((XtraForm)view).ShowDialog(Owner);
    }

    protected override void Close(IMasterDetailView view)
    {
        ((Form)(XtraForm)view).Close();
    }
}

public class MasterDetailDiagramRunner(UserLookAndFeel lookAndFeel, IWin32Window owner) : MasterDetailRunnerWinBase(lookAndFeel, owner)
{
    protected override IMasterDetailView CreateView()
    {
       // The form's look-and-feel takes the runner's as its parent, so the form follows the
       // runner's styling.
       return new MasterDetailDiagramEditorForm { LookAndFeel = { ParentLookAndFeel = LookAndFeel } };
    }
}

public class MasterDetailLegacyRunner(UserLookAndFeel lookAndFeel, IWin32Window owner, LegacyEditorSettings settings) : MasterDetailRunnerWinBase(lookAndFeel, owner)
{
    private readonly LegacyEditorSettings settings=settings;

    protected override IMasterDetailView CreateView()
    {
       return new MasterDetailLegacyEditorForm(settings) { LookAndFeel = { ParentLookAndFeel = LookAndFeel } };
    }
}
