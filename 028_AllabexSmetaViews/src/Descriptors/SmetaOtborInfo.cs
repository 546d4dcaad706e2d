/*
 * Edit descriptor that resolves two model references on demand into a document schema outcome and
 * a settings outcome. After a value from the JOURN_OPER_OTBOR or OBOROT_VED_OTBOR dictionary is
 * inserted into a VARIANT row, it asks the view to load the user selection for that row's LINK.
 * The resolved outcomes are marked XmlIgnore, unlike the references they come from.
 */
using System;
using System.Xml.Serialization;
using Allabex.Core.DomainModels.ModelReference;
using Allabex.Core.Logging;
using Allabex.Core.Utils;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Objects;
using Allabex.Smeta.Common;
using Allabex.Smeta.Common.Adapters;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Smeta.Views.UI;
using Allabex.Core.Utils.Extensions;
#pragma warning disable 1591

namespace Allabex.Smeta.Views.Descriptors
{
    [Serializable]
    public class SmetaOtborInfo : DocumentEditOutcomeInfo
    {
        [XmlIgnore]
        public DocumentSchemaOutcome2 DocumentSchemaDict
        {
            // Get() is called on every read, with no caching here; a null reference gives null
            // instead of throwing.
            get { return DocumentSchemaReferenceDict == null ? null : DocumentSchemaReferenceDict.Get().Outcome; }
        }

        /// <summary>
        /// Справочник для поиска схемы документов (для выбора из справочника)
        /// </summary>
        public IModelReference<DocumentListSchemaModel> DocumentSchemaReferenceDict { get; set; }

        /// <summary>
        /// Справочник для поиска схемы документов (для выбора из справочника)
        /// </summary>
        public IModelReference<DocumentSettingsModel> DocumentSettingsReferenceDict { get; set; }

        public DocumentListOutcome OutcomeList { get; set; }

        [XmlIgnore]
        public DocumentSettingsOutcome DocumentSettingsDict
        {
            // Same on-demand resolution as DocumentSchemaDict, for the settings reference.
            get { return DocumentSettingsReferenceDict == null ? null : DocumentSettingsReferenceDict.Get().Outcome; }
        }

        public override void InsertData(DictionaryArguments dictionaryArguments)
        {
            // The base insertion runs before LINK is read from the current row.
            base.InsertData(dictionaryArguments);

            // Views that do not implement ISmetaOtborView get only the base behaviour.
            var view = View as ISmetaOtborView;
            if (view != null)
            {
                if (dictionaryArguments.ControlSchema.TableName == "VARIANT")
                {
                    var dictName = dictionaryArguments.DictionaryCode;

                    if (dictName == "JOURN_OPER_OTBOR" || dictName == "OBOROT_VED_OTBOR")
                    {
                        var selectedIndex = dictionaryArguments.ControlStateInfo.RowIndex;
                        // RowIndex picks the VARIANT row whose integer LINK is passed to
                        // LoadUserOtbor.
                        var linkVariant = Outcome.Data.Tables[dictionaryArguments.ControlSchema.TableName].Rows[selectedIndex].FieldInt("LINK");
                        view.LoadUserOtbor(linkVariant);
                    }
                }
            }
        }
    }
}
