/*
 * Values 1, 2 and 3, where Both is SchemaOnly plus DataOnly; there is no zero member, so a default
 * OperationMode holds 0 and matches no name.
 */
namespace CYMENEX.DataAccess.Wizard
{
    public enum OperationMode
    {
        SchemaOnly = 1,
        DataOnly = 2,
        Both = 3
    }
}
