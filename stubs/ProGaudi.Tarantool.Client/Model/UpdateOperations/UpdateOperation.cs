// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): an update operation
// ["op", field number (0-based, as IPROTO counts), argument].
namespace ProGaudi.Tarantool.Client.Model.UpdateOperations
{
    public class UpdateOperation
    {
        private UpdateOperation(string operationType, int fieldNumber, object argument)
        {
            OperationType = operationType;
            FieldNumber = fieldNumber;
            Argument = argument;
        }

        public string OperationType { get; }

        public int FieldNumber { get; }

        public object Argument { get; }

        /// <summary>Sets field <paramref name="fieldNumber"/> to <paramref name="argument"/>.</summary>
        public static UpdateOperation CreateAssign<T>(int fieldNumber, T argument)
            => new UpdateOperation("=", fieldNumber, argument);
    }
}
