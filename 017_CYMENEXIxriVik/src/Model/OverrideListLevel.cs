/*
 * A list level used for list overrides, which keeps a flag saying whether the start is overridden
 * alongside the start value inherited from ListLevel. NewStart reads and writes
 * ListLevelProperties.Start directly. The export interface members forward to NewStart and
 * SetOverrideStart.
 */
using CYMENEX.RichEdit.Export;
namespace CYMENEX.IxriVik.Model
{
    public class OverrideListLevel : ListLevel, IOverrideListLevel, CYMENEX.RichEdit.Export.IOverrideListLevel
    {
        /// <summary>
        /// Defaults to false and is changed only through SetOverrideStart.
        /// </summary>
        private bool overrideStart;

        public OverrideListLevel(DocumentModel documentModel)
            : base(documentModel)
        {
        }

        public bool OverrideStart
        {
            get { return overrideStart; }
        }

        /// <summary>
        /// Shares storage with ListLevelProperties.Start, so setting it changes the start value
        /// whether or not OverrideStart is true.
        /// </summary>
        public int NewStart
        {
            get
            {
                return ListLevelProperties.Start;
            }
            set
            {
                ListLevelProperties.Start = value;
            }
        }


        protected override ListLevel CreateLevel()
        {
            // Creates an empty OverrideListLevel for the same DocumentModel; this level's flag and
            // properties are not copied here.
            return new OverrideListLevel(DocumentModel);
        }

        public virtual void SetOverrideStart(bool value)
        {
            overrideStart = value;
        }


        #region IOverrideListLevel Members

        int CYMENEX.RichEdit.Export.IOverrideListLevel.StartOverride { get { return NewStart; } set { NewStart = value; } }
        bool CYMENEX.RichEdit.Export.IOverrideListLevel.UseStartOverride { get { return OverrideStart; } set { SetOverrideStart(value); } }

        /// <summary>
        /// Always reports true, and the setter discards whatever value it is given.
        /// </summary>
        bool CYMENEX.RichEdit.Export.IOverrideListLevel.UseLevelOverrideDefinition { get { return true; } set { } }
        #endregion
    }
}
