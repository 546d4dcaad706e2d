/*
 * Matches an ordered list of predicates against an array and is used for call stacks.
 * StackTracePattern turns each expected "Type.Method" string into a case-insensitive equality
 * test, and GetStackLines produces the same string form from the current stack.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using CYMENEX.Utils.Diagnostics;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Internal;

namespace CYMENEX.Utils.Internal {
    abstract class MatchPattern<T> {
        /// <summary>
        /// Each element is turned into a predicate through getMatch.
        /// </summary>
        public MatchPattern(Func<T, Func<T, bool>> getMatch, params T[] elements) : this(elements.Select(e => getMatch.Invoke(e)).ToArray()) { }
        public MatchPattern(params Func<T, bool>[] matches) {
            match = (elements) => {
                var found = new System.Collections.Generic.List<T>();
                int lastFoundIndex = 0;
                foreach(var match in matches) {
                    // The search starts at the previous hit, not after it, so two predicates may
                    // match the same element. For example, patterns A and A both match index 1 of
                    // [X, A].
                    var index = Array.FindIndex(elements, lastFoundIndex, i => match.Invoke(i));
                    if(index >= 0) {
                        found.Add(elements[index]);
                        // The first hit at a nonzero index sets StartIndex, which is then kept for
                        // later Match calls on the same instance.
                        if(StartIndex == 0)
                            StartIndex = index;
                        lastFoundIndex = index;
                    } else {
                        return false;
                    }
                }
                return true;
            };
        }
        public int StartIndex {
            get; private set;
        }
        Func<T[], bool> match;
        public bool Match(T[] elements) {
            return match.Invoke(elements);
        }
    }
    sealed class StackTracePattern : MatchPattern<string> {
        public StackTracePattern(params string[] elements) : base(GetLineMatch, elements) { }
        static Func<string, bool> GetLineMatch(string pattern) {
            return (line) => string.Compare(line, pattern, System.StringComparison.OrdinalIgnoreCase) == 0;
        }
        internal static string[] GetStackLines(int skipFrames) {
            // Skips the given number of frames and names each remaining one
            // "Namespace.Type.Method", or just the method name when there is no declaring type.
            return new StackTrace(skipFrames, false).GetFrames().Select(f => f.GetMethod()).Select(m => m.DeclaringType != null ? m.DeclaringType.FullName + "." + m.Name : m.Name).ToArray();
        }
    }
}
