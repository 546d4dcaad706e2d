/*
 * Image save handler signature; it uses the same SaveLoadImageEventArgs as the load handler.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void ImageSaveEventHandler(object sender, SaveLoadImageEventArgs e);
}
