/*
 * Builds and queries an include/exclude filter over paths split into name parts. CCensor groups
 * patterns by a literal leading prefix into CPair entries, each heading a tree of CCensorNode
 * nodes keyed by directory name. Each CItem holds a pattern's remaining parts plus flags for
 * files, directories, recursion and wildcard use. Adding an item walks its leading literal parts
 * down the tree, creating nodes as needed, and stores the rest where the walk stops. At each
 * level, a lookup checks exclude items before include items, so an exclusion wins. Paths can be
 * queued with AddPreItem and moved into the trees later by AddPathsToCensor.
 */
using P7ZipSharp.NWindows.NFile.NDir;

namespace P7ZipSharp.NWildcard;

public class CItem
{
	public List<string> PathParts;
	public bool Recursive;
	public bool ForFile;
	public bool ForDir;
	public bool WildcardMatching;
	
	public CItem()
	{
		PathParts = new List<string>();
	}
	
	/// <summary>
	/// True only for a single "*" part that uses wildcard matching and applies to both files and
	/// directories.
	/// </summary>
	public bool AreAllAllowed()
	{
		return ForFile && ForDir && WildcardMatching &&  PathParts.Count == 1 && PathParts.First() == "*";
	}
	
	/// <summary>
	/// Slides the pattern along the path, trying offsets i from startPos to endPos and comparing
	/// PathParts[j] with pathParts[j+i]. Example: pattern [a], recursive, for files and dirs,
	/// checked against file path [x,a]: delta is 1, startPos 0, endPos 1; offset 0 fails on x and
	/// offset 1 matches.
	/// </summary>
	public bool CheckPath(List<string> pathParts, bool isFile)
	{
		if (!isFile && !ForDir)
			return false;
	    
		int delta = pathParts.Count - PathParts.Count;
		if (delta < 0)
			return false;
		int startPos = 0;
		int endPos = 0;
		
		if (isFile)
		{
			// A file-only pattern must match the end of the path: if recursive, only the last
			// offset is tried; if not, the lengths must be equal.
			if (!ForDir)
			{
				if (Recursive)
					startPos = delta;
				else if (delta != 0)
					return false;
			}
			// A directory-only pattern can't match a file by its full path, only one of its parent
			// directories.
			if (!ForFile && (delta == 0))
				return false;
		}
		
		if (Recursive)
		{
			endPos = delta;
			// Drops the last offset so a directory-only pattern never lines up with the file name
			// itself.
			if (isFile && !ForFile)
				endPos = delta - 1;
		}
		
		for (int i = startPos; i <= endPos; i++)
		{
			int j;
			for (j = 0; j < PathParts.Count; j++)
			{
				if (WildcardMatching)
				{
					if (Wildcard.DoesWildcardMatchName(PathParts[j], pathParts[j + i]))
						continue;
				}
				else
				{
					if (Wildcard.CompareFileNames(PathParts[j], pathParts[j + i]) == 0)
						continue;
				}
				break;
			}
			// The inner loop ran to the end, so every pattern part matched at this offset.
			if (j == PathParts.Count)
				return true;
		}
		return false;
	}
}

public class CCensorNode
{
	/// <summary>
	/// Null for a root node; CheckPathToRoot stops there.
	/// </summary>
	private readonly CCensorNode _parent;
	
	public string Name;
	
	public List<CCensorNode> SubNodes;
	
	public List<CItem> IncludeItems;
	
	public List<CItem> ExcludeItems;
	
	bool CheckPathCurrent(bool include, List<string> pathParts, bool isFile)
	{
		var items = include ? IncludeItems : ExcludeItems;
		foreach (var item in items)
		{
			if (item.CheckPath(pathParts, isFile))
				return true;
		}
		return false;
	}
	
	void AddItemSimple(bool include, CItem item)
	{
		if (include)
			IncludeItems.Add(item);
		else
			ExcludeItems.Add(item);
	}
	
	public CCensorNode() : this(null, null) {}

	public CCensorNode(string name, CCensorNode parent)
	{
		Name = name;
		_parent = parent;
		SubNodes = new List<CCensorNode>();
		IncludeItems = new List<CItem>();
		ExcludeItems = new List<CItem>();
	}

