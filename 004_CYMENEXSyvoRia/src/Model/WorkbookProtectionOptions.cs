/*
 * Workbook protection settings made of three lock flags plus the inherited credentials; IsLocked
 * is true when any flag is set. Clone builds a new instance and fills it through CopyFrom. The
 * binary form is LockRevisions, LockStructure and LockWindows in that order, followed by the base
 * credential blocks.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public class WorkbookProtectionOptions : WorkbookCredentialsOptions, ICloneable<WorkbookProtectionOptions>, ISupportsCopyFrom<WorkbookProtectionOptions>, ISupportsBinaryReadWrite
    {
        public WorkbookProtectionOptions()
        {
        }
        public bool IsLocked { get { return LockRevisions || LockStructure || LockWindows; } }
        public bool LockRevisions { get; set; }
        public bool LockStructure { get; set; }
        public bool LockWindows { get; set; }

        public WorkbookProtectionOptions Clone()
        {
            WorkbookProtectionOptions result = new WorkbookProtectionOptions();
            result.CopyFrom(this);
            return result;
        }
        public void CopyFrom(WorkbookProtectionOptions value)
        {
            this.LockRevisions = value.LockRevisions;
            this.LockStructure = value.LockStructure;
            this.LockWindows = value.LockWindows;
            // Uses the credentials' Clone result rather than assigning the source's credentials
            // object itself.
            this.Credentials = value.Credentials.Clone();
        }
        public override void Reset()
        {
            // base.Reset replaces the credentials, and the flags are then cleared, so IsLocked
            // becomes false.
            base.Reset();
            this.LockRevisions = false;
            this.LockStructure = false;
            this.LockWindows = false;
        }
        public override void Read(BinaryReader reader)
        {
            // Flags are read before base.Read because Write emits them before the credential
            // blocks. Changing one order without the other misaligns the stream.
            this.LockRevisions = reader.ReadBoolean();
            this.LockStructure = reader.ReadBoolean();
            this.LockWindows = reader.ReadBoolean();
            base.Read(reader);
        }
        public override void Write(BinaryWriter writer)
        {
            writer.Write(this.LockRevisions);
            writer.Write(this.LockStructure);
            writer.Write(this.LockWindows);
            base.Write(writer);
        }
    }
}
