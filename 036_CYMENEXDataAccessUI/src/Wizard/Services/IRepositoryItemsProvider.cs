/*
 * Returns a repository item for the given Type.
 */
using System;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.DataAccess.UI.Wizard.Services {
    public interface IRepositoryItemsProvider {
        RepositoryItem GetRepositoryItem(Type type);
    }
}
