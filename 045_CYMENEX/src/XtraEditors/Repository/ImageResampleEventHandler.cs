/*
 * Image resample handler signature: the sender plus ImageResampleEventArgs.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void ImageResampleEventHandler(object sender, ImageResampleEventArgs e);
}
