/*
 * Groups jump list categories in a collection and forwards recent-file registration to
 * JumpListInternal.
 */
using System.ComponentModel;
using CYMENEX.Utils.Taskbar.Core;
    using System.ComponentModel.Design.Serialization;

namespace CYMENEX.Utils.Taskbar
{
  public class JumpList 
  {
    public JumpList()
    {
      Categories = new JumpListCategoryCollection();
    }
    /// <summary>
    /// Content visibility makes the designer serialize the categories inside the collection rather
    /// than the collection reference.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public JumpListCategoryCollection Categories { get; set; }
    
    public static void AddRecentFile(string path)
    {
      JumpListInternal.AddToRecent(path);
    }

   
  }
}
