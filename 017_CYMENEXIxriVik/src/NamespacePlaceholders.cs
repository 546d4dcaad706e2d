// Namespaces that files of this part import but that only other parts of the suite declare.
// Declared empty here so that this part builds on its own; they add no types.
namespace CYMENEX.Data { }
namespace CYMENEX.Drawing { }
namespace CYMENEX.Drawing.Internal.Fonts.Sfnt { }
namespace CYMENEX.Drawing.Native { }
namespace CYMENEX.IxriVik.Drawing { }
namespace CYMENEX.IxriVik.Import.Rtf { }
namespace CYMENEX.IxriVik.Localization { }
namespace CYMENEX.IxriVik.Services.Implementation { }
namespace CYMENEX.Office { }
namespace CYMENEX.Utils.Internal { }
