/*
 * Adds every element of a linked list, in order, to the end of another linked list or into a hash
 * set.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils
{
    static class LinkedListExtensions
    {
        public static void addAll<T>(this LinkedList<T> where, LinkedList<T> what)
        {
            foreach (var item in what)
                where.AddLast(item);
        }
        public static void addAll<T>(this HashSet<T> where, LinkedList<T> what)
        {
            foreach (var item in what)
                where.Add(item);
        }
    }
}
