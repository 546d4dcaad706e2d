/*
 * Supplies a collection editor that turns on live updates, and an attribute describing an item
 * type the editor can offer. The attribute resolves its type and image from "name, assembly"
 * strings and packs type, image and display name into an ItemTypeInfo.
 */
namespace CYMENEX.Utils.Design
{
    using System;
    using System.Reflection;

    public class DXInstantUpdateCollectionEditor : DXCollectionEditorBase
    {
        public DXInstantUpdateCollectionEditor(Type collectionType) : base(collectionType) { }

        /// <summary>
        /// Returning true switches on the base editor's live update behaviour.
        /// </summary>
        protected override bool AllowLiveUpdates { get { return true; } }
    }

    [AttributeUsage(
        AttributeTargets.Class 
        | AttributeTargets.Property, AllowMultiple = true)]
    public class DXCollectionEditorItemInfoAttribute : Attribute
    {
        static readonly char[] splitChars = new char[] { ',' };
        public DXCollectionEditorItemInfoAttribute(Type itemType)
        {
            this.Type = itemType;
        }
        public DXCollectionEditorItemInfoAttribute(string itemTypeQualifiedName)
        {
            this.Type = Parse(itemTypeQualifiedName, (a, typeName) => Data.Internal.SafeTypeResolver.GetKnownType(a, typeName, false, default(bool?)));
        }
        public Type Type { get; private set; }
        /// <summary>
        /// Keying TypeId on the full type name keeps multiple attributes for different item types
        /// distinct.
        /// </summary>
        public override object TypeId { get { return Type.FullName; } }
        public string Image { get; set; }
        public string ImageUri { get; set; }
        public string DisplayName { get; set; }
        public DXCollectionEditorBase.ItemTypeInfo GetItemTypeInfo()
        {
            System.Drawing.Image image = null;
            // ImageUri wins over Image; with neither set, the image stays null.
            if (!string.IsNullOrEmpty(this.ImageUri))
                image = new DxImageUri(this.ImageUri).GetImage();
            else if (!string.IsNullOrEmpty(this.Image))
                image = Parse(this.Image, (a, imageName) => ResourceImageHelperCore.CreateImageFromResources(imageName, a));
            return new DXCollectionEditorBase.ItemTypeInfo() { Type = this.Type, Image = image, DisplayName = this.DisplayName };
        }
        private static T Parse<T>(string path, Func<Assembly, string, T> getObject)
        {
            // For "Foo.Bar, MyAsm" this gives name "Foo.Bar" and assembly "MyAsm"; extra parts are
            // ignored, and fewer than two parts make ss[1] throw.
            string[] ss = path.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
            string name = ss[0].Trim();
            Assembly assembly = Data.Internal.SafeTypeResolver.GetOrLoadAssembly(ss[1].Trim(), false);
            return getObject(assembly, name);
        }
    }
}
