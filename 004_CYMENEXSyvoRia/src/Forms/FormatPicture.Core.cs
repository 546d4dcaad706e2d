/*
 * Describes a picture formatting view: color mode, contrast, brightness, rotation, resize options,
 * and cropping inherited from ICropPicture.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms
{
    #region IFormatPictureViewInfo
    public interface IFormatPictureViewInfo : ICropPicture
    {
        PictureColorType ColorType { get; set; }
        float Contrast { get; set; }
        float Brightness { get; set; }
        float Rotation { get; set; }
        bool LockAspectRatio { get; set; }
        bool RelativeResize { get; set; }
        /// <summary>
        /// Each side is cropped by its own call, and each call carries its own IErrorHandler.
        /// </summary>
        void ApplyLeftCrop(float value, IErrorHandler errorHandler);
        void ApplyRightCrop(float value, IErrorHandler errorHandler);
        void ApplyTopCrop(float value, IErrorHandler errorHandler);
        void ApplyBottomCrop(float value, IErrorHandler errorHandler);
    }
    #endregion
}
