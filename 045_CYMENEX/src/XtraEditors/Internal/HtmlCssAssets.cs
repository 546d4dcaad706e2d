/*
 * Reads embedded manifest resources as text and keeps each result in a shared cache keyed by
 * resource name, so later calls reuse the first text read.
 */
namespace CYMENEX.XtraEditors.Internal
{
	using System;
	using System.Collections.Concurrent;
	using System.IO;
	using System.Reflection;

	public static class HtmlCssAssets
	{
		private static readonly ConcurrentDictionary<string, string> cache = new ConcurrentDictionary<string, string>();

		public static string Load(Type type, string assetName) => Load(type.Assembly, assetName);

		public static string Load(Assembly assembly, string assetName) =>
			cache.GetOrAdd(assetName, x =>
			{
				// A missing resource gives a null stream, which the StreamReader constructor
				// rejects.
				using (var stream = assembly.GetManifestResourceStream(x))
				using (var reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			});
	}
}
