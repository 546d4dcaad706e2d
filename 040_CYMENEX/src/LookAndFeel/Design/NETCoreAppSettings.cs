/*
 * Carries a plain copy of the IAppSettings values that can be written to an XML string and read
 * back through SafeXml. FromAppSettings copies every value from an AppSettings instance, keeping
 * custom palettes only as their raw XML. Deserialize returns the copy as IAppSettings, so the same
 * loader can apply it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using CYMENEX.Utils;
using CYMENEX.Utils.Svg;

namespace CYMENEX.LookAndFeel.Design {
 public class NETCoreAppSettings : IAppSettings {
  /// <summary>
  /// Only this factory calls Initialize, which fills and returns the same new instance.
  /// </summary>
  public static NETCoreAppSettings FromAppSettings(AppSettings settings) {
   NETCoreAppSettings appSettings = new NETCoreAppSettings();
   return appSettings.Initialize(settings);
  }
  NETCoreAppSettings Initialize(IAppSettings settings) {
   this.DefaultAppSkin = settings.DefaultAppSkin;
   this.DefaultPalette = settings.DefaultPalette;
   this.RegisterUserSkins = settings.RegisterUserSkins;
   this.RegisterBonusSkins = settings.RegisterBonusSkins;
   this.TouchUI = settings.TouchUI;
   this.CompactUI = settings.CompactUI;
   this.TouchScaleFactor = settings.TouchScaleFactor;
   this.DefaultAppFont = settings.DefaultAppFont;
   this.InternalSkin = settings.InternalSkin;
   this.FontBehavior = settings.FontBehavior;
   this.DirectX = settings.DirectX;
   this.DPIAwarenessMode = settings.DPIAwarenessMode;
   // Palettes are copied as XML text rather than as parsed objects, and are parsed again only when
   // GetPalettes is first called.
   this.CustomPalettes = settings.CustomPalettes == null ? null : new NETCoreAppSettingsCustomPalettes(settings.CustomPalettes.InnerXml);
   return this;
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public string Serialize() {
   using(StringWriter writer = new StringWriter()) {
    SafeXml.Serialize<NETCoreAppSettings>(writer, this);
    return writer.ToString();
   }
  }
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static IAppSettings Deserialize(string xmlString) {
   return SafeXml.Deserialize<NETCoreAppSettings>(xmlString);
  }

  public string DefaultAppSkin { get; set; }
  public string DefaultPalette { get; set; }
  public bool RegisterUserSkins { get; set; }
  public bool RegisterBonusSkins { get; set; }
  public bool TouchUI { get; set; }
  public bool CompactUI { get; set; }
  public float TouchScaleFactor { get; set; }
  public string DefaultAppFont { get; set; }
  public string InternalSkin { get; set; }
  public string FontBehavior { get; set; }
  public bool DirectX { get; set; }
  public string DPIAwarenessMode { get; set; }
  public NETCoreAppSettingsCustomPalettes CustomPalettes { get; set; }

  #region IAppSettings
  ICustomPalettes IAppSettings.CustomPalettes { get { return this.CustomPalettes; } } 
  #endregion
 }
 public class NETCoreAppSettingsCustomPalettes : ICustomPalettes {
  Dictionary<SvgCustomPaletteKey, SvgPalette> palletes;
  /// <summary>
  /// The empty constructor lets the type be created first and then filled through the InnerXml
  /// setter.
  /// </summary>
  public NETCoreAppSettingsCustomPalettes() {
  }
  public NETCoreAppSettingsCustomPalettes(string innerXml) {
   this.InnerXml = innerXml;
  }
  /// <summary>
  /// Parses InnerXml on the first call and caches the result, so changing InnerXml afterwards does
  /// not change the returned palettes.
  /// </summary>
  public Dictionary<SvgCustomPaletteKey, SvgPalette> GetPalettes() {
   if(palletes == null) {
    palletes = new Dictionary<SvgCustomPaletteKey, SvgPalette>();
    CustomPaletteCollection.InitCollectionFromXml(palletes, InnerXml);
   }
   return palletes;
  }
  public string InnerXml { get; set; }
 }
}