	/// <summary>
	/// Reports whether some rule here or deeper decides the path, with include giving the verdict.
	/// An exclusion at this node decides at once. Otherwise a deciding result from the sub-node
	/// named by the first part overrides this node's include result.
	/// </summary>
	public bool CheckPathVect(List<string> pathParts, bool isFile, out bool include)
	{
		if (CheckPathCurrent(false, pathParts, isFile))
		{
			include = false;
			return true;
		}
		
		include = true;
		bool res = CheckPathCurrent(true, pathParts, isFile);
		// With one part left there is no directory level to descend into.
		if (pathParts.Count <= 1)
			return res;
		
		int index = FindSubNode(pathParts.First());
		if (index >= 0)
		{
			var pathParts2 = pathParts.Skip(1).ToList();
			if (SubNodes[index].CheckPathVect(pathParts2, isFile, out include))
				return true;
		}
		return res;
	}

	/// <summary>
	/// True only for an unnamed node with no children, no excludes and exactly one catch-all
	/// include item.
	/// </summary>
	public bool AreAllAllowed()
	{
		if (!string.IsNullOrEmpty(Name))
			return false;

		if (SubNodes.Any())
			return false;

		if(ExcludeItems.Any())
			return false;

		if (IncludeItems.Count != 1)
			return false;
		return IncludeItems.First().AreAllAllowed();
	}

