/*
 * Ordered list of jump list categories; disposing it disposes every category and, through each
 * one, its items.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;

namespace CYMENEX.Utils.Taskbar
{
  public class JumpListCategoryCollection : Collection<JumpListCategory>, IDisposable
  {
    public void Dispose()
    {
      foreach (var jumpListCategory in this)
      {
        jumpListCategory.Dispose();
      }
    }


   
  }
}
