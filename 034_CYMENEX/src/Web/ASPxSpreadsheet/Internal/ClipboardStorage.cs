/*
 * Keeps copied clipboard content as strings keyed by buffer id. When remote state storage mode is
 * on, it uses the remote office state provider under a prefixed key; otherwise it uses the shared
 * dictionary. Local entries expire: each write and each local read stamps a deadline of now plus
 * ClipboardSettings.TimeToLive, and Maintain removes every entry past its deadline. Maintain runs
 * on each Set and after each local Get, so expiry happens during normal calls rather than on a
 * timer.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Web.Office.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms.
    // Represents a dictionary-based storage for web clipboard data providers.
    // </summary>

    public static class ClipboardStorage {
        /// <summary>
        /// The dictionary is static and accessed under a lock on itself, so one instance serves all requests.
        /// </summary>
        static Dictionary<string, Buffer> dict = new Dictionary<string, Buffer>();
        /// <summary>
        /// Only keys sent to the remote provider get this prefix; local dictionary keys are the
        /// bare buffer id, so id abc is stored remotely as Clipboard_abc.
        /// </summary>
        const string ClipboardKeyPrefix = "Clipboard_";

        class Buffer {
            /// <summary>
            /// Deadline after which Maintain deletes the entry; a buffer that keeps being read
            /// within the time-to-live stays alive.
            /// </summary>
            public DateTime TTD { get; set; }
            public string Content { get; set; }
        }

        static bool RemoteStateStorageModeOn { get { return ServiceManager.RemoteStateStorageModeOn; } }
        static IOfficeStateProvider OfficeStateProvider { get { return ServiceManager.OfficeStateProvider; } }

        public static TimeSpan TimeToLive {
            get { return ClipboardSettings.TimeToLive; }
        }

        static DateTime GetTimeToDie() {
            return DateTime.Now.Add(TimeToLive);
        }

        public static void Set(string bufferId, string content) {
            Maintain();
            // Null content is not stored, but the expiry sweep above has already run.
            if(content == null)
                return;
            if(RemoteStateStorageModeOn)
                ((ISupplyDataStorageRemote)OfficeStateProvider).Set(ClipboardKeyPrefix + bufferId, content);
            else
                SetLocal(bufferId, content);
        }
        private static void SetLocal(string bufferId, string content) {
            Buffer value = new Buffer() { Content = content, TTD = System.DateTime.Now.Add(TimeToLive) };
            lock (dict) {
                if (dict.ContainsKey(bufferId))
                    dict[bufferId] = value;
                else
                    dict.Add(bufferId, value);
            }
        }

        public static string Get(string bufferId) {
            if (RemoteStateStorageModeOn)
                return ((ISupplyDataStorageRemote)OfficeStateProvider).Get(ClipboardKeyPrefix + bufferId);
            else
                return GetLocal(bufferId);
        }
        private static string GetLocal(string bufferId) {
            string result = null;
            lock (dict) {
                if(dict.ContainsKey(bufferId)) {
                    // Sliding expiry: with the 5-minute default, a read at minute 10 moves the
                    // deadline to minute 15.
                    dict[bufferId].TTD = GetTimeToDie();
                    result = dict[bufferId].Content;
                }
            }
            // The sweep runs after the content has been captured, so this read's result is
            // returned even if other entries are removed.
            Maintain();
            return result;
        }

        public static void Maintain() {
            if (RemoteStateStorageModeOn)
                return;
            DateTime TTD = DateTime.Now;
            // Keys are gathered first and removed in a second pass because a Dictionary cannot be
            // modified while it is being enumerated.
            List<string> buffersToDelete = new List<string>();
            lock (dict) {
                foreach (KeyValuePair<string, Buffer> item in dict)
                    if (DateTime.Compare(item.Value.TTD, TTD) < 0)
                        buffersToDelete.Add(item.Key);
                foreach (string bufferId in buffersToDelete)
                    dict.Remove(bufferId);
            }
        }
    }
}
