/*
 * Applies the look-and-feel settings from AppSettings to global skin, font, DPI, touch and
 * painting state, either at startup or in a designer. CheckSettings and ThreadCheckSettings guard
 * the work with a per-thread flag and a lock, and skip it once a message loop runs. CheckSettings
 * then runs the full LoadSettings pass, while ThreadCheckSettings only pushes custom palettes into
 * the skins. LoadSettings reads every option first, then applies each non-default one in a fixed
 * order, and reports whether any was applied.
 */
namespace CYMENEX.LookAndFeel.Design {
 using System;
 using System.Reflection;
 using System.Windows.Forms;
 using System.ComponentModel;
 using System.ComponentModel.Design;
 using System.Collections.Generic;
 using System.Drawing;
 using System.Globalization;
 using System.Linq;
 using System.IO;
 using CYMENEX.Skins;
 using CYMENEX.Utils;
 using CYMENEX.Data;
 using CYMENEX.Utils.DPI;
 using CYMENEX.Utils.Drawing.Helpers;
 using CYMENEX.Utils.Svg;
 using CYMENEX.XtraEditors;
 public class ApplicationSettingsHelper {
  static readonly object syncObj = new object();
  /// <summary>
  /// Null means no load has been attempted on this thread. False means a load started, and the flag
  /// stays false if that load threw, so later calls do not retry. True means the load finished or
  /// was suppressed. ThreadStatic gives each thread its own flag.
  /// </summary>
  [ThreadStatic]
  static bool? isLoaded;


  [EditorBrowsable(EditorBrowsableState.Never)]
  public static bool DisableApplicationSettingsAutoLoading = false;

