/*
 * Runs a one-time design-time initialization for a control shown in a designer. Once the control's
 * handle exists, a throwaway instance of this component is added to the control's container and
 * removed again. The static flag is set only after that round trip succeeds. A failure, a missing
 * container or a handle that does not exist yet leaves later calls free to try again.
 */
using CYMENEX.LookAndFeel.Design;
using CYMENEX.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace CYMENEX.LookAndFeel.Design {
 [ToolboxItem(false)]
 [DesignTimeVisible(false)]
 [EditorBrowsableAttribute(EditorBrowsableState.Never)]
 [Designer("CYMENEX.LookAndFeel.Design.ProjectSettingsLookAndFeelInitializerDesigner, CYMENEX.Design, Culture=neutral", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral")]
 public class ProjectSettingsLookAndFeelInitializer : Component {
  public static bool UserLookAndFeelInitialized = false;
  internal static void InitializeProjectSettingsLookAndFeelInNetCore(ISite site, Control control) {
   if(control == null || site == null)
    return;
   if(!site.DesignMode || UserLookAndFeelInitialized)
    return;
   if(control.IsHandleCreated)
    Initialize(control);
   else {
    control.HandleCreated += Control_HandleCreated;
   }
  }
  /// <summary>
  /// Unsubscribes first, so this handler runs at most once per subscription.
  /// </summary>
  private static void Control_HandleCreated(object sender, EventArgs e) {
   ((Control)sender).HandleCreated -= Control_HandleCreated;
   if(!UserLookAndFeelInitialized)
    Initialize((Control)sender);
  }

  private static void Initialize(Control control) {
   if(control.Container == null)
    return;
   try {
    ProjectSettingsLookAndFeelInitializer settings = new ProjectSettingsLookAndFeelInitializer();
    control.Container.Add(settings);
    control.Container.Remove(settings);
    UserLookAndFeelInitialized = true;
   } catch { }
  }
 }
}
