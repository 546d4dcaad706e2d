/*
 * Handler signature that takes the sender and the before-fill event arguments.
 */
namespace CYMENEX.DataAccess.ObjectBinding {
    public delegate void BeforeFillEventHandler(object sender, BeforeFillEventArgs args);
}
