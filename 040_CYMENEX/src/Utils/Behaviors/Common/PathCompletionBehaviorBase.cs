/*
 * Adds tab-style path completion to a source. When the path or the settings change, the path is
 * split at its last directory separator into a folder and a lower-cased name prefix. The folder's
 * files and/or subdirectories that match the filter and start with that prefix are cached. Each
 * QueryCompletion event from the source appends the rest of the current candidate through the
 * source's CompletePath. It then steps an index forward or back, wrapping at the ends. A counter
 * marks completion in progress, so the path change this causes does not rebuild the cache, and
 * repeated queries cycle through the same candidates.
 */
using System.Linq;
using System;
using System.IO;
using System.Collections.Generic;

namespace CYMENEX.Utils.Behaviors.Common {
    public abstract class PathCompletionBehaviorBase<TPathCompletionBehaviorSource, TPathCompletionBehaviorProperties> : FileIconBehaviorBase<TPathCompletionBehaviorSource, TPathCompletionBehaviorProperties>
        where TPathCompletionBehaviorSource : class, IPathCompletionBehaviorSource
        where TPathCompletionBehaviorProperties : class, IPathCompletionBehaviorProperties {
        /// <summary>
        /// Greater than zero only while CompletePath runs, so path-change handlers can tell their
        /// own edits from user edits.
        /// </summary>
        int completing;
        /// <summary>
        /// -1 after a reset. It may step one past either end after a completion, and CompletePath
        /// wraps it before use.
        /// </summary>
        int CurrentIndex;
        /// <summary>
        /// Candidate names relative to the folder, such as "docs" for the folder "C:\Users\"; null
        /// when no folder was found.
        /// </summary>
        string[] completionSource;
        string startWithPattern;
        string completionPath;
        const string AnyFilesOrDirectories = "*";
        /// <summary>
        /// A filter containing ".." is rejected, so the search cannot reach a parent directory.
        /// </summary>
        const string UpperDirectoryProhibited = "..";
        protected PathCompletionBehaviorBase(System.Type pathCompletionBehaviorType)
            : base(pathCompletionBehaviorType) {
        }
        public new TPathCompletionBehaviorProperties Properties { get { return base.Properties; } }
        /// <summary>
        /// The base attaches first and is detached last, so the base state exists whenever
        /// completion events arrive.
        /// </summary>
        protected override void AttachBehaviorSource(TPathCompletionBehaviorSource source) {
            base.AttachBehaviorSource(source);
            source.QueryCompletion += Source_QueryCompletion;
        }
        protected override void DetachBehaviorSource(TPathCompletionBehaviorSource source) {
            source.QueryCompletion -= Source_QueryCompletion;
            base.DetachBehaviorSource(source);
        }
        protected override void OnPathChanged() {
            base.OnPathChanged();
            // A path change made by CompletePath itself must not reset the candidates and index,
            // or every query would return the first candidate.
            if(!CompletionInProgress)
                UpdateCompletionSource(BehaviorSource.Path);
        }
        protected override void OnPropertiesChanged() {
            base.OnPropertiesChanged();
            if(!CompletionInProgress)
                UpdateCompletionSource(BehaviorSource.Path);
        }
        void Source_QueryCompletion(object sender, QueryCompletionEventArgs e) {
            if(!CanCompletePath())
                return;
            // Handled is true only when the source path actually changed.
            e.Handled = CompletePath(e.Direction);
        }
        protected bool CompletionInProgress { get { return completing > 0; } }
        protected virtual bool CanCompletePath() {
            // Completion needs a non-empty candidate list, a typed prefix and a recorded path.
            // With an empty prefix, such as a path ending in a separator, it refuses.
            return completionSource != null && completionSource.Length > 0 && !string.IsNullOrEmpty(startWithPattern) && !string.IsNullOrEmpty(completionPath);
        }
        protected virtual bool CompletePath(CompletionDirection direction) {
            completing++;
            try {
                // The index moves past either end after cycling; it wraps to the opposite end so
                // each direction keeps cycling.
                if(CurrentIndex < 0)
                    CurrentIndex = completionSource.Length - 1;
                else if(CurrentIndex >= completionSource.Length)
                    CurrentIndex = 0;
                // Candidates are only the ones that match the prefix, so the Length check below is
                // a guard. It skips entries shorter than the prefix instead of throwing.
                var completion = completionSource[CurrentIndex];
                if(string.IsNullOrEmpty(completion) || startWithPattern.Length > completion.Length)
                    return false;
                // Only the part after the typed prefix is passed on; with the prefix "do" and the
                // candidate "docs", the suffix is "cs".
                BehaviorSource.CompletePath(completionPath, completion.Substring(startWithPattern.Length));
                NextIndex(direction);
                // Comparing against the recorded path gives false when the completion changed
                // nothing.
                return completionPath != BehaviorSource.Path;
            } finally {
                completing--;
            }
        }
        private void NextIndex(CompletionDirection direction) {
            if(direction == CompletionDirection.Next)
                CurrentIndex++;
            else
                CurrentIndex--;
        }
        private void UpdateCompletionSource(string path) {
            completionPath = path;
            // A path with no separator gives -1, so the folder is "" and the prefix is the whole
            // path; Directory.Exists("") is false and completion resets.
            var separatorIndex = path.LastIndexOf(Path.DirectorySeparatorChar);
            var folder = path.Substring(0, separatorIndex + 1);
            // The prefix is lower-cased here and Math lower-cases each candidate, making the match
            // case-insensitive.
            startWithPattern = path.Substring(separatorIndex + 1).ToLower();
            if(Directory.Exists(folder)) {
                switch(Properties.Mode) {
                    case CompletionMode.Files:
                        completionSource = FillFiles(folder, startWithPattern);
                        break;
                    case CompletionMode.Directories:
                        completionSource = FillDirectories(folder, startWithPattern);
                        break;
                    // Files come before directories, so cycling reaches matching files first.
                    case CompletionMode.FilesAndDirectories:
                        var completionList = new List<string>();
                        completionList.AddRange(FillFiles(folder, startWithPattern));
                        completionList.AddRange(FillDirectories(folder, startWithPattern));
                        completionSource = completionList.ToArray();
                        break;
                }
                // Each rebuild restarts cycling at the first candidate.
                CurrentIndex = 0;
            } else ResetCompletion();
        }
        void ResetCompletion() {
            completionSource = null;
            completionPath = startWithPattern = null;
            CurrentIndex = -1;
        }
        /// <summary>
        /// Only UnauthorizedAccessException is caught and turned into no candidates; other IO
        /// errors propagate.
        /// </summary>
        string[] FillFiles(string path, string startWithPattern) {
            try {
                return FindNames(Directory.GetFiles(path, GetSearchPattern()), path, startWithPattern);
            } catch(UnauthorizedAccessException) {
                return EmptyArray<string>.Instance;
            }
        }
        string[] FillDirectories(string path, string startWithPattern) {
            try {
                return FindNames(Directory.GetDirectories(path, GetSearchPattern()), path, startWithPattern);
            } catch(UnauthorizedAccessException) {
                return EmptyArray<string>.Instance;
            }
        }
        static string[] FindNames(string[] paths, string path, string startWithPattern) {
            // Removes the folder text from each full path, because the listing returns paths that
            // start with the folder string as passed.
            return Array.FindAll(Array.ConvertAll(paths, (name) => { return name.Substring(path.Length); }), (name) => {
                return Math(name, startWithPattern);
            });
        }
        /// <summary>
        /// Empty names never match, and an empty prefix matches everything. The comparison is
        /// ordinal on the lower-cased name, and the prefix arrives already lower-cased.
        /// </summary>
        static bool Math(string path, string startsWith) {
            if(string.IsNullOrEmpty(path))
                return false;
            if(string.IsNullOrEmpty(startsWith))
                return true;
            return path.ToLower().StartsWith(startsWith, StringComparison.Ordinal);
        }
        string GetSearchPattern() {
            var filter = Properties.Filter;
            if(string.IsNullOrEmpty(filter))
                return AnyFilesOrDirectories;
            // A filter with invalid path characters or ".." falls back to "*"; otherwise it is
            // passed to the listing unchanged.
            if(Array.Exists(Path.GetInvalidPathChars(), (c) => { return filter.Contains(c); }) || filter.Contains(UpperDirectoryProhibited))
                return AnyFilesOrDirectories;
            return filter;
        }
    }
}
