/*
 * Initialized with DBTable and DBStoredProcedure sequences plus a starting member; it reports the
 * member and whether a stored procedure was chosen, and raises DataMemberChanged.
 */
using CYMENEX.Xpo.DB;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseEFDataMemberPageView
    {
        string DataMember { get; }
        bool StoredProcChosen { get; }
        event EventHandler DataMemberChanged;
        void Initialize(IEnumerable<DBTable> tables, IEnumerable<DBStoredProcedure> procedures, string dataMember);
    }
}
