// Namespaces that files of this part import but that only other parts of the suite declare.
// Declared empty here so that this part builds on its own; they add no types.
namespace CYMENEX.Drawing.Internal.Fonts { }
