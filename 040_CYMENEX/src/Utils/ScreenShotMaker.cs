using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;


namespace CYMENEX.Utils
{
  /// <summary>
  /// Saves window or drawing-surface captures as numbered PNG files; the counter is shared by every
  /// overload that writes an "ImageNNN.png" name.
  /// </summary>
  public static class ScreenShotMaker
  {
    /// <summary>
    /// Starts at zero for each process run, so a new run writes Image000.png again and overwrites
    /// the earlier file in the same folder.
    /// </summary>
    private static int count;    
    
    public static void MakeScreenShot(Control control, string str, string path, int minWidth)
    {
      if (control == null)
        return;
      Form form = control.FindForm();
      if (form == null)
        return;
      // Caption size in the default font; the banner takes this height above the captured window.
      Size size = control.CreateGraphics().MeasureString(str, SystemFonts.DefaultFont).ToSize();
      // Width is the largest of minWidth, form width and caption width; e.g. a 800x600 form with a
      // 120x13 caption and minWidth 0 gives an 800x613 image.
      using (Bitmap bitmap = new Bitmap(Math.Max(minWidth, Math.Max(form.Bounds.Width, size.Width)), form.Bounds.Height + size.Height))
      {
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
          // Screen pixels of the whole form are copied below the banner, so anything covering the
          // form on screen is captured too.
          graphics.CopyFromScreen(form.Bounds.X, form.Bounds.Y, 0, size.Height, bitmap.Size, CopyPixelOperation.SourceCopy);
          graphics.FillRectangle(Brushes.Green, new System.Drawing.Rectangle(0, 0, size.Width, size.Height));
          graphics.DrawString(str, SystemFonts.DefaultFont, Brushes.White, new Point(0, 0));
        }
        // path is joined by plain concatenation and must end with a separator; D3 pads to three
        // digits, and from 1000 on the name simply grows longer.
        bitmap.Save(path + "Image" + string.Format("{0:D3}", (object) ScreenShotMaker.count) + ".png");
        // Advanced only after a successful save; if Save throws, the next call reuses the same
        // number.
        ++ScreenShotMaker.count;
      }
    }

    public static void SaveGraphicsSnapshot(Graphics srcGraphics, string str, string path)
    {
      Bitmap snapshot = MakeGraphicsSnapshot(srcGraphics);
      snapshot.Save(path + "Image" + string.Format("{0:D3}", (object)ScreenShotMaker.count) + ".png");
      ++ScreenShotMaker.count;
    }

    /// <summary>
    /// Writes to the given name and does not touch the shared counter.
    /// </summary>
    public static void SaveGraphicsSnapshot(Graphics srcGraphics, string fileName)
    {
      Bitmap snapshot = MakeGraphicsSnapshot(srcGraphics);
      snapshot.Save(fileName);
    }

    /// <summary>
    /// 2023-03-15   НЕ ИСПОЛЬЗОВАТЬ
    /// </summary>
    /// <param name="srcGraphics"></param>
    /// <returns>картинку с графики</returns>
    public static Bitmap MakeGraphicsSnapshot(Graphics srcGraphics)
    {
      Bitmap destImage = new Bitmap((int)srcGraphics.VisibleClipBounds.Width, (int)srcGraphics.VisibleClipBounds.Height);
      using (Graphics dstGraphics = Graphics.FromImage(destImage))
      {
        // The clip origin is read first: both device contexts must be released before the
        // Graphics objects are used again.
        RectangleF clipBounds = srcGraphics.VisibleClipBounds;
        IntPtr srcHDC = srcGraphics.GetHdc();
        IntPtr dstHDC = dstGraphics.GetHdc();

        NativeMethods.BitBlt(dstHDC, 
          0, 
          0, 
          destImage.Width, 
          destImage.Height, 
          srcHDC,
          (int)clipBounds.X, 
          (int)clipBounds.Y, 
          NativeMethods.TernaryRasterOperations.SRCCOPY);
        
        srcGraphics.ReleaseHdc(srcHDC);
        dstGraphics.ReleaseHdc(dstHDC);
      }
      return destImage;
    }

    /// <summary>
    /// Сделать скриншот control
    /// </summary>
    /// <param name="control">control, скриншот которого нужен</param>
    /// <param name="msg">надпись, с которой сохранить скриншот</param>
    /// <param name="path">путь, куда сохранить</param>
    public static void MakeScreenShot(Control control, Message msg, string path)
    {
      MakeScreenShot(control, msg.ToString(), path, 0);
    }

    /// <summary>
    /// Сделать скриншот control
    /// </summary>
    /// <param name="control">control, скриншот которого нужен</param>
    /// <param name="msg">надпись, с которой сохранить скриншот</param>
    public static void MakeScreenShot(Control control, Message msg)
    {
      MakeScreenShot(control, msg, @"c:\Snapshots\");
    }

    /// <summary>
    /// Сделать скриншот control
    /// </summary>
    /// <param name="control">control, скриншот которого нужен</param>
    /// <param name="s">надпись, с которой сохранить скриншот</param>
    /// <param name="minWidth">минимальная ширина картинки</param>
    public static void MakeScreenShot(Control control, string s, int minWidth)
    {
      MakeScreenShot(control, s, @"c:\Snapshots\", minWidth);
    }
  }
}
