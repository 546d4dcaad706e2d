using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

using HeaderTextBox = CYMENEX.SyvoRia.Layout.HeaderTextBox;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Mouse {
}
