/*
 * SQL-connected model that adds an entity Type and a filter held as a plain string.
 */
using CYMENEX.DataAccess.Sql;
using System;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IXPObjectSourceModel : ISqlDataConnectionModel
    {
        Type EntityType { get; set; }
        string FilterString { get; set; }
    }
}
