/*
 * Entity Framework flavour of the connection model: a data member, connection parameters, the
 * connection string location, stored procedure info, DbSet filters and a model helper.
 */
using CYMENEX.Data.Entity;
using CYMENEX.DataAccess.EntityFramework;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IEFDataSourceModel : IDataComponentModelWithConnection
    {
        string DataMember { get; set; }
        /// <summary>
        /// Hides the base IDataConnection property with an EFDataConnection one; the two are
        /// separate members, so which one a caller reaches depends on the static type it holds.
        /// </summary>
        new EFDataConnection DataConnection { get; set; }
        IEntityFrameworkModelHelper ModelHelper { get; set; }
        EFConnectionParameters ConnectionParameters { get; set; }
        DataConnectionLocation ConnectionStringLocation { get; set; }
        EFStoredProcedureInfo[] StoredProceduresInfo { get; set; }
        DBSetFilter[] Filters { get; set; }
    }
}
