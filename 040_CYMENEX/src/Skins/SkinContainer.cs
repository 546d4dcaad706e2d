/*
 * Holds one named skin's Skin objects, one per product, in a hashtable keyed by product id. A
 * container built from a name counts as loaded. One built from a SkinCreator fills itself on the
 * first Load, which every GetSkin and RegisterSkin call triggers. The clone methods copy the
 * container under a new name, either by cloning each product skin or by cloning the creator, and
 * can register the copy in SkinManager.Default.Skins. Setting Template or IsEmbedded checks that a
 * non-embedded template is registered and reports it when missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Utils.Internal;

using CYMENEX.Skins;
using CYMENEX.Skins.Info;

namespace CYMENEX.Skins {
	public class SkinContainer {
		bool loaded;
		Hashtable products;
		string skinName;
		SkinCreator creator;
		internal bool embedded;
		string template;

		/// <summary>
		/// With no creator there is nothing to load, so Load returns at once.
		/// </summary>
		public SkinContainer(string skinName) {
			this.skinName = skinName;
			loaded = true;
			SkinCounters.SkinContainerCounter++;
		}
		/// <summary>
		/// Starts unloaded; the creator's content arrives on the first Load.
		/// </summary>
		public SkinContainer(SkinCreator creator) { 
			this.creator = creator;
			this.skinName = creator.SkinName;
			SkinCounters.SkinContainerCounter++;
		}
		public SkinContainer Clone(string skinName) {
			return Clone(skinName, true);
		}
		/// <summary>
		/// Without registration or without a creator, each product skin is deep-cloned into a new
		/// name-only container. When registering on this path, any entry with that name is removed
		/// first. Otherwise the creator is cloned, the new container is added only if the name is
		/// free, and it is loaded at once. Clone below follows the same steps with shallow skin
		/// clones.
		/// </summary>
		[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public SkinContainer DeepClone(string skinName, bool register) {
			SkinContainer container = null;
			if(!register || Creator == null) {
				if(register)
					SkinManager.Default.Skins.Remove(skinName);
				container = new SkinContainer(skinName);
				foreach(SkinProductId id in Enum.GetValues(typeof(SkinProductId))) {
					Skin skin = GetSkin(id);
					if(skin == null)
						continue;
					SkinBuilder builder = new SkinBuilder(skinName);
					builder.skin = skin.DeepClone(skinName) as Skin;
					container.RegisterSkin(id, builder);
					if(register)
						SkinManager.Default.Skins.Add(container);
				}
				return container;
			}
			container = new SkinContainer(Creator.Clone(skinName));
			if(SkinManager.Default.Skins[skinName] == null)
				SkinManager.Default.Skins.Add(container);
			container.Load();
			return container;
		}
		public SkinContainer Clone(string skinName, bool register) {
			SkinContainer container = null;
			if(!register || Creator == null) {
				if(register)
					SkinManager.Default.Skins.Remove(skinName);
				container = new SkinContainer(skinName);
				foreach(SkinProductId id in Enum.GetValues(typeof(SkinProductId))) {
					Skin skin = GetSkin(id);
					if(skin == null)
						continue;
					SkinBuilder builder = new SkinBuilder(skinName);
					builder.skin = skin.Clone(skinName) as Skin;
					container.RegisterSkin(id, builder);
					if(register)
						SkinManager.Default.Skins.Add(container);
				}
				return container;
			}
			container = new SkinContainer(Creator.Clone(skinName));
			if(SkinManager.Default.Skins[skinName] == null)
				SkinManager.Default.Skins.Add(container);
			container.Load();
			return container;
		}

		/// <summary>
		/// Each key goes through GetSkin, which calls Load, before the enumerator is returned.
		/// </summary>
		public IDictionaryEnumerator GetDictionaryEnumerator() {
			foreach(DictionaryEntry entry in Products)
				GetSkin(entry.Key);
			return Products.GetEnumerator();
		}
		/// <summary>
		/// The order follows the SkinProductId values, and products without a skin are skipped.
		/// </summary>
		public Skin[] GetSkins() {
			List<Skin> skins = new List<Skin>();
			foreach(SkinProductId productId in Enum.GetValues(typeof(SkinProductId))) {
				Skin skin = GetSkin(productId);
				if(skin != null)
					skins.Add(skin);
			}
			return skins.ToArray();
		}
		#region Internal properties
		protected internal SkinCreator Creator {
			get { return creator; }
		}
		internal void SetCreator(SkinCreator creator) {
			// Marks the container unloaded so the next Load runs the new creator.
			loaded = false;
			this.creator = creator;
		}
		public bool Loaded { get { return loaded; } }
		protected void SetLoaded() { loaded = true; }
		public string SkinName { get { return skinName; } }
		protected internal void SetSkinName(string name) {
			skinName = name;
			// Skins are renamed only when already loaded, because GetSkins would otherwise trigger
			// Load.
			if(Loaded) {
				foreach(Skin skin in GetSkins())
					skin.SetSkinName(name);
			}
		}
		protected internal Hashtable Products {
			get {
				if(products == null)
					products = new Hashtable(ProductsKeyComparer.Instance);
				return products;
			}
		}
		#endregion
		public Skin GetSkin(object productId) {
			Load();
			// A container that has never registered a skin returns null without creating the
			// table.
			if(products == null) return null;
			return Products[productId] as Skin;
		}
		public Skin CommonSkin {
			get {
				return GetSkin(SkinProductId.Common);
			}
		}
		public Skin RegisterSkin(object productId, SkinBuilder builder) {
			// Registers nothing when the skin's name differs from the container's; an existing
			// entry for the same product is replaced.
			if(productId == null || builder == null || builder.Skin.Name != SkinName)
				return null;
			Load();
			Products[productId] = builder.Skin;
			builder.Skin.ProductId = productId;
			builder.Skin.SetContainer(this);
			return builder.Skin;
		}
		/// <summary>
		/// Adds a skin only for a product that has none yet, and the deep copy keeps the template
		/// skin's name.
		/// </summary>
		[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public void AddMissedSkin(object productId, Skin templateSkin) {
			if(productId == null || templateSkin == null)
				return;
			if(GetSkin(productId) != null)
				return;
			Skin skin = templateSkin.DeepClone(templateSkin.Name) as Skin;
			skin.SetContainer(this);
			Products[productId] = skin;
		}

		public virtual void Load() {
			if(Loaded) return;
			// Loaded is set before the creator runs, so any Load reached during Creator.Load
			// returns at once instead of recursing.
			SetLoaded();
			if(Creator != null) {
				Creator.Load();
			}
		}
		public string Template {
			get { return template; }
			set {
				if(template == value) return;
				template = value;
				ValidateTemplateName();
			}
		}
		public bool IsEmbedded {
			get { return embedded; }
			internal set { 
				if(embedded == value) return;
				embedded = value;
				ValidateTemplateName();
			}
		}
		/// <summary>
		/// The template skin must already be in SkinManager.Default.Skins when Template is set or
		/// embedding is switched off, or the exception is built and muted.
		/// </summary>
		void ValidateTemplateName() {
			if(!string.IsNullOrEmpty(template) && !IsEmbedded && SkinManager.Default.Skins[template] == null)
				UnknownTemplateNameException.Mute(SkinName, template);
		}
		sealed class ProductsKeyComparer : IEqualityComparer {
			#region IEqualityComparer
			bool IEqualityComparer.Equals(object x, object y) {
				return x.Equals(y);
			}
			/// <summary>
			/// Enum keys hash to their integer value, but Equals still compares types, so a boxed
			/// int 3 and the product id with value 3 share a hash without matching.
			/// </summary>
			int IEqualityComparer.GetHashCode(object obj) {
				if(obj is SkinProductId)
					return (int)((SkinProductId)obj);
				return obj.GetHashCode();
			}
			#endregion
			internal static readonly ProductsKeyComparer Instance = new ProductsKeyComparer();
		}
		internal sealed class UnknownTemplateNameException : Exception {
			static readonly string messageFormat = "The {0} skin is derived from the unknown template skin - {1}."  + Environment.NewLine +
					"Ensure that you register this template skin before the custom skin registration. " +
						"To register a template skin from the BonusSkins library, call the BonusSkins.Register method."  + Environment.NewLine +
					"For more information, see " + helpLink;
			const string helpLink = "bonus-and-custom-skin-registration";
			UnknownTemplateNameException(string skinName, string templateName) 
				: base(string.Format(messageFormat, skinName, templateName)) {
				TemplateName = string.Format("Skin:{0}, Template:{1}", skinName, templateName);
			}
			public string TemplateName { get; private set; }
			/// <summary>
			/// This is the only path that builds the exception; it is passed to
			/// PaintApiTrace.MuteWhenNotCritical keyed by the skin/template string, not thrown
			/// here.
			/// </summary>
			public static void Mute(string skinName, string templateName) {
				var ex = new UnknownTemplateNameException(skinName, templateName);
				PaintApiTrace.MuteWhenNotCritical(ex.TemplateName, ex);
			}
		}
	}
}
