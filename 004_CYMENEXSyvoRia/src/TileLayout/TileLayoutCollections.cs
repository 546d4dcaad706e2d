/*
 * Caches layout tiles by row and column tile index, and limits the cache by grouping tile indices
 * into generations, oldest first. Each CreateGeneration call appends a list of the stored tiles
 * inside a range. RenewGeneration moves a range's tiles into a new, newest generation.
 * FreeupOutdatedTiles disposes whole oldest generations once the tracked tiles outside the range
 * plus the range's own size exceed 64. A tile is disposed when it is replaced, evicted or cleared.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.TileLayout
{
    public class LayoutTileCollection
    {
        /// <summary>
        /// Upper bound on the tiles tracked outside a range plus that range's full tile count,
        /// checked in RemoveOutdatedGenerations.
        /// </summary>
        const int maxCacheSize = 64;
        Dictionary<TileIndex, LayoutTile> innerDictionary;
        /// <summary>
        /// Ordered oldest first: new generations are appended and eviction takes index 0.
        /// </summary>
        List<GenerationTilesList> generations = null;
        public LayoutTileCollection()
        {
            this.innerDictionary = new Dictionary<TileIndex, LayoutTile>();
            this.generations = new List<GenerationTilesList>();
        }

        [SuppressMessage("Microsoft.Design", "CA1023")]
        public LayoutTile this[int y, int x]
        {
            // Returns null when no tile is stored at the index.
            get
            {
                LayoutTile tile = null;
                TileIndex tileIndex = new TileIndex(y, x);
                innerDictionary.TryGetValue(tileIndex, out tile);
                return tile;
            }
            // A null tile is rejected, and a tile already stored at the index is disposed before
            // it is replaced.
            set
            {
                Guard.ArgumentNotNull(value, "Tile");

                TileIndex tileIndex = new TileIndex(y, x);
                LayoutTile oldTile = null;
                if (innerDictionary.TryGetValue(tileIndex, out oldTile))
                {
                    oldTile.Dispose();
                }

                innerDictionary[tileIndex] = value;
            }
        }

        public void RenewGeneration(LayoutRange layoutRange)
        {
            ClearRangeGeneration(layoutRange, false);
            CreateGeneration(layoutRange);
        }

        /// <summary>
        /// Removes every index inside the range from all generations, walking backwards so RemoveAt
        /// does not shift unvisited items, and drops generations left empty. With removeTiles, the
        /// matching tiles are also disposed and removed from the dictionary. Returns how many
        /// indices remain tracked outside the range.
        /// </summary>
        private int ClearRangeGeneration(LayoutRange layoutRange, bool removeTiles)
        {
            int itemsCount = 0;
            for (int generationIndex = generations.Count - 1; generationIndex >= 0; generationIndex--)
            {
                GenerationTilesList generation = generations[generationIndex];
                for (int i = generation.Count - 1; i >= 0; i--)
                {
                    TileIndex tile = generation[i];
                    if (layoutRange.Contains(tile.Row, tile.Column))
                    {
                        generation.RemoveAt(i);

                        //remove outdated tile from dictionary
                        if (removeTiles && innerDictionary.ContainsKey(tile))
                        {
                            innerDictionary[tile].Dispose();
                            innerDictionary.Remove(tile);
                        }
                    }
                }

                if (generation.Count == 0)
                    generations.RemoveAt(generationIndex);
                else
                    itemsCount += generation.Count;
            }

            return itemsCount;
        }

        /// <summary>
        /// The range's indices are untracked first, so the eviction that follows cannot dispose
        /// tiles inside the range.
        /// </summary>
        public void FreeupOutdatedTiles(LayoutRange layoutRange)
        {
            int itemsLeft = ClearRangeGeneration(layoutRange, false);
            RemoveOutdatedGenerations(layoutRange, itemsLeft);
        }

        void RemoveOutdatedGenerations(LayoutRange layoutRange, int itemsLeft)
        {
            // Example: a range of 4 tile rows by 5 tile columns counts 20. With 50 indices left,
            // 70 exceeds 64, so the oldest generation is evicted; if it held 10, the total drops
            // to 60 and the loop stops.
            int itemsInVisibleRange = (layoutRange.TotalBottomTileIndex - layoutRange.TotalTopTileIndex + 1) *
                                      (layoutRange.TotalRightTileIndex - layoutRange.TotalLeftTileIndex + 1);
            while (itemsLeft + itemsInVisibleRange > maxCacheSize && generations.Count > 0)
            {
                GenerationTilesList generation = generations[0];
                for (int i = 0; i < generation.Count; i++)
                {
                    innerDictionary[generation[i]].Dispose();
                    innerDictionary.Remove(generation[i]);
                }

                itemsLeft -= generation.Count;
                generations.RemoveAt(0);
            }
        }

        public void CreateGeneration(LayoutRange layoutRange)
        {
            GenerationTilesList generation = new GenerationTilesList();
            // Records only indices that already have a tile, and an empty generation is not added.
            for (int y = layoutRange.TotalTopTileIndex; y <= layoutRange.TotalBottomTileIndex; y++)
            {
                for (int x = layoutRange.TotalLeftTileIndex; x <= layoutRange.TotalRightTileIndex; x++)
                {
                    TileIndex tileIndex = new TileIndex(y, x);

                    if (innerDictionary.ContainsKey(tileIndex))
                        generation.Add(tileIndex);
                }
            }
            if (generation.Count > 0)
                generations.Add(generation);
        }

        public void Clear()
        {
            foreach (KeyValuePair<TileIndex, LayoutTile> keyValuePair in innerDictionary)
            {
                keyValuePair.Value.Dispose();
            }

            innerDictionary.Clear();
            generations.Clear();
        }

        /// <summary>
        /// Disposes and removes only those tiles in the range whose indices are tracked in a
        /// generation; untracked tiles in the range stay.
        /// </summary>
        public void Clear(int topTileIndex, int leftTileIndex, int bottomTileIndex, int rightTileIndex)
        {
            LayoutRange layoutRange = new LayoutRange(topTileIndex, leftTileIndex, bottomTileIndex, rightTileIndex);
            ClearRangeGeneration(layoutRange, true);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<TileIndex, LayoutTile> keyValuePair in innerDictionary)
            {
                keyValuePair.Value.Dispose();
            }
        }
    }

    public class GenerationTilesList : List<TileIndex>
    {
    }
}
