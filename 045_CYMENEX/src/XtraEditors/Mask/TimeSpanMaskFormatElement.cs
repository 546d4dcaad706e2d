namespace CYMENEX.XtraEditors.Mask
{
}
