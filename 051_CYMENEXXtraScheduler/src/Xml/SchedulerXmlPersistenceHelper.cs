/*
 * Base persistence helper that adds a scheduler object's custom fields to an XML context as
 * attributes.
 */
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Xml {
    public abstract class SchedulerXmlPersistenceHelper : XmlPersistenceHelper {
        protected internal virtual void AddCustomFieldsToContext(XmlContext context, CustomFieldCollection customFields, MappingCollection mappings) {
            // A null field collection adds no attributes.
            if (customFields == null)
                return;
            foreach (CustomField customField in customFields) {
                if (mappings != null) {
                    // A mapped field is written under the mapping's Member name. For example,
                    // field Priority mapped to member PriorityCol becomes attribute PriorityCol.
                    MappingBase mapping = mappings[customField.Name];
                    if (mapping != null) {
                        context.Attributes.Add(new ObjectContextAttribute(mapping.Member, customField.Value, null));
                        continue;
                    }
                }
                // Reached when there are no mappings or the field has none, so the field's own
                // name is used.
                context.Attributes.Add(new ObjectContextAttribute(customField.Name, customField.Value, null));
            }
        }
    }
}
