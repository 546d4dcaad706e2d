/*
 * Gives the property grid a fixed drop-down of runtime skin names, after registering design-time
 * user skins for the current designer host. Because the standard values are exclusive, the grid
 * offers only the listed names.
 */
namespace CYMENEX.LookAndFeel.Design {
 using System;
 using System.Collections;
 using System.ComponentModel;
 using System.ComponentModel.Design;
 using CYMENEX.Skins;
 using CYMENEX.Data.Internal;
 using CYMENEX.Skins.Info;
 using CYMENEX.XtraEditors;
 using CYMENEX.Data;
 public class SkinNameTypeConverter: TypeConverter {
  /// <summary>
  /// Finds the host in this order: with no context, through the default look and feel's owner
  /// control; otherwise the container itself if it is a host, then the container's site; and with
  /// no container, the context used as a service provider.
  /// </summary>
  IDesignerHost GetHost(ITypeDescriptorContext context) {
   IDesignerHost iDSvc = null;
   IComponent comp = null;
   if(context == null)
    comp = UserLookAndFeel.Default.OwnerControl as IComponent;
   else if(context.Container != null) { //for Container
    iDSvc = context.Container as IDesignerHost;
    if(iDSvc != null)
     return iDSvc;
    comp = context.Container as IComponent;
   } else
    return ((IServiceProvider)context).GetService(typeof(IDesignerHost)) as IDesignerHost;
   if(comp != null && comp.Site != null)
    iDSvc = ((IServiceProvider)comp.Site).GetService(typeof(IDesignerHost)) as IDesignerHost;
   return iDSvc;
  }
  public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
   return true;
  }
  public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
   return true;
  }
  public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
   SkinManager.Default.RegisterDTUserSkins(GetHost(context));
   ArrayList al = new ArrayList();
   foreach(SkinContainer skin in SkinManager.Default.GetRuntimeSkins()) {
    al.Add(skin.SkinName);
   }
   return new TypeConverter.StandardValuesCollection(al);
  }
 }
}
