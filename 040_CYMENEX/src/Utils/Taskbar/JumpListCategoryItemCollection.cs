/*
 * Ordered list of jump list items; Dispose disposes each item by casting it to Component, so every
 * stored item must derive from Component.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Printing;
using CYMENEX.Drawing;

namespace CYMENEX.Utils.Taskbar
{
  public class JumpListCategoryItemCollection:Collection<IJumpListItem>,IDisposable
  {
    public void Dispose()
    {
      foreach (var jumpListItem in this)
      {
        ((Component)jumpListItem).Dispose();
      }
    }

   
  }
}
