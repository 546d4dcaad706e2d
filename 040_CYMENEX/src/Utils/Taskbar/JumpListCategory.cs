/*
 * Component holding a caption and a collection of jump list items; the item collection is created
 * once, exposed read-only, serialized only when non-empty and disposed with the category.
 */
using System.ComponentModel;
using System.Windows.Media.Animation;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.Taskbar
{
  [DesignTimeVisible(false)]
  [ToolboxItem(false)]
  public class JumpListCategory:Component
  {
    private JumpListCategoryItemCollection items;

    public JumpListCategory() : this(string.Empty)
    {
    }

    public JumpListCategory(string caption)
    {
      Caption = caption;
      items = new JumpListCategoryItemCollection();
    }

    [Description("Gets or sets a caption of the JumpListCategory.")]
    [DXCategory("Appearance")]
    [DefaultValue("")]
    public string Caption { get; set; }


    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public JumpListCategoryItemCollection JumpItems
    {
      get { return items; }
    }

    /// <summary>
    /// The designer calls this by name, and returning false for an empty collection keeps an empty
    /// JumpItems block out of generated code.
    /// </summary>
    private bool ShouldSerializeJumpItems()
    {
      return items.Count>0;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        JumpItems.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
