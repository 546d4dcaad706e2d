/*
 * Contract for a host of item templates: it exposes the template repository, the data columns, the
 * owning WinForms control, a default appearance and a settable item size.
 */
using System.Drawing;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.TableLayout
{
    public interface ISupportItemTemplate
    {
        ItemTemplateRepositoryBase Templates { get; }
        DataColumnInfoCollection Columns { get; }
        System.Windows.Forms.Control OwnerControl { get; }
        Size ItemSize { get; set; }
        AppearanceDefault DefaultAppearance { get; }
    }
}
