using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils;


namespace CYMENEX.XtraEditors.Helpers {
	static class StepProgressBarLayoutHelper {
		//Общие методы для расчета

		// Определяет результирующий отступ: sum(values) + (values.CountOfNotEqualsZero() - 1) * indent
		// Параметров values может быть неограниченное количество.
		// Если для всех входных значений равно нулю, то метод вернет ноль.
		// Представим, что values - список графических объектов. Индекс отсутствующего объекта устанавливается в ноль.
		// Тогда indent будет использоваться в качестве отступа только между присутствующими объектами 
		// Поэтому, если для всех входных значений равно нулю, то метод вернет ноль.
		public static int ApplyIndent(int indent, params int[] values) {
			// Example: indent 4, values {10, 0, 6} gives 16 + (2 - 1) * 4 = 20. Negative values
			// are added to the sum but are not counted as present.
			return values.Sum() + Math.Max(0, values.Where(x => x > 0).Count() - 1) * indent;
		}
		// Определяет значение, максимальное по своей длине.
		public static int GetMaxSize(params int[] values) {
			// An empty values array throws InvalidOperationException.
			return values.Max();
		}
		// Определяет размер, максимальный по своей длине.
		public static Size GetMaxSize(params Size[] sizes) {
			// Starting from Empty, so an empty array returns Size.Empty and negative sizes clamp
			// to 0.
			Size size = Size.Empty;
			foreach(Size item in sizes) {
				size.Width = Math.Max(size.Width, item.Width);
				size.Height = Math.Max(size.Height, item.Height);
			}
			return size;
		}

		// Следить, что если mainSize - четное, то и secondarySize должно быть четное
		// Аналогично и для неечетного
		// Поэтому, если у mainSize - четное, у secondarySize - нечетное, то уменьшим secondSize.Width и приведем к четному
		// и наоборот
		internal static Size GetSymmetrySize(Size mainSize, Size secondarySize) {
			// After this, main minus secondary is even in each dimension, so the secondary size
			// can be centered on whole pixels. Example: main width 10, secondary 7 gives 6.
			if(!IsEven(mainSize.Width) && IsEven(secondarySize.Width) ||
				IsEven(mainSize.Width) && !IsEven(secondarySize.Width)) {
					secondarySize.Width -= 1;
			}
			if(!IsEven(mainSize.Height) && IsEven(secondarySize.Height) ||
				IsEven(mainSize.Height) && !IsEven(secondarySize.Height)) {
					secondarySize.Height -= 1;
			}
			return secondarySize;
		}
		static bool IsEven(this int @this) { return (@this & 1) == 0; }

		// Получает максимальное по размеру значение, среди применения сразу всех appearances для измерения Size.
		public static Size GetMaxTextSize(GraphicsCache cache, string text, int width, params AppearanceObject[] appearances) {
			// Null or empty text is never measured. An empty appearances list makes Max throw.
			if(String.IsNullOrEmpty(text)) return Size.Empty;
			IEnumerable<Size> sizes = appearances.Select(app => app.CalcTextSize(cache, text, width).ToSize());
			return new Size(sizes.Max(x => x.Width), sizes.Max(x => x.Height));
		}
		// При использовании CompactStyle, используется следующий алгоритм расчета ширин для вью и его половин:
		// Мы не позволим элементу иметь размер меньше, чем метод GetContentSize, который определяет минимальный размер.
		// Этим мы предотвращаем такие случаи, когда текст может не поместиться в границы своего элемента.
		// Мы рассчитываем сначала максимальный размер будущего элементу, 
		// а затем уже, на основе полученного размера, расчитываем ширины под различные части, такие как Header и Caption.
		// Расчетное значение может быть больше, чем у контрола (из-за компактности), 
		// в таком случае, округляем слева и справа и получаем двойное значение: половина элемента для вывода слева и справа
		public static Tuple<int, int> CalcCompactHalfs(int half1, int half2, int minHalf1, int minHalf2, int contentWidth) {
			// The overflow is computed once. Each step takes one pixel from the larger half, or
			// from the other half once that one is at its minimum. Example: halves 30/20, minimums
			// 25/15, content 40 gives 25/15. If both halves reach their minimum, the loop stops
			// and the sum can stay above contentWidth.
			for(int i = 0, differentLength = half1 + half2 - contentWidth; i < differentLength; i++) {
				if(half1 > half2) {
					if(minHalf1 < half1) half1--;
					else if(minHalf2 < half2) half2--; else break;
				}
				else {
					if(minHalf2 < half2) half2--;
					else if(minHalf1 < half1) half1--; else break;
				}
			}
			return new Tuple<int, int>(half1, half2);
		}

		// Определяет отступы контента для StepProgressBar, дополнительно соблюдает пропорцию с другим содержимым. Например, делает, чтобы текст был выровнен ко всем элементам.
		// Отступ выставляется с нужной стороны, если пиксели не являются пустыми (значимы).
		// Итерируемся по картинке до её середины, пока мы не встретим первый значимый пиксель, тогда мы запоминаем отступ.
		// Это позволит, вычисленный отступ применить к тексту, благодаря чему они будут выровнены относительно друг друга
		public static Padding GetImageContentPadding(Bitmap btm) {
			// Every pixel is read through GetPixel. For a fully transparent image 10 pixels wide,
			// left is 5 and right is 4, because the middle column is scanned only from the left.
			Padding padding = new Padding(
				GetLeftImagePadding(btm),
				GetTopImagePadding(btm),
				GetRightImagePadding(btm),
				GetBottomImagePadding(btm));
			return padding;
		}
		// Получаем отступ для картинки слева.
		static int GetLeftImagePadding(Bitmap btm) {
			int padding = 0;
			// Середина изображения по формуле, это будет предел перебора
			int middleImageWidth = btm.Width / 2;
			for(int i = 0; i < middleImageWidth; i++) {
				for(int j = 0; j < btm.Height; j++) { if(!PixelIsEmpty(btm, i, j)) return padding; }
				padding++;
			}
			return padding;
		}
		// Получаем отступ для картинки справа.
		static int GetRightImagePadding(Bitmap btm) {
			int padding = 0;
			int middleImageWidth = btm.Width / 2;
			// Stops before the middle column, so right padding is at most Width - Width / 2 - 1.
			for(int i = btm.Width - 1; i > middleImageWidth; i--) {
				for(int j = 0; j < btm.Height; j++) { if(!PixelIsEmpty(btm, i, j)) return padding; }
				padding++;
			}
			return padding;
		}
		// Получаем отступ для картинки сверху.
		static int GetTopImagePadding(Bitmap btm) {
			int padding = 0;
			int middleImageHeight = btm.Height / 2;
			for(int i = 0; i < middleImageHeight; i++) {
				for(int j = 0; j < btm.Width; j++) { if(!PixelIsEmpty(btm, j, i)) return padding; }
				padding++;
			}
			return padding;
		}
		// Получаем отступ для картинки снизу.
		static int GetBottomImagePadding(Bitmap btm) {
			int padding = 0;
			int middleImageHeight = btm.Height / 2;
			// Stops before the middle row, so bottom padding is at most Height - Height / 2 - 1.
			for(int i = btm.Height - 1; i > middleImageHeight; i--) {
				for(int j = 0; j < btm.Width; j++) { if(!PixelIsEmpty(btm, j, i)) return padding; }
				padding++;
			}
			return padding;
		}
		// Если Alpha компонент = 0, то есть полностью прозрачен, то пиксель пустой.
		static bool PixelIsEmpty(Bitmap btm, int x, int y) { return btm.GetPixel(x, y).A == 0; }
	}
}