  /// <summary>
  /// Marks settings as handled without loading them, unless an attempt already happened, so later
  /// CheckSettings calls on this thread do nothing.
  /// </summary>
  internal static void AvoidSettingLoading() {
   lock(syncObj) {
    if(!isLoaded.HasValue)
     isLoaded = true;
   }
  }
  public static void CheckSettings() {
   if(DisableApplicationSettingsAutoLoading) return;
   // Returns before taking the lock when this thread has already tried, or when a message loop is
   // already running.
   if(isLoaded != null || IsApplicationAlreadyRunning()) return;
   lock(syncObj) {
    if(isLoaded == true) return;
    try {
     isLoaded = false;
     LoadSettings(null);
     isLoaded = true;
    } catch { }
   }
   if(SkinManager.AllowFormSkins && !SkinManager.AllowWindowGhosting) {
    NativeVista.DisableWindowGhosting();
   }
  }
  [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
  public static void ThreadCheckSettings() {
   if(DisableApplicationSettingsAutoLoading) return;
   if(isLoaded != null || IsApplicationAlreadyRunning()) return;
   lock(syncObj) {
    if(isLoaded == true) return;
    try {
     isLoaded = false;
     // Only custom palettes are applied on this path; skin, font and the other options are left
     // untouched.
     UpdateCustomPalettes(((IAppSettings)(AppSettings)AppSettings.Synchronized(new AppSettings(""))).CustomPalettes);
     isLoaded = true;
    } catch { }
   }
  }

  public static bool LoadSettings(MethodInvoker registerUserSkinMethod) {
   return LoadSettings((AppSettings)AppSettings.Synchronized(new AppSettings("")), false, null, registerUserSkinMethod);
  }
  /// <summary>
  /// Any exception from reading or applying settings is swallowed and reported as false. A failing
  /// user-skin callback is ignored separately, so the remaining steps still run.
  /// </summary>
  public static bool LoadSettings(IAppSettings settings, bool isDesignMode, IDesignerHost host, MethodInvoker registerUserSkinMethod) {
   try {
    try {
     registerUserSkinMethod?.Invoke();
    } catch { }
    string internalSkinName = settings.InternalSkin;
    string appSkin = settings.DefaultAppSkin;
    string appPalette = settings.DefaultPalette;
    bool registerUserSkin = settings.RegisterUserSkins;
    string appFont = settings.DefaultAppFont;
    string fontBehavior = settings.FontBehavior;
    bool registerBonusSkins = settings.RegisterBonusSkins;
    // In design mode the DPI awareness setting is ignored and, below, DirectX painting is forced
    // off.
    string dpiAwarenessMode = isDesignMode ? string.Empty : settings.DPIAwarenessMode;
    float touchScaleFactor = settings.TouchScaleFactor;
    bool touchUI = settings.TouchUI;
    bool compactUI = settings.CompactUI;
    bool directX = settings.DirectX && !isDesignMode;
    ICustomPalettes customPalettes = settings.CustomPalettes;
    bool result = false;
    // In the designer, an empty skin falls back to the design-time default skin, and user skins
    // are also registered when the design-time option asks for it.
    if(isDesignMode) {
     registerUserSkin = registerUserSkin || UserLookAndFeelDefault.DesignTimeUserSkin;
     if(string.IsNullOrEmpty(appSkin))
      appSkin = UserLookAndFeelDefault.GetDefaultDesignTimeSkin();
    }
    DpiAwarenessHelper.Default.Initialize();
    if(!string.IsNullOrEmpty(dpiAwarenessMode)) {
     result = true;
     SetProcessDPIAwareness(dpiAwarenessMode);
    }
    if(!string.IsNullOrEmpty(fontBehavior)) {
     result = true;
     UpdateFontBehavior(fontBehavior);
    } else if(isDesignMode) {
     ResetFontBehavior();
    }
    if(!string.IsNullOrEmpty(appFont)) {
     result = true;
     SetDefaultApplicationFont(appFont);
    } else if(isDesignMode) {
     ResetDefaultApplicationFont();
    }
    if(registerBonusSkins) {
     result = true;
     SkinManager.Default.ForceLoadBonusSkins();
    }
    if(customPalettes != null) {
     UpdateCustomPalettes(customPalettes);
    }
    if(!string.IsNullOrEmpty(appSkin) || !string.IsNullOrEmpty(appPalette)) {
     result = true;
     // Strips the 7-character prefix, so "Custom/X" becomes "X".
     if(!string.IsNullOrEmpty(appPalette) && appPalette.StartsWith("Custom/"))
      appPalette = appPalette.Substring(7);
     UserLookAndFeelDefault.SetDefaultDesignTimeLookAndFeel(appSkin, appPalette, isDesignMode, host, registerUserSkin);
    }
    if(touchUI || isDesignMode) {
     result = true;
     WindowsFormsSettings.TouchUIMode = touchUI ? TouchUIMode.True : TouchUIMode.Default;
    }
    if(compactUI || isDesignMode) {
     result = true;
     WindowsFormsSettings.CompactUIMode = compactUI ? DefaultBoolean.True : DefaultBoolean.Default;
    }
    if(directX) {
     result = true;
     WindowsFormsSettings.ForceDirectXPaint();
    }
    // 2 is the declared default, so outside design mode a factor of 1.5 is applied and 2 is
    // skipped; in the designer the factor is always written.
    if(touchScaleFactor != 2 || isDesignMode) {
     result = true;
     WindowsFormsSettings.TouchScaleFactor = settings.TouchScaleFactor;
    }
    TrySetSkinEditorSkin();
    if(!isDesignMode) {
     UserLookAndFeelDefault.CheckSystemHighContrastMode();
     UserLookAndFeelDefault.CheckTrackWindowsAccentColor();
     UserLookAndFeelDefault.CheckWindowsAppMode();
    }
    return result;
   } catch {
    return false;
   }
  }

  /// <summary>
  /// Handles launch arguments such as skinPath:&lt;assembly&gt;, skinStyle:&lt;name&gt; and
  /// skinPalette:&lt;name&gt;: it loads the skin assembly and selects that skin. It does nothing
  /// unless skin-editor attach is allowed, a style is given and the assembly file exists. A later
  /// matching argument overwrites an earlier one.
  /// </summary>
  internal static void TrySetSkinEditorSkin() {
   if(!WindowsFormsSettings.GetAllowSkinEditorAttach()) return;
   var args = CYMENEX.Data.Utils.SafeEnvironment.GetCommandLineArgs();
   string asmPath = string.Empty;
   string skinStyle = string.Empty;
   string paletteName = string.Empty;
   foreach(var arg in args) {
    if(arg.StartsWith(SkinPathStartArgs))
     asmPath = arg.Replace(SkinPathStartArgs, string.Empty);
    if(arg.StartsWith(SkinStyleStartArgs))
     skinStyle = arg.Replace(SkinStyleStartArgs, string.Empty);
    if(arg.StartsWith(SkinPaletteStartArgs))
     paletteName = arg.Replace(SkinPaletteStartArgs, string.Empty);
   }
   if(!string.IsNullOrEmpty(skinStyle) && File.Exists(asmPath)) {
    Assembly assembly = CYMENEX.Data.Internal.SafeTypeResolver.GetOrLoadAssemblyFrom(asmPath, false);
    SkinManager.Default.RegisterAssembly(assembly);
    UserLookAndFeelDefault.SetSkinStyle(skinStyle, paletteName);
   }
  }

  /// <summary>
  /// Groups palettes by skin name, looks up each skin through a name-only provider and updates its
  /// palettes. Groups whose skin is not found are skipped.
  /// </summary>
  static void UpdateCustomPalettes(ICustomPalettes customPalettes) {
   Dictionary<SvgCustomPaletteKey, SvgPalette> palettes = customPalettes == null ? null : customPalettes.GetPalettes();
   if(palettes == null) return;
   foreach(var group in palettes.GroupBy(x => x.Key.SkinName)) {
    CustomPaletteSkinProvider provider = new CustomPaletteSkinProvider(group.Key);
    Skin skin = CommonSkins.GetSkin(provider);
    if(skin != null) {
     foreach(var pair in group) {
      skin.CustomSvgPalettes.Update(pair.Key, pair.Value);
     }
    }
   }
  }

  static void UpdateFontBehavior(string fontBehavior) {
   WindowsFormsFontBehavior fontBehaviorMode;
   // An unrecognized name leaves the current behavior unchanged, and matching is case-sensitive.
   if(Enum.TryParse<WindowsFormsFontBehavior>(fontBehavior, out fontBehaviorMode))
    WindowsFormsSettings.FontBehavior = fontBehaviorMode;
  }

  static void ResetFontBehavior() {
   WindowsFormsSettings.FontBehavior = WindowsFormsFontBehavior.Default;
  }

  static void SetProcessDPIAwareness(string dpiAwarenessMode) {
   DpiAwarenessKind dpiAwarenessKind;
   if(Enum.TryParse<DpiAwarenessKind>(dpiAwarenessMode, out dpiAwarenessKind))
    DpiAwarenessHelper.Default.SetDpiAware(dpiAwarenessKind);
  }

  /// <summary>
  /// Expects "name;size" with the size in invariant culture, so "Tahoma;9.75" gives Tahoma at 9.75
  /// points. A missing or unparsable size takes the current default font's size. The font is
  /// applied only when its hash differs from the default font's hash, and errors while creating it
  /// are ignored.
  /// </summary>
  static void SetDefaultApplicationFont(string defaultFont) {
   if(string.IsNullOrEmpty(defaultFont)) return;
   var arr = defaultFont.Split(';');
   float size = 0.0f;
   var fonReset = AppearanceObject.DefaultFont;
   if(!(arr.Length >= 2 && float.TryParse(arr[1], NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out size)))
    size = fonReset.Size;
   try {
    var appSettingsFontHashCode = FontHelper.GetFontHashCode(arr[0], FontStyle.Regular, size, GraphicsUnit.Point);
    var defaultFontHashCode = FontHelper.GetFontHashCode(fonReset.Name, fonReset.Style, fonReset.Size, fonReset.Unit);
    if(appSettingsFontHashCode != defaultFontHashCode)
     SetDefaultApplicationFont(new Font(arr[0], size));
   } catch { }
  }

  static void ResetDefaultApplicationFont() {
   FontBehaviorHelper.ForcedFromSettingsFont = null;
   SetDefaultApplicationFont(AppearanceObject.CreateDefaultFont());
  }

  static void SetDefaultApplicationFont(Font font) {
   try {
    FontBehaviorHelper.ForcedFromSettingsFont = font;
    AppearanceObject.DefaultFont = font;
    AppearanceDefault.Control.Font = font;
    AppearanceObject.DefaultMenuFont = font;
   } catch { }
  }

  /// <summary>
  /// True once a message loop runs on the current thread, which is the point where startup loading
  /// is skipped.
  /// </summary>
  static bool IsApplicationAlreadyRunning() {
   return System.Windows.Forms.Application.MessageLoop;
  }
  static UserLookAndFeelDefault UserLookAndFeelDefault { get { return (UserLookAndFeelDefault)UserLookAndFeel.Default; } }

  [EditorBrowsable(EditorBrowsableState.Never)] public static string SkinPathStartArgs = "skinPath:";
  [EditorBrowsable(EditorBrowsableState.Never)] public static string SkinStyleStartArgs = "skinStyle:";
  [EditorBrowsable(EditorBrowsableState.Never)] public static string SkinPaletteStartArgs = "skinPalette:";

 }
}
