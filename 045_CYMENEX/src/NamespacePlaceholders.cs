// Namespaces that files of this part name in 'using' directives. Other parts, or files of this part
// left out of the build, declare them; none of the built files uses a type from them.
namespace CYMENEX.Data { }
namespace CYMENEX.LookAndFeel { }
namespace CYMENEX.LookAndFeel.Design { }
namespace CYMENEX.Skins { }
namespace CYMENEX.Utils.Design { }
namespace CYMENEX.Utils.DirectXPaint { }
namespace CYMENEX.Utils.Drawing { }
namespace CYMENEX.Utils.Drawing.Animation { }
namespace CYMENEX.Utils.Drawing.Helpers { }
namespace CYMENEX.Utils.Helpers { }
namespace CYMENEX.Utils.Html { }
namespace CYMENEX.Utils.Internal { }
namespace CYMENEX.Utils.Menu { }
namespace CYMENEX.Utils.Win.Hook { }
namespace CYMENEX.XtraEditors.Accessibility { }
namespace CYMENEX.XtraEditors.Calendar { }
namespace CYMENEX.XtraEditors.Design { }
