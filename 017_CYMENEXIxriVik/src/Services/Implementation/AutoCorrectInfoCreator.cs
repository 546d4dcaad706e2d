/*
 * Builds the starting AutoCorrectInfo for an owner. It reads the text, finds the first character
 * the owner calls a trigger and moves the end position back to it. Unless the trigger is kept, it
 * also moves the start back by one. The owner then validates the result, and any failed check
 * returns null.
 */
using CYMENEX.IxriVik.Commands;
using System;

namespace CYMENEX.IxriVik.Services.Implementation {
    public class AutoCorrectInfoCreator {
        readonly IAutoCorrectInfoCreatorOwner owner;
        readonly bool includeTriggerChar;
        public AutoCorrectInfoCreator(IAutoCorrectInfoCreatorOwner owner, bool includeTriggerChar) {
            this.owner = owner;
            this.includeTriggerChar = includeTriggerChar;
        }
        IAutoCorrectInfoCreatorOwner Owner { get { return owner; } }
        public AutoCorrectInfo CreateInitialInfo() {
            AutoCorrectInfo info = new AutoCorrectInfo(Owner.DocumentServer);
            if (!Owner.IsAutoCorrectAllowed(info))
                return null;
            string text = info.Text;
            if (String.IsNullOrEmpty(text))
                return null;
            int triggerCharCount = FindTriggerChar(text);
            if (triggerCharCount < 0)
                return null;
            // Example: text of length 5 with its first trigger at index 3 gives 2 end steps, or 1
            // when the trigger character is kept.
            int decrementBackCount = text.Length - triggerCharCount;
            if (includeTriggerChar)
                decrementBackCount--;
            if (!BeforeFirstGetText(info, decrementBackCount))
                return null;
            text = info.Text;
            if (!Owner.IsValidInitialText(text))
                return null;

            return info;
        }
        int FindTriggerChar(string text) {
            for (int i = 0; i < text.Length; i++)
                if (Owner.IsTriggerChar(text[i]))
                    return i;
            return -1;
        }
        /// <summary>
        /// Can fail only through DecrementStartPosition, which is skipped when the trigger
        /// character is kept.
        /// </summary>
        bool BeforeFirstGetText(AutoCorrectInfo info, int decrementBackCount) {
            for (int i = 0; i < decrementBackCount; i++)
                info.DecrementEndPosition();
            if (includeTriggerChar)
                return true;
            else
                return info.DecrementStartPosition();
        }
    }
}
