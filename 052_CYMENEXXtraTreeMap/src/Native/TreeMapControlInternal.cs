using CYMENEX.Utils.Serializing;
using CYMENEX.XtraPrinting;

namespace CYMENEX.XtraTreeMap.Native {
}
