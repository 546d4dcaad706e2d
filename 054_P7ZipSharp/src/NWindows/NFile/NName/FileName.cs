/*
 * Slash-separated path helpers that turn a relative or dot-laden path into an absolute one.
 * GetFullPath measures the root prefix with GetRootPrefixSize and uses AreThereDotsFolders as a
 * quick test. It then rewrites the remainder in place with ResolveDotsFolders. Relative input is
 * joined to a directory prefix or to the working directory from GetCurDir, with MyString.fs2us and
 * us2fs conversions around the dot resolution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mono.Unix;
using Mono.Unix.Native;

namespace P7ZipSharp.NWindows.NFile.NName {
    public static class FileName {
        public const int kDrivePrefixSize = 3;

        /// <summary>
        /// Appends one '/' only when it is missing; null or empty input stays unchanged, so an
        /// empty prefix never becomes the root.
        /// </summary>
        public static void NormalizeDirPathPrefix(ref string dirPath) {
            if (string.IsNullOrEmpty(dirPath)) {
                return;
            }
            if (dirPath.Last() != '/') {
                dirPath = dirPath + '/';
            }
        }

        public static bool IS_LETTER_CHAR(char c) {
            return ((c >= 'a') && (c <= 'z')) || ((c >= 'A') && (c <= 'Z'));
        }

        /// <summary>
        /// Accepts a letter, a colon and '/', e.g. "c:/x", but not "c:" or "1:/".
        /// </summary>
        public static bool IsDrivePath(string s) {
            return s.Length >= 3 && IS_LETTER_CHAR(s[0]) && s[1] == ':' && s[2] == '/';
        }

        public static bool IsAbsolutePath(string s) {
            // Expects a non-empty string, since s[0] is read directly.
            return s[0] == '/';
        }

        /// <summary>
        /// Returns 3 for "c:/..." and 1 for a leading '/', otherwise 0. The string must be
        /// non-empty.
        /// </summary>
        public static int GetRootPrefixSize(string s) {
            if (IsDrivePath(s)) {
                return kDrivePrefixSize;
            } else if (s[0] == '/') {
                return 1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// True when some segment is exactly "." or "..", e.g. "a/./b" or "a/..". Names such as
        /// ".git" or "..x" do not count, because the dot must start a segment and end at '/' or at
        /// the end of the string.
        /// </summary>
        public static bool AreThereDotsFolders(string s) {
            int len = s.Length;
            for (int i = 0; i < len; i++) {
                if (s[i] == '.') {
                    if ((i == 0 || s[i - 1] == '/')
                            && (((i + 1) >= len) || (s[i + 1] == '/') || (s[i + 1] == '.')
                                && ((i + 2) >= len || s[i + 2] == '/'))) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites s in place, dropping "." segments and folding each ".." together with the
        /// segment before it. Returns false once a ".." reaches the start of the string, i.e.
        /// climbs above the first segment, as in "a/../../b".
        /// </summary>
        public static bool ResolveDotsFolders(ref string s) {
            int i = 0;
            for (; i < s.Length;) {
                if (s[i] == '.' && (i == 0 || s[i - 1] == '/')) {
                    if (i + 1 < s.Length && s[i + 1] == '.') {
                        if ((i + 2 >= s.Length || s[i + 2] == '/')) {
                            if (i == 0) {
                                return false;
                            }
                            // Scans back from before the '/' that precedes "..", to find the
                            // parent's leading '/'. For "x/a/../b", i=4 and j stops at 1, so
                            // remSize=5 removes "/a/..", giving "x/b", and scanning resumes at 1.
                            int j = i - 2;
                            for (; j >= 0; j--) {
                                if (s[j] == '/') {
                                    break;
                                }
                            }
                            int remSize;
                            if (j >= 0) {
                                remSize = i + 2 - j;
                                i = j;
                            } else {
                                // When no '/' precedes the parent, the code removes the parent,
                                // its '/', the ".." and a following '/' if there is one. For
                                // example, "a/../b" becomes "b".
                                remSize = (i + 2 >= s.Length ? i + 2 : i + 3);
                                i = 0;
                            }
                            s = s.Remove(i, remSize);
                            continue;
                        }
                    } else if (i + 1 >= s.Length || s[i + 1] == '/') {
                        // For a "." segment after the first position, the preceding '/' and the
                        // '.' are removed, so "a/./b" becomes "a/b". At the start, "./" is
                        // removed, and a lone "." empties s.
                        int remSize = 2;
                        if (i != 0) {
                            i--;
                        } else if (i + 1 >= s.Length) {
                            remSize = 1;
                        }
                        s = s.Remove(i, remSize);
                        continue;
                    }
                }
                i++;
            }
            return true;
        }

        public static bool GetCurDir(out string path) {
            path = string.Empty;

            StringBuilder pathSB = new StringBuilder(Config.MAX_PATHNAME_LEN);
            if (Syscall.getcwd(pathSB, 1023 - 2) != IntPtr.Zero) {
                // The "c:" prefix makes the result pass IsDrivePath, so GetFullPath keeps "c:/" as
                // the root and joins the rest of the directory to the relative input.
                path = "c:" + pathSB.ToString();
                return true;
            } else {
                return false;
            }
        }

        public static bool GetFullPath(string dirPrefix, string s, out string res) {
            res = s;
            int pos = GetRootPrefixSize(s);
            if (pos != 0) {
                // Absolute input without dot segments is returned unchanged.
                if (!AreThereDotsFolders(s.Substring(pos))) {
                    return true;
                }
                string temp = MyString.fs2us(s.Substring(pos));
                // If ".." climbs past the root, the original s is still returned with success.
                if (!ResolveDotsFolders(ref temp)) {
                    return true;
                }
                res = res.Remove(pos);
                res = res + MyString.us2fs(temp);
                return true;
            } else {
                string path;
                if (!string.IsNullOrEmpty(dirPrefix)) {
                    path = MyString.fs2us(dirPrefix);
                } else if (!GetCurDir(out path)) {
                    return false;
                }
                if (!string.IsNullOrEmpty(path) && path.Last() != '/') {
                    path += "/";
                }

                int startPos = 0;
                if (IsDrivePath(path)) {
                    startPos = kDrivePrefixSize;
                }
                string suffix = string.Empty;
                if (s[0] == '/') {
                    suffix = MyString.fs2us(s.Substring(1));
                } else {
                    // Relative input is appended to the prefix minus any drive part. With prefix
                    // "c:/home/u/" and s "a/../b", suffix becomes "home/u/a/../b", which resolves
                    // to "home/u/b".
                    suffix += path.Substring(startPos);
                    suffix += MyString.fs2us(s);
                }
                if (!ResolveDotsFolders(ref suffix)) {
                    return false;
                }

                // Only the root part of the prefix is kept ("c:/", or nothing when startPos is 0),
                // because the rest already sits inside suffix.
                path = path.Remove(startPos);
                res = MyString.us2fs(path);
                res = res + MyString.us2fs(suffix);
            }
            return true;
        }

        public static bool GetFullPath(string path, out string fullPath) {
            // A null prefix makes GetFullPath resolve against the working directory obtained from
            // GetCurDir.
            return GetFullPath(null, path, out fullPath);
        }
    }
}
