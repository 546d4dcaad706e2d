// Namespaces that files of this part name in 'using' directives. Other parts, or files of this part
// left out of the build, declare them; none of the built files uses a type from them.
namespace CYMENEX.Drawing { }
namespace CYMENEX.LookAndFeel { }
namespace CYMENEX.Utils { }
namespace CYMENEX.XtraEditors { }
namespace CYMENEX.XtraEditors.Controls { }
namespace CYMENEX.XtraEditors.Filtering { }
namespace CYMENEX.XtraEditors.Filtering.Templates { }
namespace CYMENEX.XtraEditors.Repository { }
namespace CYMENEX.XtraEditors.ViewInfo { }
namespace CYMENEX.XtraGrid.Columns { }
namespace CYMENEX.XtraGrid.Views.Base.ViewInfo { }
namespace CYMENEX.XtraGrid.Views.WinExplorer.Handler { }
namespace CYMENEX.XtraPrinting { }
namespace CYMENEX.XtraPrinting.Exports { }
namespace CYMENEX.XtraPrinting.Native { }
