/*
 * A macros view state that adds an ObjectParamsFilter string dictionary; the constructor only
 * hands its MacroSequence to the base, and the class is marked for the Soap format.
 */
namespace Allabex.Smeta.Views.ViewStates
{
    using Core.Collections;
    using Meta.Views.ViewStates;
    using Allabex.Core.Serialization;
    using Core.Views.MacroSystem;
    using System;

    [Serializable]
    [SerializationFormatAttribute(SerializationFormat.Soap)]
    public class KbkKauFoSelectViewState : MacrosViewState
    {
        public KbkKauFoSelectViewState(MacroSequence macro) : base(macro)
        { 
        }

        public SerializableStringDictionary ObjectParamsFilter
        {
            get;
            set;
        }
    }
}
