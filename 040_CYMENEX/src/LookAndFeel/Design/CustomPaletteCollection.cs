/*
 * Holds custom SVG palettes keyed by skin and palette, and converts them to and from the XML kept
 * in application settings. Reading keeps the raw XML in InnerXml and parses it through
 * InitCollectionFromXml, which NETCoreAppSettingsCustomPalettes also uses. Writing groups the
 * palettes by skin into Skin elements. CustomPaletteSkinProvider is a name-only provider used to
 * look up a skin by its name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Linq;

using CYMENEX.Skins;
using CYMENEX.Skins.Info;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;

namespace CYMENEX.LookAndFeel.Design {
 using System.ComponentModel;

 internal sealed class CustomPaletteSkinProvider : ISkinProvider {
  public CustomPaletteSkinProvider(string skinName) {
   this.SkinName = skinName;
  }
  public string SkinName { get; set; }
 }

 public class CustomPaletteCollection : IXmlSerializable, ICustomPalettes {
  const string elemSkin = "Skin";
  const string elemCustomPaletteCollection = "CustomPaletteCollection";
  const string attrSkinName = "Name";
  Dictionary<SvgCustomPaletteKey, SvgPalette> palettesCore;
  /// <summary>
  /// The dictionary is created on first access, so this property never returns null.
  /// </summary>
  public Dictionary<SvgCustomPaletteKey, SvgPalette> Palettes {
   get {
    if(palettesCore == null) {
     palettesCore = new Dictionary<SvgCustomPaletteKey, SvgPalette>();
    }
    return palettesCore;
   }
  }
  public string InnerXml { get; private set; }
  #region IXmlSerializable
  [EditorBrowsable(EditorBrowsableState.Never)]
  public XmlSchema GetSchema() {
   return null;
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void ReadXml(XmlReader reader) {
   XmlDocument document = SafeXml.CreateDocument(reader);
   InnerXml = document.InnerXml;
   // Adds into the existing dictionary, so reading XML whose keys are already present throws
   // ArgumentException from Dictionary.Add.
   InitCollectionFromXml(Palettes, InnerXml);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static void InitCollectionFromXml(Dictionary<SvgCustomPaletteKey, SvgPalette> palettes, string xml) {
   SkinXmlLoader loader = new SkinXmlLoader();
   Dictionary<string, SvgPaletteDictionary> dict;
   loader.LoadCustomPalettes(xml, out dict);
   foreach(string skinName in dict.Keys) {
    foreach(var pair in dict[skinName]) {
     palettes.Add(new SvgCustomPaletteKey(pair.Key.Index, pair.Key.Name, skinName), pair.Value);
    }
   }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void WriteXml(XmlWriter writer) {
   SkinXmlSerializer serializer = new SkinXmlSerializer();
   XmlDocument document = SafeXml.CreateDocument();
   XmlNode collectionNode = document.AppendChild(document.CreateNode(XmlNodeType.Element, elemCustomPaletteCollection, string.Empty));
   foreach(var group in Palettes.GroupBy(p => p.Key.SkinName)) {
    XmlNode skinNode = collectionNode.AppendChild(document.CreateNode(XmlNodeType.Element, elemSkin, string.Empty));
    skinNode.Attributes.Append(document.CreateAttribute(attrSkinName)).Value = group.Key;
    foreach(var pair in group) {
     XmlNode paletteNode = serializer.SaveSvgPalette(new KeyValuePair<SvgPaletteKey, SvgPalette>(pair.Key, pair.Value));
     skinNode.AppendChild(document.ImportNode(paletteNode, true));
    }
   }
   collectionNode.WriteContentTo(writer);
  }
  #endregion
  #region ICustomPalettes
  Dictionary<SvgCustomPaletteKey, SvgPalette> ICustomPalettes.GetPalettes() {
   return Palettes;
  } 
  #endregion
 }
}
