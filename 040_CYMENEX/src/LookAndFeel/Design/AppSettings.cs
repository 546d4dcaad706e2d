/*
 * Exposes look-and-feel options held as application-scoped settings (skin, palette, font, touch
 * and compact modes, DPI awareness, DirectX painting and custom palettes) through the IAppSettings
 * interface. Each property reads the settings store by its own name through the base indexer.
 * Value-type settings go through GetValue, so an absent value falls back to the same default that
 * the attribute declares. String settings return whatever the store holds. All properties are
 * read-only, so the class only supplies values to consumers such as the settings loader.
 */
using System.Configuration;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using CYMENEX.Utils;
using CYMENEX.Utils.Svg;

namespace CYMENEX.LookAndFeel.Design {
 using System.ComponentModel;

 public class AppSettings : ApplicationSettingsBase, IAppSettings {
  public AppSettings(IComponent component) : base(component) {
  }
  public AppSettings(IComponent component, string test) : base(component, test) {
  }
  /// <summary>
  /// The string is passed to the base as the settings key, which keeps this group of values apart
  /// from other instances; the loader passes an empty string.
  /// </summary>
  public AppSettings(string test) : base(test) {
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue(null)]
  public string DefaultAppSkin {
   get {
    return ((string)(this["DefaultAppSkin"]));
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue(null)]
  public string DefaultPalette {
   get {
    return ((string)(this["DefaultPalette"]));
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("false")]
  public bool RegisterUserSkins {
   get {
    return this.GetValue("RegisterUserSkins", false);
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("false")]
  public bool RegisterBonusSkins {
   get {
    return this.GetValue("RegisterBonusSkins", false);
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("false")]
  public bool TouchUI {
   get {
    return this.GetValue("TouchUI", false);
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("false")]
  public bool CompactUI {
   get {
    return this.GetValue("CompactUI", false);
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("2.0")]
  public float TouchScaleFactor {
   get {
    // The fallback 2f matches the declared default, and the loader treats exactly 2 as unchanged.
    return this.GetValue("TouchScaleFactor", 2f);
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("")]
  public string DefaultAppFont {
   get {
    return ((string)(this["DefaultAppFont"]));
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("")]
  public string InternalSkin {
   get {
    return ((string)(this["InternalSkin"]));
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("")]
  public string FontBehavior {
   get {
    return ((string)(this["FontBehavior"]));
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("false")]
  public bool DirectX {
   get {
    return this.GetValue("DirectX", false);
   }
  }

  [ApplicationScopedSetting()]
  [DebuggerNonUserCode()]
  [DefaultSettingValue("")]
  public string DPIAwarenessMode {
   get {
    return ((string)(this["DPIAwarenessMode"]));
   }
  }

  [global::System.Configuration.ApplicationScopedSettingAttribute()]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Configuration.DefaultSettingValueAttribute(null)]
  public global::CYMENEX.LookAndFeel.Design.CustomPaletteCollection CustomPaletteCollection {
   get {
    return ((global::CYMENEX.LookAndFeel.Design.CustomPaletteCollection)(this["CustomPaletteCollection"]));
   }
  }

  #region IAppSettings
  /// <summary>
  /// The interface exposes the palettes as ICustomPalettes, while the public property keeps the
  /// concrete collection type for the settings system.
  /// </summary>
  ICustomPalettes IAppSettings.CustomPalettes { get { return this.CustomPaletteCollection; } }
  #endregion

  /// <summary>
  /// Returns defaultValue when the store yields null. Otherwise it unboxes, so the stored object
  /// must be exactly T; a boxed double read as a float setting would throw InvalidCastException.
  /// </summary>
  T GetValue<T>(string propertyName, T defaultValue) where T : struct {
   object val = this[propertyName];
   if(val == null)
    return defaultValue;
   return (T)val;
  }
 }
}
