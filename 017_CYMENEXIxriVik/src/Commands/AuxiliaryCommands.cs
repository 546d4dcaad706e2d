/*
 * Declares three command options. The first sets how list insertion picks the level index. The
 * second sets whether a multi-command runs the first available command or all of them. The third
 * sets whether its UI is enabled when any or all commands are available.
 */
namespace CYMENEX.IxriVik.Commands {
    #region InsertListMode
    public enum InsertListMode {
        KeepLevelIndex,
        CalculateLevelIndexByIndent,
        ChangeLevelIndex
    }
    #endregion

    #region MultiCommandExecutionMode
    public enum MultiCommandExecutionMode {
        ExecuteFirstAvailable,
        ExecuteAllAvailable
    }
    #endregion

    #region MultiCommandUpdateUIStateMode
    public enum MultiCommandUpdateUIStateMode {
        EnableIfAnyAvailable,
        EnableIfAllAvailable
    }
    #endregion
}