	public int FindSubNode(string name)
	{
		for (int i = 0; i < SubNodes.Count; i++)
		{
			if (Wildcard.CompareFileNames(SubNodes[i].Name, name) == 0)
				return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Moves the item down the tree one leading part at a time, removing each part from
	/// item.PathParts, so the stored item keeps only its tail. The descent stops at a part
	/// containing a wildcard. The exception is the part at ignoreWildcardIndex, which counts down
	/// by one per level, so only that one position is taken literally. The default of -1 never
	/// reaches 0.
	/// </summary>
	public void AddItem(bool include, CItem item, int ignoreWildcardIndex = -1)
	{
		if (item.PathParts.Count <= 1)
		{
			// A last part without wildcard characters is compared by plain name, so the flag is
			// cleared.
			if(item.PathParts.Count > 0 && item.WildcardMatching &&
			   !Wildcard.DoesNameContainWildcard(item.PathParts.First()))
				item.WildcardMatching = false;
			AddItemSimple(include, item);
			return;
		}
		var name = item.PathParts.First();
		if (item.WildcardMatching && ignoreWildcardIndex != 0 && Wildcard.DoesNameContainWildcard(name))
		{
			AddItemSimple(include, item);
			return;
		}
		var index = FindSubNode(name);
		CCensorNode subNode;
		if (index >= 0)
			subNode = SubNodes[index];
		else
		{
			subNode = new CCensorNode(name, this);
			SubNodes.Add(subNode);
		}
		item.PathParts.RemoveAt(0);
		subNode.AddItem(include, item, ignoreWildcardIndex - 1);
	}
	public void AddItem(bool include, string path, bool recursive, bool forFile,
		bool forDir, bool wildcardMatching)
	{
		CItem item = new CItem();
		Wildcard.SplitPathToParts(path, out item.PathParts);
		item.Recursive = recursive;
		item.ForFile = forFile;
		item.ForDir = forDir;
		item.WildcardMatching = wildcardMatching;
		AddItem(include, item, -1);
	}
	
	/// <summary>
	/// Empty paths are ignored. A trailing separator makes the item directory-only: the separator
	/// is stripped and forFile is cleared.
	/// </summary>
	public void AddItem2(bool include, string path, bool recursive, bool wildcardMatching)
	{
		if (string.IsNullOrEmpty(path))
			return;
		
		bool forFile = true;
		bool forDir = true;
		var newPath = path;
		if (MyString.IsPathSepar(path.Last()))
		{
			newPath = newPath.Remove(newPath.Length-1);
			forFile = false;
		}
		
		AddItem(include, newPath, recursive, forFile, forDir, wildcardMatching);		
		
	}
	
	/// <summary>
	/// True if some include item here can match below this node, because it is recursive or has
	/// more than one part.
	/// </summary>
	public bool NeedCheckSubDirs()
	{
		foreach (var item in IncludeItems)
		{
			if (item.Recursive || item.PathParts.Count > 1)
				return true;
 		}
		return false;
	}

	public bool AreThereIncludeItems()
	{
		if (IncludeItems.Count > 0)
			return true;
		foreach (var t in SubNodes)
		{
			if (t.AreThereIncludeItems())
				return true;
		}

		return false;
	}

	/// <summary>
	/// Checks this node's rules, then prepends this node's name to pathParts and asks the parent,
	/// so rules higher up see the path relative to themselves. pathParts is changed in place.
	/// </summary>
	public bool CheckPathToRoot(bool include, List<string> pathParts, bool isFile)
	{
		if (CheckPathCurrent(include, pathParts, isFile))
			return true;
		
		if (_parent == null)
			return false;
		
		pathParts.Insert(0, Name);
		return _parent.CheckPathToRoot(include, pathParts, isFile);
	}
	
	/// <summary>
	/// Adds fromNodes' exclude items here and recursively merges them into same-named children,
	/// creating missing ones. The CItem references are shared, not cloned.
	/// </summary>
	public void ExtendExclude(CCensorNode fromNodes)
	{
		ExcludeItems.AddRange(fromNodes.ExcludeItems);
		
		foreach (var trNode in fromNodes.SubNodes)
		{
			var index = FindSubNode(trNode.Name);
			CCensorNode nextNode;
			if (index >= 0)
				nextNode = SubNodes[index];
			else
			{
				nextNode = new CCensorNode(trNode.Name, this);
				SubNodes.Add(nextNode);
			}
			nextNode.ExtendExclude(trNode);
		}
	}
	
}


public class CPair
{
    public string Prefix;
	public CCensorNode Head;
	
	public CPair(string prefix)
	{
		Prefix = prefix;
		Head = new CCensorNode();
	}
	
}

/// <summary>
/// A queued path waiting for AddPathsToCensor; defaults are include, non-recursive, wildcard
/// matching.
/// </summary>
public class CCensorPath
{
	public string Path;
	public bool Include;
	public bool Recursive;
	public bool WildcardMatching;
	
	public CCensorPath()
	{
		Path = null;
		Include = true;
		Recursive = false;
		WildcardMatching = true;
	}
}



public class CCensor
{
	public List<CPair> Pairs;
	public List<CCensorPath> CensorPaths;

	int FindPrefix(string prefix)
	{
		for (int i = 0; i < Pairs.Count; i++)
		{
			if (Wildcard.CompareFileNames(Pairs[i].Prefix, prefix) == 0)
				return i;
		}
		return -1;
	}
	
	public CCensor()
	{
		Pairs = new List<CPair>();
		CensorPaths = new List<CCensorPath>();
	}
	
	public bool AllAreRelative() 
	{
		// True, if include path resrticted to current Dir only
		return Pairs.Count == 1 && string.IsNullOrEmpty(Pairs.First().Prefix);
	}
	
	/// <summary>
	/// Splits the path, moves its leading parts into a prefix string (except in k_AbsPath mode),
	/// finds or creates the CPair for that prefix and adds the remaining parts as one item to its
	/// tree.
	/// </summary>
	public void AddItem(ECensorPathMode pathMode, bool include, string path,
		bool recursive, bool wildcardMatching)
	{
		if (string.IsNullOrEmpty(path))
			throw new CException("Empty file path");
	    
		List<string> parts;
		Wildcard.SplitPathToParts(path, out parts);
		
		bool forFile = true;
		// A trailing separator leaves an empty last part; it is removed and the item becomes
		// directory-only.
		if (string.IsNullOrEmpty(parts.Last()))
		{
	        // There was a bug in P7ZIP: "7za u -r dir/" updated name "dir" without slash instead "dir/"
			forFile = false;
			parts.RemoveAt(parts.Count-1); 
		}
		
		var prefix = string.Empty;
		int ignoreWildcardIndex = -1;
		
		// A path starting with parts "", "" and "?" gets its third part treated literally, but
		// only in k_AbsPath mode, since the next branch resets the index.
		if (parts.Count >= 3)
		{
			if (string.IsNullOrEmpty(parts[0]) && string.IsNullOrEmpty(parts[1]) && parts[2] == "?")
				ignoreWildcardIndex = 2;
		}
		
		if (pathMode != ECensorPathMode.k_AbsPath)
		{
			ignoreWildcardIndex = -1;
			
			int numPrefixParts = Wildcard.GetNumPrefixParts(parts);
			int stop = numPrefixParts;
			// Outside k_FullPath, once there are root parts, every part but the last goes into the
			// prefix. For example, 1 root part among 4 parts gives stop 3.
			if(pathMode != ECensorPathMode.k_FullPath && numPrefixParts != 0 && parts.Count > numPrefixParts)
				stop = parts.Count - 1;
			
			int trickPos = -1;
			for (int i = numPrefixParts; i < parts.Count; i++)
			{
				string s = parts[i];
				if(s=="..")
					trickPos = i;
				if(s==".")
					trickPos = i;
			}
			// A "." or ".." part after the root parts forces the prefix to take all parts when it
			// is last, otherwise all but the last.
			if (trickPos >= 0)
			{
				if (trickPos == (parts.Count - 1))
					stop = parts.Count;
				else
					stop = parts.Count - 1;
			}
			
			for (int i = 0; i < stop; i++)
			{
				var part = parts.First();
				// The prefix stops at the first wildcard part past the root parts, so wildcards
				// stay in the item for matching.
				if (wildcardMatching && (i >= numPrefixParts) && Wildcard.DoesNameContainWildcard(part))
					break;
				prefix += part;
				MyString.Add_PathSepar(ref prefix);
				parts.RemoveAt(0);
			}
		}
		
		var index = FindPrefix(prefix);
		CPair pair;
		
		if (index >= 0)
			pair = Pairs[index];
		else
		{
			pair = new CPair(prefix);
			Pairs.Add(pair);
		}
		
		if (pathMode != ECensorPathMode.k_AbsPath)
		{
			// If nothing remains after the prefix, the item becomes a non-recursive "*" for files
			// and directories: the direct contents of the prefix.
			if(!parts.Any() || ((parts.Count == 1) && string.IsNullOrEmpty(parts.First())))
			{
				parts.Clear();
				parts.Add("*");
				
				forFile = true;
				wildcardMatching = true;
				recursive = false;
			}
		}
		CItem item = new CItem{PathParts=parts, ForDir=true, ForFile=forFile, Recursive=recursive,
			WildcardMatching=wildcardMatching};
		pair.Head.AddItem(include, item, ignoreWildcardIndex);
	}
	
	
	/// <summary>
	/// Copies the exclude rules of the empty-prefix pair into every other pair's tree, so relative
	/// exclusions also apply under other prefixes. If no pair has an empty prefix, nothing changes.
	/// </summary>
	public void ExtendExclude()
	{
		int freeNode;
		for (freeNode = 0; freeNode < Pairs.Count; freeNode++)
		{
			if (string.IsNullOrEmpty(Pairs[freeNode].Prefix))
				break;
		}
		if (freeNode == Pairs.Count)
			return;
		int pos = freeNode;
		for (freeNode = 0; freeNode < Pairs.Count; freeNode++)
		{
			if (pos == freeNode)
				continue;
			Pairs[freeNode].Head.ExtendExclude(Pairs[pos].Head);
		}
	}
	
	/// <summary>
	/// Adds every queued path with the same path mode, then empties the queue.
	/// </summary>
	public void AddPathsToCensor(ECensorPathMode censorPathMode)
	{
		foreach (var path in CensorPaths)
		{
			AddItem(censorPathMode, path.Include, path.Path, path.Recursive, path.WildcardMatching);
		}
		CensorPaths.Clear();
	}
	
	public void AddPreItem(bool include, string path, bool recursive, bool wildcardMatching)
	{
		CCensorPath censorPath = new CCensorPath{Path=path, Include=include, Recursive=recursive, WildcardMatching=wildcardMatching};
		CensorPaths.Add(censorPath);
	}
	
	public void AddPreItem(string path)
	{
		AddPreItem(true, path, false, false);
	}

	public void AddPreItem_Wildcard()
	{
		string name = "*";
		AddPreItem(true, name, false, true);
	}
	
}
