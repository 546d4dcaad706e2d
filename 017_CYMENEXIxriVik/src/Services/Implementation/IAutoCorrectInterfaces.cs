/*
 * Autocorrect providers that replace the word typed just before a trigger character. The shared
 * base gets a starting range from AutoCorrectInfoCreator, passing itself as owner and excluding
 * the trigger. It then walks the start back to the word's beginning and asks the subclass for a
 * replacement, where null means no correction. The table-based provider looks the word up in a
 * replacement table, and the two-capitals provider lowercases the second letter of a word like
 * "THe". Each subclass first checks its own flag in the document model's autocorrect options.
 */
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Services.Implementation {
    public abstract class ConditionalWordReplaceAutoCorrectProvider : IAutoCorrectProvider, IAutoCorrectInfoCreatorOwner {
        readonly InnerRichEditDocumentServer documentServer;
        readonly AutoCorrectInfoCreator infoCreator;
        protected ConditionalWordReplaceAutoCorrectProvider(InnerRichEditDocumentServer documentServer) {
            Guard.ArgumentNotNull(documentServer, "documentServer");
            this.documentServer = documentServer;
            this.infoCreator = new AutoCorrectInfoCreator(this, false);
        }
        public InnerRichEditDocumentServer DocumentServer { get { return documentServer; } }
        public DocumentModel DocumentModel { get { return documentServer.DocumentModel; } }
        public virtual AutoCorrectInfo CalculateAutoCorrectInfo() {
            AutoCorrectInfo info = infoCreator.CreateInitialInfo();
            if (info == null)
                return null;
            string text = info.Text;
            // Extends the range one character left per pass until a separator is met or the start
            // cannot move further; a separator found is then stepped over so the word excludes it.
            // If the very first step back fails, no word is produced.
            while (true) {
                if (!info.DecrementStartPosition())
                    return null;
                text = info.Text;
                bool isSeparator = IsSeparator(text[0]);
                if (info.CanDecrementStart && !isSeparator)
                    continue;
                if (isSeparator)
                    info.IncrementStartPosition();
                text = info.Text;
                object newValue = CalculateWordReplacement(text);
                if (newValue != null) {
                    info.ReplaceWith = newValue;

                    return info;
                }
                return null;
            }
        }
        #region IAutoCorrectInfoCreatorOwner Members
        /// <summary>
        /// Called by AutoCorrectInfoCreator on the range after its end and start were moved; empty
        /// text or text starting with a trigger ends the attempt.
        /// </summary>
        bool IAutoCorrectInfoCreatorOwner.IsValidInitialText(string text) {
            return !String.IsNullOrEmpty(text) && !IsTriggerChar(text[0]);
        }
        bool IAutoCorrectInfoCreatorOwner.IsAutoCorrectAllowed(AutoCorrectInfo info) {
            return IsAutoCorrectAllowed(info);
        }
        /// <summary>
        /// Hook for subclasses; the base permits every attempt.
        /// </summary>
        protected internal virtual bool IsAutoCorrectAllowed(AutoCorrectInfo info) {
            return true;
        }
        protected internal virtual bool IsSeparator(char ch) {
            return char.IsPunctuation(ch) ||
                char.IsSeparator(ch) ||
                char.IsWhiteSpace(ch) ||
                ch == '\r' ||
                ch == '\n' ||
                ch == '\u00a0' || ch == '\f' ||
                ch == '\u000e';
        }
        bool IAutoCorrectInfoCreatorOwner.IsTriggerChar(char ch) {
            return IsTriggerChar(ch);
        }
        /// <summary>
        /// Base triggers are whitespace and a few control characters; unlike IsSeparator,
        /// punctuation does not trigger here.
        /// </summary>
        protected internal virtual bool IsTriggerChar(char ch) {
            return char.IsWhiteSpace(ch) || ch == '\r' || ch == '\n' || ch == '\u00a0' || ch == '\f' || ch == '\u000e';
        }
        protected internal abstract object CalculateWordReplacement(string word);
        #endregion
    }
    #region TableBasedAutoCorrectProvider
    public class TableBasedAutoCorrectProvider : ConditionalWordReplaceAutoCorrectProvider, ITableBasedAutoCorrectProvider {
        AutoCorrectReplaceInfoCollection replaceInfoCollection;
        IList<AutoCorrectReplaceInfo> table;
        public TableBasedAutoCorrectProvider(InnerRichEditDocumentServer documentServer, AutoCorrectReplaceInfoCollection replaceInfoCollection)
            : base(documentServer) {
            Guard.ArgumentNotNull(replaceInfoCollection, "replaceInfoCollection");
            ReplaceTable = replaceInfoCollection;
        }
        /// <summary>
        /// Table caches the collection's ReplaceTable, so assigning this property is what refreshes
        /// both.
        /// </summary>
        public AutoCorrectReplaceInfoCollection ReplaceTable {
            get { return replaceInfoCollection; }
            set {
                replaceInfoCollection = value;
                table = replaceInfoCollection.ReplaceTable;
            }
        }
        protected internal IList<AutoCorrectReplaceInfo> Table { get { return table; } }

        public override AutoCorrectInfo CalculateAutoCorrectInfo() {
            if (!DocumentModel.AutoCorrectOptions.ReplaceTextAsYouType)
                return null;
            // An empty table skips the word scan entirely.
            if (!(Table.Count > 0))
                return null;

            return base.CalculateAutoCorrectInfo();
        }
        /// <summary>
        /// Widened so punctuation also ends a word, e.g. typing a comma after a word triggers a
        /// lookup.
        /// </summary>
        protected internal override bool IsTriggerChar(char ch) {
            return char.IsWhiteSpace(ch)
                || char.IsPunctuation(ch)
                || char.IsSeparator(ch)
                || ch == '\r' || ch == '\n' || ch == '\u00a0' || ch == '\f' || ch == '\u000e';
        }
        protected internal override object CalculateWordReplacement(string word) {
            // The search uses an exact-suffix comparison against the word, ignoring case unless
            // the collection is case-sensitive, and Table must be ordered as
            // BinarySearchReverseOrder expects. A hit returns that entry's With value.
            int index = Algorithms.BinarySearchReverseOrder<AutoCorrectReplaceInfo, AutoCorrectReplaceInfoExactSuffixComparable>(Table, new AutoCorrectReplaceInfoExactSuffixComparable(word, !ReplaceTable.CaseSensitive));
            if (index >= 0)
                return Table[index].With;
            else
                return null;
        }
    }
    #endregion
    #region TwoCapitalsAutoCorrectProvider
    public class TwoInitialCapitalsAutoCorrectProvider : ConditionalWordReplaceAutoCorrectProvider {
        public TwoInitialCapitalsAutoCorrectProvider(InnerRichEditDocumentServer documentServer)
            : base(documentServer) {
        }
        /// <summary>
        /// Only words of three or more letters that start with two capitals and continue in
        /// lowercase qualify. "HEllo" becomes "Hello", while "HELlo" or "HE" returns null. The
        /// second letter is lowercased with the invariant culture.
        /// </summary>
        protected internal override object CalculateWordReplacement(string word) {
            if (word.Length < 3)
                return null;
            if (!char.IsUpper(word[0]) || !char.IsUpper(word[1]))
                return null;
            int len = word.Length;
            for (int i = 2; i < len; i++) {
                if (!char.IsLower(word[i]))
                    return null;
            }
            string lower = new string(char.ToLowerInvariant(word[1]), 1);
            word = word.Remove(1, 1);
            word = word.Insert(1, lower);
            return word;
        }
        public override AutoCorrectInfo CalculateAutoCorrectInfo() {
            if (!DocumentModel.AutoCorrectOptions.CorrectTwoInitialCapitals)
                return null;
            return base.CalculateAutoCorrectInfo();
        }
    }
    #endregion
}
