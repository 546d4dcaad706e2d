/*
 * Holds a fuller description of one archive format: flags, lists of extensions and signatures,
 * delegates for creating readers and writers, and the library and format indexes it belongs to.
 * Each Flags_ method tests a single NArcInfoFlags bit. AddExts builds the extension list from
 * space-separated strings, pairing each extension with the added extension at the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace P7ZipSharp
{
    /// <summary>
    /// Pairs a position with a value so AddExts can carry each extension's index through its Select
    /// projection.
    /// </summary>
    class IndexedExt<T, TE>
    {
        public IndexedExt(T index, TE ext)
        {
            Index = index; Ext = ext;
        }
        public T Index { get; }
        public TE Ext { get; }
    }
    public class CArcInfoEx
    {
        public NArcInfoFlags Flags;
        public Func_CreateInArchive CreateInArchive;
        public Func_IsArc IsArcFunc;

        public string Name;

        public List<CArcExtInfo> Exts;
        public Func_CreateOutArchive CreateOutArchive;
        public bool UpdateEnabled;
        public bool NewInterface;

        public uint SignatureOffset;
        public List<byte[]> Signatures;

        public int LibIndex;
        public uint FormatIndex;
        public Guid ClassID;
        /// <summary>
        /// Starts with no flags, null delegates, empty lists and LibIndex of -1; Name, FormatIndex
        /// and ClassID keep their type defaults.
        /// </summary>
        public CArcInfoEx()
        {
            Flags = 0;
            CreateInArchive = null;
            IsArcFunc = null;
            CreateOutArchive = null;
            UpdateEnabled = false;
            NewInterface = false;
            SignatureOffset = 0;
            LibIndex = -1;
            Exts = new List<CArcExtInfo>();
            Signatures = new List<byte[]>();
        }

        public bool Flags_KeepName()
        {
            return (Flags & NArcInfoFlags.kKeepName) != 0;
        }

        public bool Flags_FindSignature()
        {
            return (Flags & NArcInfoFlags.kFindSignature) != 0;
        }

        public bool Flags_AltStreams()
        {
            return (Flags & NArcInfoFlags.kAltStreams) != 0;
        }

        public bool Flags_NtSecure()
        {
            return (Flags & NArcInfoFlags.kNtSecure) != 0;
        }

        public bool Flags_SymLinks()
        {
            return (Flags & NArcInfoFlags.kSymLinks) != 0;
        }

        public bool Flags_HardLinks()
        {
            return (Flags & NArcInfoFlags.kHardLinks) != 0;
        }

        public bool Flags_UseGlobalOffset()
        {
            return (Flags & NArcInfoFlags.kUseGlobalOffset) != 0;
        }

        public bool Flags_StartOpen()
        {
            return (Flags & NArcInfoFlags.kStartOpen) != 0;
        }

        public bool Flags_BackwardOpen()
        {
            return (Flags & NArcInfoFlags.kBackwardOpen) != 0;
        }

        public bool Flags_PreArc()
        {
            return (Flags & NArcInfoFlags.kPreArc) != 0;
        }

        public bool Flags_PureStartOpen()
        {
            return (Flags & NArcInfoFlags.kPureStartOpen) != 0;
        }

        /// <summary>
        /// Returns an empty string when there are no extensions; otherwise the first entry's Ext,
        /// which may itself be null.
        /// </summary>
        public string GetMainExt()
        {
            if (!Exts.Any())
            {
                return string.Empty;
            }
            return Exts.First().Ext;
        }

        /// <summary>
        /// Returns the position of the first extension equal to ext ignoring case, or -1 if none
        /// matches; a null ext matches an entry whose Ext is null.
        /// </summary>
        public int FindExtension(string ext)
        {
            return Exts.FindIndex(info => string.Equals(info.Ext, ext, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Splits both strings on spaces, dropping empty pieces, and adds one entry per extension.
        /// Example: "gz tgz" with "* .tar" gives (gz, empty) and (tgz, .tar); an extension with no
        /// counterpart gets null, and surplus added extensions are ignored.
        /// </summary>
        public void AddExts(string multiExt, string multiAddExt)
        {
            var exts = multiExt.Split(" ", StringSplitOptions.RemoveEmptyEntries);
            var addExts = multiAddExt.Split(" ", StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in exts.Select((ext, index) => new IndexedExt<int, string>(index, ext)))
            {
                var ext = item.Ext;
                string? addExt = null;
                if (item.Index < addExts.Length)
                {
                    addExt = addExts[item.Index];
                    // A lone "*" means an explicitly empty added extension, unlike the null used
                    // when no counterpart exists.
                    if (addExt.Equals("*"))
                    {
                        addExt = string.Empty;
                    }
                }

                Exts.Add(new CArcExtInfo(ext, addExt));
            }
        }

        /// <summary>
        /// Name checks ignore case, so "split" and "SPLIT" both match.
        /// </summary>
        public bool IsSplit()
        {
            return string.Equals(Name, "Split", StringComparison.InvariantCultureIgnoreCase);
        }

        public bool IsRar()
        {
            return string.Equals(Name, "Rar", StringComparison.InvariantCultureIgnoreCase);
        }
    }


}
