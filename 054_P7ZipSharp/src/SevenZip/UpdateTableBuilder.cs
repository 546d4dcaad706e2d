/*
 * Turns an archive update request into an ordered table of descriptors, each of which either
 * copies an existing entry or writes an incoming one, plus a map from each Write's table position
 * to its incoming SourceIndex. Build validates the inputs and then dispatches on CompressionMode.
 * Overwrite writes only the incoming entries. Append copies the existing entries that have no
 * match and then writes every incoming entry. Update and Freshen keep the existing order and
 * rewrite an entry whose incoming time is newer; Update also appends incoming entries that have no
 * match. All of them share AddCopy, AddWrite and a path-keyed index of incoming entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SevenZip
{
    internal static class UpdateTableBuilder
    {
        /// <summary>
        /// Fills descriptors in output order; writeSlotToSourceIndex gets one key per Write
        /// descriptor, equal to its table position, and none for Copy descriptors.
        /// </summary>
        public static void Build(
            CompressionMode mode,
            IReadOnlyList<ArchiveFileInfo>? existing,
            IReadOnlyList<IncomingEntry> incoming,
            out List<UpdateItemDescriptor> descriptors,
            out Dictionary<int, int> writeSlotToSourceIndex)
        {
            descriptors = new List<UpdateItemDescriptor>();
            writeSlotToSourceIndex = new Dictionary<int, int>();

            Validate(mode, existing, incoming);

            switch (mode)
            {
                case CompressionMode.CreateOrOverwrite:
                    BuildCreateOrOverwrite(incoming, descriptors, writeSlotToSourceIndex);
                    break;

                case CompressionMode.CreateOrAppend:
                    BuildCreateOrAppend(existing, incoming, descriptors, writeSlotToSourceIndex);
                    break;

                case CompressionMode.Update:
                    BuildUpdate(existing, incoming, descriptors, writeSlotToSourceIndex);
                    break;

                case CompressionMode.Freshen:
                    BuildFreshen(existing, incoming, descriptors, writeSlotToSourceIndex);
                    break;

                default:
                    // Any other value, including an undefined cast, throws.
                    throw new ArgumentOutOfRangeException(
                        nameof(mode),
                        $"Unsupported CompressionMode: {mode}.");
            }
        }

        // ============================================================
        // Validation
        // ============================================================

        private static void Validate(
            CompressionMode mode,
            IReadOnlyList<ArchiveFileInfo>? existing,
            IReadOnlyList<IncomingEntry> incoming)
        {
            // CreateOrOverwrite and CreateOrAppend skip every check, so they accept a null
            // existing list and entries without times.
            if (mode != CompressionMode.Update && mode != CompressionMode.Freshen)
            {
                return;
            }

            if (existing == null)
            {
                throw new SevenZipCompressionFailedException(
                    $"CompressionMode.{mode} requires an existing archive.");
            }

            // Update/Freshen compare the existing entry's LastWriteTime against the
            // incoming entry. Stream-based incoming entries cannot supply a time,
            // so they cannot participate in these comparisons.
            foreach (var item in incoming)
            {
                // Directories are exempt, but a directory without a time never counts as newer, so
                // a matching existing directory is copied.
                if (!item.IsDirectory && item.LastWriteTime == null)
                {
                    throw new InvalidOperationException(
                        $"CompressionMode.{mode} cannot be applied to stream-based entries " +
                        $"because the modification time is unavailable. " +
                        $"Entry: \"{item.ArchivePath}\".");
                }
            }
        }

        // ============================================================
        // CreateOrOverwrite
        //
        // The output archive is discarded, so the table is built purely
        // from the incoming set, in incoming order.
        // ============================================================

        private static void BuildCreateOrOverwrite(
            IReadOnlyList<IncomingEntry> incoming,
            List<UpdateItemDescriptor> descriptors,
            Dictionary<int, int> writeMap)
        {
            // Each incoming entry becomes a Write at slot i, so the map is i to SourceIndex, and
            // nothing from the existing archive is kept.
            for (int i = 0; i < incoming.Count; i++)
            {
                AddWrite(descriptors, writeMap, incoming[i].SourceIndex);
            }
        }

        // ============================================================
        // CreateOrAppend
        //
        // Existing entries keep their relative order and are followed by
        // the incoming set. Any existing entry matching an incoming path
        // is replaced.
        // ============================================================

        private static void BuildCreateOrAppend(
            IReadOnlyList<ArchiveFileInfo>? existing,
            IReadOnlyList<IncomingEntry> incoming,
            List<UpdateItemDescriptor> descriptors,
            Dictionary<int, int> writeMap)
        {
            var incomingIndex = BuildIncomingIndex(incoming);

            if (existing != null)
            {
                foreach (var entry in existing)
                {
                    // Existing names are normalized, but incoming ArchivePath is used as given, so
                    // a match depends on incoming paths already being in normalized form under
                    // PathComparer.
                    var path = ArchivePathHelper.Normalize(entry.FileName);

                    // Superseded by an incoming entry: excluded here. The incoming
                    // loop below writes the replacement.
                    if (incomingIndex.ContainsKey(path))
                    {
                        continue;
                    }

                    // A null existing list yields no copies; each copy's SourceIndex is the
                    // entry's own Index, whatever position it takes in the new table.
                    AddCopy(descriptors, entry.Index, entry);
                }
            }

            // Every incoming entry is written after all copies, replacements included. Example:
            // existing [a, b] and incoming [b, c] give Copy a, Write b at slot 1 and Write c at
            // slot 2.
            for (int i = 0; i < incoming.Count; i++)
            {
                AddWrite(descriptors, writeMap, incoming[i].SourceIndex);
            }
        }

        // ============================================================
        // Update
        //
        // Existing entries keep their relative order. An entry is rewritten
        // when the incoming version is newer; otherwise it is copied
        // verbatim. Incoming entries with no existing counterpart are
        // appended.
        // ============================================================

        private static void BuildUpdate(
            IReadOnlyList<ArchiveFileInfo>? existing,
            IReadOnlyList<IncomingEntry> incoming,
            List<UpdateItemDescriptor> descriptors,
            Dictionary<int, int> writeMap)
        {
            var incomingIndex = BuildIncomingIndex(incoming);

            // existing cannot be null here, since Validate throws for null in Update and Freshen.
            foreach (var entry in existing!)
            {
                var path = ArchivePathHelper.Normalize(entry.FileName);

                // Only a strictly newer incoming time triggers a rewrite. When the times are equal
                // or older, the existing entry is copied and the incoming entry is dropped,
                // because the append pass skips paths already present.
                if (incomingIndex.TryGetValue(path, out var incomingEntry) &&
                    incomingEntry.LastWriteTime is { } incomingTime &&
                    incomingTime > entry.LastWriteTime)
                {
                    AddWrite(descriptors, writeMap, incomingEntry.SourceIndex);
                    continue;
                }

                AddCopy(descriptors, entry.Index, entry);
            }

            // Incoming entries that match no existing entry are appended.
            var existingPaths = new HashSet<string>(
                existing!.Select(e => ArchivePathHelper.Normalize(e.FileName)),
                ArchivePathHelper.PathComparer);

            foreach (var item in incoming)
            {
                // Example: existing a (time 10) and b (time 20), incoming b (time 30, source 5)
                // and c (source 6) give Copy a, Write 5 at slot 1 and Write 6 at slot 2, with map
                // {1:5, 2:6}.
                if (!existingPaths.Contains(item.ArchivePath))
                {
                    AddWrite(descriptors, writeMap, item.SourceIndex);
                }
            }
        }

        // ============================================================
        // Freshen
        //
        // The existing entry set and order are fixed. Existing entries with
        // no incoming counterpart are copied verbatim; the rest yield to
        // the incoming version if it is newer.
        // ============================================================

        private static void BuildFreshen(
            IReadOnlyList<ArchiveFileInfo>? existing,
            IReadOnlyList<IncomingEntry> incoming,
            List<UpdateItemDescriptor> descriptors,
            Dictionary<int, int> writeMap)
        {
            // Makes the same per-entry choice as Update without the append pass, so the Update
            // example yields only Copy a and Write 5, and c is never added.
            var incomingIndex = BuildIncomingIndex(incoming);

            foreach (var entry in existing!)
            {
                var path = ArchivePathHelper.Normalize(entry.FileName);

                if (incomingIndex.TryGetValue(path, out var incomingEntry) &&
                    incomingEntry.LastWriteTime is { } incomingTime &&
                    incomingTime > entry.LastWriteTime)
                {
                    AddWrite(descriptors, writeMap, incomingEntry.SourceIndex);
                    continue;
                }

                AddCopy(descriptors, entry.Index, entry);
            }
        }

        // ============================================================
        // Primitives
        // ============================================================

        private static void AddCopy(
            List<UpdateItemDescriptor> descriptors,
            int existingIndex,
            ArchiveFileInfo entry)
        {
            // A Copy keeps a reference to the existing entry and gets no write-map key.
            descriptors.Add(new UpdateItemDescriptor
            {
                Action        = UpdateItemAction.Copy,
                SourceIndex   = existingIndex,
                ExistingEntry = entry
            });
        }

        private static void AddWrite(
            List<UpdateItemDescriptor> descriptors,
            Dictionary<int, int> writeMap,
            int sourceIndex)
        {
            // The slot's index into the descriptor table equals the count so far,
            // because every descriptor occupies exactly one slot.
            writeMap[descriptors.Count] = sourceIndex;

            // The map entry must be made before this add, because afterwards descriptors.Count
            // would be one past the new slot.
            descriptors.Add(new UpdateItemDescriptor
            {
                Action      = UpdateItemAction.Write,
                SourceIndex = sourceIndex
            });
        }

        /// <summary>
        /// For duplicate paths the later entry wins the lookup, yet CreateOrAppend's write loop
        /// still writes each duplicate; a null ArchivePath makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        private static Dictionary<string, IncomingEntry> BuildIncomingIndex(
            IReadOnlyList<IncomingEntry> incoming)
        {
            var dict = new Dictionary<string, IncomingEntry>(
                incoming.Count,
                ArchivePathHelper.PathComparer);

            foreach (var item in incoming)
            {
                dict[item.ArchivePath] = item;
            }

            return dict;
        }
    }
}
