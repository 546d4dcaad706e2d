namespace CYMENEX.XtraEditors.Repository
{
}
