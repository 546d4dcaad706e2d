/*
 * Adds every element of a sequence to a hash set; the set itself skips duplicates.
 */
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils
{
    static class HashSetExtensions
    {
        public static void AddRange<T>(this HashSet<T> where, IEnumerable<T> what)
        {
            foreach (var item in what)
                where.Add(item);
        }
    }
}
