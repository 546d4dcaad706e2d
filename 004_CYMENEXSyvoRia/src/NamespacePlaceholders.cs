// Namespaces that files of this part import but that only other parts of the suite declare.
// Declared empty here so that this part builds on its own; they add no types.
namespace CYMENEX.Data { }
namespace CYMENEX.Drawing { }
namespace CYMENEX.Office { }
namespace CYMENEX.SyvoRia.Export.Pdf { }
namespace CYMENEX.SyvoRia.Localization { }
