/*
 * Collects commands for a splash form so they can be replayed against a form later. Execute runs
 * them in insertion order without dequeuing, so the queue keeps every command until Clear or
 * Dispose empties it.
 */
using CYMENEX.XtraSplashForm;
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.XtraSplashScreen {
    public class PostponedCommandManager : IDisposable {
        private readonly Queue<PostponedCommandBase> queue;

        public PostponedCommandManager() {
            queue = new Queue<PostponedCommandBase>();
        }

        public void AddSendCommand(Enum cmd, object arg) {
            Queue.Enqueue(new CommonPostponedCommand(cmd, arg));
        }
        public void AddSetWaitFormCaption(string caption) {
            Queue.Enqueue(new SetCaptionPostponedCommand(caption));
        }
        public void AddWaitFormDescription(string description) {
            Queue.Enqueue(new SetDescriptionPostponedCommand(description));
        }

        public static void Execute(PostponedCommandManager manager, SplashFormBase form) {
            // The cast always succeeds because PostponedCommandBase implements the interface.
            // Calling Execute twice replays every queued command again.
            foreach (PostponedCommandBase command in manager.Queue)
                ((IPostponedCommandExecutable)command)?.Execute(form);
        }

        public void Dispose() {
            Clear();
        }
        public void Clear() {
            Queue.Clear();
        }

        protected Queue<PostponedCommandBase> Queue {
            get { return queue; }
        }
    }
}
