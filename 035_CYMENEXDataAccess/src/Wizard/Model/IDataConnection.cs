/*
 * Connection contract with a name, a switch for storing only the name, and two
 * CreateConnectionString overloads, one taking a blackoutCredentials bool; BlackoutCredentials
 * returns nothing and acts on the connection itself.
 */
namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IDataConnection
    {
        string Name { get; set; }
        bool StoreConnectionNameOnly { get; set; }
        string CreateConnectionString();
        string CreateConnectionString(bool blackoutCredentials);
        void BlackoutCredentials();
    }
}
