/*
 * Exposes non-public PropertyGrid internals through reflection: the collection of tab buttons and
 * the collection of property tabs. Each collection field is first looked up under an older name
 * and, when that lookup gives null, under "_tabs". The two properties can therefore end up reading
 * the same field. The field and property handles are cached in static fields shared by all
 * instances. Items are returned either directly, when they already have the wanted type, or
 * through a "Button" or "Tab" property on a wrapper object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.Utils.Frames
{
  [ToolboxItem(false)]
  public class PropertyGridExBase : PropertyGrid
  {
    static FieldInfo fi_viewTabButtons;
    static PropertyInfo pi_ToolStripButton;
    static FieldInfo fi_viewTabs;
    static PropertyInfo pi_PropertyTab;
    #region Protected

    protected IEnumerable ViewTabButtons
    {
      get
      {
        return (fi_viewTabButtons =
          fi_viewTabButtons ??
          NativeField<PropertyGrid>.Try("viewTabButtons") ??
          NativeField<PropertyGrid>.Ensure("_tabs")).GetValue(this) as IEnumerable;
      }
    }
    protected ToolStripButton GetToolStripButton(object obj)
    {
      if (obj is ToolStripButton)
        return (ToolStripButton)obj;

      // The property is looked up on the first wrapper's type and then reused for every later call
      // and instance.
      if ((pi_ToolStripButton = pi_ToolStripButton ?? obj.GetType().GetProperty("Button")) == null)
        throw new NotSupportedException("Type " + obj.GetType().FullName + " cannot be converted into ToolStripButton");

      var val = pi_ToolStripButton.GetValue(obj);
      if (val is ToolStripButton)
        return (ToolStripButton)val;

      throw new NotSupportedException("Type " + obj.GetType().FullName + " cannot be converted into ToolStripButton");
    }
    /// <summary>
    /// Walks the enumeration counting items, so tabIndex 2 returns the third button; a negative or
    /// too-large index returns null.
    /// </summary>
    protected ToolStripButton GetToolStripButton(int tabIndex)
    {
      var i = 0;
      foreach (var obj in ViewTabButtons)
      {
        if (i == tabIndex) return GetToolStripButton(obj);
        i++;
      }
      return null;
    }
    protected IEnumerable ViewTabs
    {
      get
      {
        return (fi_viewTabs =
          fi_viewTabs ??
          NativeField<PropertyGrid>.Try("viewTabs") ??
          NativeField<PropertyGrid>.Ensure("_tabs")).GetValue(this) as IEnumerable;
      }
    }
    protected PropertyTab GetPropertyTab(object obj)
    {
      if (obj is PropertyTab)
        return (PropertyTab)obj;

      // The property is resolved from the first non-tab object's type and is cached for every
      // later call.
      if ((pi_PropertyTab = pi_PropertyTab ?? obj.GetType().GetProperty("Tab")) == null)
        throw new NotSupportedException("Type " + obj.GetType().FullName + " cannot be converted into PropertyTab");

      var val = pi_PropertyTab.GetValue(obj);
      if (val is PropertyTab)
        return (PropertyTab)val;

      throw new NotSupportedException("Type " + obj.GetType().FullName + " cannot be converted into PropertyTab");
    }
    #endregion
  }

}
