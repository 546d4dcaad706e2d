/*
 * Base class for importing a WordML footnote or endnote. It picks how the note is joined to the
 * document text. A note of any type other than Normal goes to AddNoteSeparator. A Normal note
 * either gets a reference run through InsertNoteRun, or, when "suppressRef" is on, is attached to
 * the run destination as a custom-mark note.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.WordML {
    public abstract class NoteDestination<T> : NoteDestinationBase<T> where T : Note {
        protected NoteDestination(WordProcessingMLBaseImporter importer, RunDestination runDestination)
            : base(importer) {
            RunDestination = runDestination;
        }
        protected RunDestination RunDestination { get; private set; }
        bool SuppressReference { get; set; }
        /// <summary>
        /// With no run destination there is nowhere to attach a custom mark, so the note is added
        /// without one.
        /// </summary>
        protected virtual void ProcessCustomNoteRun(T note) {
            if (RunDestination == null)
                return;
            RunDestination.AssociatedNote = note;
            // The custom mark goes in the run after the current one. For example, if the current
            // run index is 4, the mark run index becomes 5.
            RunDestination.NoteCustomMarkRunIndex = Importer.Position.CurrentRunIndex + 1;
        }
        public override void ProcessElementOpen(XmlReader reader) {
            base.ProcessElementOpen(reader);
            // This reads the "suppressRef" flag as soon as the element opens, before AddNote runs.
            // If the attribute is missing it is false.
            SuppressReference = Importer.GetWpSTOnOffValue(reader, "suppressRef", false);
        }
        protected internal override void AddNote(T note, string id) {
            if (note.Type != NoteType.Normal)
                AddNoteSeparator(note);
            else {
                if (SuppressReference)
                    ProcessCustomNoteRun(note);
                else
                    InsertNoteRun(note);
            }
        }
        protected abstract void AddNoteSeparator(T note);
        protected abstract void InsertNoteRun(T note);
    }
}
