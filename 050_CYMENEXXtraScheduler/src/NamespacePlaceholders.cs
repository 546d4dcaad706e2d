// Namespaces that files of this part name in 'using' directives. Other parts, or files of this part
// left out of the build, declare them; none of the built files uses a type from them.
namespace CYMENEX.Drawing { }
namespace CYMENEX.Utils { }
namespace CYMENEX.Utils.Drawing { }
namespace CYMENEX.Utils.Drawing.Helpers { }
namespace CYMENEX.XtraEditors.Calendar { }
namespace CYMENEX.XtraPrinting { }
namespace CYMENEX.XtraScheduler.Internal.Implementations { }
