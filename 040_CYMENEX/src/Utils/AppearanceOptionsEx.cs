/*
 * Adds a HighPriority flag to the base appearance options and includes it in reset, lookup by
 * name, copying and change notification. Reset clears the flag, GetOptionValue returns it for the
 * optHighPriority name, Assign copies it only from another extended instance, and the setter
 * raises OnChanged with the old and new values.
 */
using System.ComponentModel;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Serializing;

using CYMENEX.Utils.Controls;
namespace CYMENEX.Utils
{
    public class AppearanceOptionsEx : AppearanceOptions
    {
            private bool highPriority;

            protected internal override void ResetOptions()
            {
                base.ResetOptions();
                // This clears the flag after the base reset, matching the property's
                // DefaultValue(false).
                this.highPriority = false;
            }

            protected internal override bool GetOptionValue(string name)
            {
                if (this.IsEqual((object)name, (object)AppearanceObject.optHighPriority))
                    return this.HighPriority;

                return base.GetOptionValue(name);
            }

            public override void Assign(BaseOptions options)
            {
                this.BeginUpdate();
                try
                {
                    base.Assign(options);
                    // The flag is copied only from an AppearanceOptionsEx source; other option
                    // types leave it unchanged here.
                    if (options is AppearanceOptionsEx appearanceOptionsEx)
                        this.highPriority = appearanceOptionsEx.HighPriority;
                }
                finally
                {
                    this.EndUpdate();
                }
            }

            [TypeConverter(typeof(BooleanTypeConverter)), DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.Utils.AppearanceOptionsEx.HighPriority")]
            [DefaultValue(false), XtraSerializableProperty]
            [Description("Gets or sets whether the settings specified by the current appearance object have the highest priority.")]
            public virtual bool HighPriority
            {
                get
                {
                    return this.highPriority;
                }
                set
                {
                    // Assigning the current value returns early, so no change event is raised.
                    if (this.HighPriority == value)
                        return;
                    // The old value is captured before the write so OnChanged gets both values,
                    // for example false and then true.
                    bool highPriority = this.HighPriority;
                    this.highPriority = value;
                    this.OnChanged(AppearanceObject.optHighPriority, (object)highPriority, (object)this.HighPriority);
                }
            }
    }
}
