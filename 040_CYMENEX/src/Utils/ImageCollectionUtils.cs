/*
 * Finds image resources embedded in an assembly and loads them, merges image entries of one item
 * type into an image collection, and decides which assemblies may be searched for image resources.
 * Resource names are filtered by a case-sensitive suffix match against a list of extensions.
 * Merging compares entries of exactly the given type in the collection with a new set: it adds the
 * missing ones and, unless selection is preserved, removes the ones that are gone. An assembly is
 * rejected when its name fits the CYMENEX naming pattern or its public key token is in a fixed
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CYMENEX.Data;

namespace CYMENEX.Utils {
	public static class ImageCollectionUtils {
		public static string[] ImageFileExtensions = new string[] { ".bmp", ".jpg", ".gif", ".png" };
		public static List<string> GetImageResourceNames(Assembly asm) {
			return GetImageResourceNames(asm, ImageFileExtensions);
		}
		public static List<string> GetImageResourceNames(Assembly asm, string[] extensions) {
				return asm.GetManifestResourceNames().Where(resource => {
					return IsImageResourceId(resource, extensions);
				}).ToList();
		}
		/// <summary>
		/// Returns null when the resource stream is absent or when Image.FromStream throws for any
		/// reason, so callers cannot tell a missing resource from unreadable data.
		/// </summary>
		public static Image GetImage(Assembly asm, string resource) {
			#pragma warning disable
			Stream stream = asm.GetManifestResourceStream(resource);
			#pragma warning restore
			if (stream == null) return null;
			Image image = null;
			try {
				image = Image.FromStream(stream);
			} catch {
			}
			return image;
		}
		static bool IsImageResourceId(string resource, string[] extensions) {
			for (int i = 0; i < extensions.Length; i++) {
				// EndsWith is case-sensitive here, so a resource ending in ".PNG" is not matched
				// by ".png".
				if(resource.EndsWith(extensions[i]))
					return true;
			}
			return false;
		}
		public static void DoMerge(IImageCollectionBase col, IEnumerable<IImageInfo<object>> newCol, Type itemType, bool preserveSelected) {
			// Exact type comparison, so subclasses of itemType are left out. The query is lazy and
			// is evaluated again each time it is enumerated.
			IEnumerable<IImageInfo<object>> colPart = col.GetImageInfo().Where(img => img.GetType() == itemType);
			// Both change lists are materialized before col is modified, so adding and removing
			// cannot disturb the comparison. Matching uses the items' Equals through Contains.
			List<IImageInfo<object>> added = GetChanges(newCol, colPart).ToList();
			List<IImageInfo<object>> removed = GetChanges(colPart, newCol).ToList();
			foreach (IImageInfo<object> img in added) {
				col.Add(img);
			}
			if (!preserveSelected) {
				foreach (IImageInfo<object> img in removed) {
					col.Remove(img);
				}
			}
		}
		/// <summary>
		/// Lazily yields the items of col1 that col2 lacks, scanning col2 once per item of col1.
		/// </summary>
		public static IEnumerable<IImageInfo<object>> GetChanges(IEnumerable<IImageInfo<object>> col1, IEnumerable<IImageInfo<object>> col2) {
			foreach (IImageInfo<object> item in col1) {
				if(!col2.Contains(item))
					yield return item;					
			}
		}
		public static IList<ImageInfo> FilterByItemType(IList<ImageInfo> col, Type itemType) {
			// An empty input is returned as the same instance; otherwise a new list holding only
			// exact itemType matches is built.
			if(col.Count == 0) return col;
			List<ImageInfo> res = new List<ImageInfo>();
			foreach (ImageInfo img in col) {
				if(img.GetType() == itemType)
					res.Add(img);
			}
			return res;
		}
		static string[] DisabledKeys = new string[] { "b77a5c561934e089", "31bf3856ad364e35", "b03f5f7f11d50a3a", "96d09a1eb7f44a77" };
		public static bool IsAcceptableImageResourceAssembly(string assemblyName, string publicKeyToken) {
			// Returns false for names matching the CYMENEX pattern or for tokens in DisabledKeys
			// (compared case-insensitively). A null or empty token is never treated as standard.
			if(IsCYMENEXAssembly(assemblyName) || IsStandardAssembly(assemblyName, publicKeyToken)) return false;
			return true;
		}
		static bool IsStandardAssembly(string assemblyName, string publicKeyToken) {
			if(string.IsNullOrEmpty(publicKeyToken)) return false;
			return DisabledKeys.Contains(publicKeyToken, StringComparer.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Matches names that start with "CYMENEX." and later contain "v", two digits, a dot and a
		/// digit.
		/// </summary>
		static readonly Regex dxAsmNameRegExp = new Regex("^CYMENEX\\..*v\\d{2}\\.\\d.*", RegexOptions.Compiled);
		static bool IsCYMENEXAssembly(string assemblyName) {
			return dxAsmNameRegExp.IsMatch(assemblyName);
		}
	}
}
