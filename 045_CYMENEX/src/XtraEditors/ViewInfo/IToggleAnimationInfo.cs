/*
 * Supplies a toggle switch animation with its time, length, movement vector, owner and identifier.
 * It receives start and end notifications, with an isFinalFrame flag on end, and step values
 * through SetStep.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Animation;
using CYMENEX.Utils.Images;
using CYMENEX.Utils.Drawing;
using Microsoft.Win32;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface IToggleAnimationInfo  {
        int TimeAnimation { get; }
        int Length { get; }
        int VectorMove { get; }
        ToggleSwitch Owner { get; }
        object AnimationId { get; }

        void OnStartAnimation();
        void OnEndAnimation(bool isFinalFrame);
        void SetStep(int value);
        bool IsAnimation { get; }
    }

}
