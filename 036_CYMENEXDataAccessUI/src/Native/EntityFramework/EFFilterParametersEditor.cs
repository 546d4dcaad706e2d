/*
 * Lets a shared parameter editor work on the parameters of one Entity Framework filter. The data
 * source is found by going from the DBSetFilter being edited to its owner, then to that owner's
 * owner. The filter's parameter list is handed out for editing and written back on commit.
 * Parameters are not fixed, so the user may add or remove them, and no preview is offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.DataAccess.EntityFramework;
using CYMENEX.DataAccess.UI.EntityFramework;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.Data.Utils;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Native.EntityFramework {
    public class EFFilterParametersEditor : EFParametersEditorBase {
        protected override EFDataSource GetDataSource(ITypeDescriptorContext context) {
            if(context.Instance is DBSetFilter dbSetFilter) {
                return dbSetFilter.Owner.Owner;
            }
            return null;
        }
        protected override IEnumerable<EFParameter> GetParameters(ITypeDescriptorContext context) {
            if(context.Instance is DBSetFilter dbSetFilter) {
                return dbSetFilter.Parameters;
            }
            return null;
        }
        protected override void CommitParameters(ITypeDescriptorContext context, IEnumerable<EFParameter> parameters) {
            // The direct cast expects the instance to be a DBSetFilter, while the two getters
            // above return null for any other instance.
            var dbSetFilter = (DBSetFilter)context.Instance;
            // Clearing before AddRange leaves the filter holding exactly the edited set, with no
            // old entries and no duplicates.
            dbSetFilter.Parameters.Clear();
            dbSetFilter.Parameters.AddRange(parameters);
        }
        protected override Func<PreviewData> GetPreviewFunction(ITypeDescriptorContext context, EFParametersForm form) {
            return null;
        }
        protected override IEnumerable<PropertyDescriptor> Properties {
            get {
                yield return FiltersProceduresDescriptor;
            }
        }
        protected override bool IsFixedParameters {
            get { return false; }
        }
        protected override string TransactionName {
            get { return "Edit Filter Parameters"; }
        }
        protected override string FormCaption {
            get { return "Edit Parameters"; }
        }
        /// <summary>
        /// Looked up once by name from EFDataSource's Filters property and shared by every editor
        /// instance.
        /// </summary>
        static readonly PropertyDescriptor FiltersProceduresDescriptor = TypeDescriptor.GetProperties(typeof(EFDataSource))[nameof(EFDataSource.Filters)];
    }
}
