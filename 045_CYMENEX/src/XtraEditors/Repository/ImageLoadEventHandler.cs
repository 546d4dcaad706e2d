/*
 * Image load handler signature: the sender plus SaveLoadImageEventArgs.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void ImageLoadEventHandler(object sender, SaveLoadImageEventArgs e);
}
