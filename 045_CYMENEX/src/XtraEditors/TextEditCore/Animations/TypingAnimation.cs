/*
 * Drives a typing reveal: each frame turns the frame position into CurrentChar, a count of
 * characters from StartChar toward EndChar, and asks the edit controller to redraw.
 */
namespace CYMENEX.XtraEditors.TextEditCore.Animations {
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Drawing.Text;

    class TypingAnimation : BaseAnimationInfo {
        public TypingAnimation(TextEdit textEdit, int startChar, int endChar, int animLength) : base(textEdit, textEdit.EditController.AnimationId, (int)(10000L * animLength / 300), 300){
            this.TextEditControllerControl = textEdit.EditController;
            this.StartChar = startChar;
            this.EndChar = endChar;
        }
        SplineAnimationHelper TypeSplineHelper { get; }
        public TextEditController.TextEditController TextEditControllerControl { get; }
        public int StartChar { get; }
        public int EndChar { get; }
        public int CurrentChar { get; set; }
        public override void FrameStep() {
            double k = (float)CurrentFrame / (float)FrameCount;
            if(IsFinalFrame)
                k = 1;
            // CurrentChar is an offset, not an index, and is truncated to an int; e.g. StartChar
            // 10 and EndChar 20 at frame 150 of 300 give k 0.5 and CurrentChar 5. The final frame
            // forces k to 1 so the full span of 10 is reached.
            CurrentChar = (int)(k * (EndChar - StartChar));
            TextEditControllerControl.Redraw(true);
        }
    }
}
