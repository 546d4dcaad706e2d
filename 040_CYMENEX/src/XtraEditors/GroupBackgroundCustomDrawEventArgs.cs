using System.Drawing;
using WinDrawing = System.Drawing;

using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Инструменты для отрисовки группы полей ввода.
    /// </summary>
    public class GroupBackgroundCustomDrawEventArgs : ObjectCustomDrawEventArgs
    {
        /// <summary>
        /// Параметры вывода, содержащие доступ к отрисовщику и значения рабочих переменных.
        /// </summary>
        /// <param name="args">Параметры отрисовки по умолчанию.</param>
        public GroupBackgroundCustomDrawEventArgs(GroupBackgroundCustomDrawEventArgs args)
            : base(args.Cache, args.Painter, args.Info)
        {
            // Takes over the default drawing set on the source args, so the new args can still
            // fall back to it.
            SetDefaultDraw(args);
            // Copied after the defaults so a copy keeps whether a handler already finished the
            // drawing.
            Handled = args.Handled;
        }
        /// <summary>
        /// Параметры вывода, содержащие доступ к отрисовщику и значения рабочих переменных.
        /// </summary>
        /// <param name="cache">Метод получения кисти.</param>
        /// <param name="painter">Служебный класс отрисовки группы полей.</param>
        /// <param name="info">Информация о контроле группы полей ввода для отрисовки.</param>
        public GroupBackgroundCustomDrawEventArgs(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs info)
            : base(cache, painter, info)
        {
        }
        /// <summary>
        /// Информация о контроле группы полей ввода для отрисовки.
        /// </summary>
        public new GroupObjectInfoArgs Info => base.Info as GroupObjectInfoArgs;
        /// <summary>
        /// Размер группы полей ввода.
        /// </summary>
        public Rectangle Bounds => Info.Bounds;
        /// <summary>
        /// Размер доступной области группы полей ввода.
        /// </summary>
        public Rectangle Content => Info.ControlClientBounds;

        /// <summary>
        /// Функция преобразования данных о типе стиля отрисовки в формат внутренней библиотеки формирования страниц HTML с поддержкой CSS оформления.
        /// </summary>
        /// <returns>Данные для отрисовки.</returns>
        protected override DxHtmlPainterArgs ToHtmlPainterArgs()
        {
            // Info comes from an "as" cast. If the info is not GroupObjectInfoArgs, Info is null
            // and reading Bounds or Appearance throws NullReferenceException.
            return new DxHtmlPainterArgs
            {
                Cache = Cache,
                Bounds = Bounds,
                Appearance = Info.Appearance
            };
        }
    }
}
