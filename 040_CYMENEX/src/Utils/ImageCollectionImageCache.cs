/*
 * A process-wide cache maps each assembly name to a dictionary of image holders keyed by resource
 * name. The first lookup for an assembly loads that assembly and wraps a loader for each of its
 * image resource names in a holder. Later lookups for the same assembly reuse that dictionary. A
 * separate registry gives registered assembly names numeric ids starting at 1 and can enumerate
 * the names.
 */
using System ;
using System.Collections.Generic ;
using System.Reflection ;
using System.Drawing ; 
using System.Security ;
using System.Security.Permissions ;
using CYMENEX.Utils.Design ;
using CYMENEX.Data.Utils ;
#pragma warning disable 1591

namespace CYMENEX.Utils {
  public class ImageCollectionImageCache {
    /// <summary>
    /// The outer key is the assembly name and the inner key is the resource name. Both use the
    /// default case-sensitive string comparison.
    /// </summary>
    Dictionary<string, Dictionary<string, ImageValueHolder>> dict;
    static ImageCollectionImageCache cache;

    protected ImageCollectionImageCache() : base() {
      dict = new Dictionary<string, Dictionary<string, ImageValueHolder>>();
    }

    public static ImageCollectionImageCache Cache {
      get {
        if(cache == null)
        {
          cache = new ImageCollectionImageCache();
        }
        return cache;
      }
    }
    
    /// <summary>
    /// Lets callers check whether the cache exists without creating it, which the Cache getter
    /// would do.
    /// </summary>
    public static bool IsCacheCreated
    {
      get
      {
        return cache != null;
      }
    }
    
    /// <summary>
    /// Clears the loaded dictionaries but keeps the instance, so the next lookup for any assembly
    /// loads it again.
    /// </summary>
    public static void Reset()
    {
      if (!IsCacheCreated)
        return;
      Cache.dict.Clear() ;
    }

    public Image GetImage(string assemblyName, string key, bool designMode) {
      ImageValueHolder result = GetImageHolder(assemblyName, key, designMode);
      if (result == null)
        throw new KeyNotFoundException();
      return result.Image;
    }

    public bool ContainsKey(string assemblyName, string key, bool designMode) {
      return GetImageHolder(assemblyName, key, designMode) != null;
    }

    /// <summary>
    /// The assembly's dictionary is stored even when the key is missing. An unknown key therefore
    /// loads the assembly only once, and later misses do not load it again.
    /// </summary>
    protected ImageValueHolder GetImageHolder(string assemblyName, string key, bool designMode) 
	{
      Dictionary<string, ImageValueHolder> current;
      if (!dict.TryGetValue(assemblyName, out current)) 
	  {
        current = LoadImages(assemblyName,designMode);
        dict[assemblyName] = current;
      }
      // Returns null rather than throwing. GetImage turns that null into KeyNotFoundException, and
      // ContainsKey turns it into false.
      return current.ContainsKey(key) ? current[key] : null;
    }

    /// <summary>
    /// If the same resource name is returned twice, the indexer assignment keeps only the last
    /// holder.
    /// </summary>
    [SecuritySafeCritical]
	private Dictionary<string, ImageValueHolder> LoadImages(string assemblyName, bool designMode) 
	{
      Dictionary<string, ImageValueHolder> current = new Dictionary<string, ImageValueHolder>();
      Assembly sourceAssembly = DesignTimeTools.LoadAssembly(assemblyName, designMode);
      foreach (string resourceName in ImageCollectionUtils.GetImageResourceNames(sourceAssembly)) 
	  {
        current[resourceName] = new ImageValueHolder(new ImageValueLoader(sourceAssembly, resourceName));
      }
      return current;
    }    
  }

  public class ImageCollectionRegisteredAssemblies : IEnumerable<string>, IDisposable {
    Dictionary<int, string> assemblies;

    public ImageCollectionRegisteredAssemblies()
      : base() {
      assemblies = new Dictionary<int, string>();
    }

    /// <summary>
    /// The duplicate check is an exact, case-sensitive match. GetAssemblyId ignores case and
    /// returns the first matching pair it enumerates.
    /// </summary>
    public void Register(string assemblyName) {
      if (assemblies.ContainsValue(assemblyName))
        return;
      assemblies.Add(GetNextId(), assemblyName);
    }

    public string GetAssemblyName(int asmId) {
      if (!assemblies.ContainsKey(asmId))
        throw new ArgumentException(String.Format("ImageCollection: '{0}' assembly identifier isn't registered", asmId.ToString()));
      return assemblies[asmId];
    }
    public bool IsEmpty {
      get { return assemblies.Count == 0 ; }
    }
    public int GetAssemblyId(string assemblyName) {
      foreach (KeyValuePair<int, string> pair in assemblies) {
        if (String.Equals(pair.Value, assemblyName, StringComparison.OrdinalIgnoreCase))
          return pair.Key;
      }
      throw new ArgumentException(String.Format("ImageCollection: '{0}' assembly isn't registered", assemblyName));
    }
    /// <summary>
    /// Returns null for a null or empty collection. The registry can still come back empty when
    /// none of the items is a SolutionImageInfo.
    /// </summary>
    public static ImageCollectionRegisteredAssemblies Create(ICollection<ImageInfo> images) {

      if (images == null || images.Count == 0)
        return null;
      var assemblies = new ImageCollectionRegisteredAssemblies();
      foreach (var image in images) {
        SolutionImageInfo solutionImageInfo = image as SolutionImageInfo;
        if (solutionImageInfo != null)
          assemblies.Register(solutionImageInfo.AssemblyName);
      }
      return assemblies;
    }
    /// <summary>
    /// Ids follow the count, so two registered names get 1 and 2 and the third gets 3. Entries are
    /// never removed one by one, so ids stay distinct.
    /// </summary>
    protected int GetNextId() {
      return assemblies.Count + 1;
    }


    #region IDisposable Members

    public void Dispose() {
      Dispose(true);
    }

    /// <summary>
    /// Dispose drops the dictionary reference, so the instance cannot be used afterwards.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (disposing) {
        if (assemblies != null)
          assemblies.Clear();
        assemblies = null;
      }
    }

    #endregion

    #region IEnumerable<string> Members

    IEnumerator<string> IEnumerable<string>.GetEnumerator() {
      return GetAssemblies();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return GetAssemblies();
    }

    protected IEnumerator<string> GetAssemblies() {
      foreach (var pair in assemblies)
        yield return pair.Value;
    }

    #endregion
  }

  /// <summary>
  /// The cast requires the loaded value to be an Image or null. Any other value throws
  /// InvalidCastException.
  /// </summary>
  public class ImageValueHolder : ValueHolder {
    public ImageValueHolder(IValueLoader loader)
      : base(loader) {
    }
    public Image Image {
      get { return (Image)Value; }
    }
  }

}
