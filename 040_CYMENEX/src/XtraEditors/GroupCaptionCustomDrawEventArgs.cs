using System;
using System.Drawing;
using WinDrawing = System.Drawing;

using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Инструменты для отрисовки заголовка группы.
    /// </summary>
    public class GroupCaptionCustomDrawEventArgs : ObjectCustomDrawEventArgs
    {
        /// <summary>
        /// Each part callback stays null until SetDefaultDrawMethods or a copy sets it. While null,
        /// the matching DefaultDraw* method does nothing.
        /// </summary>
        private System.Action<GroupCaptionCustomDrawEventArgs> defaultDrawBackground;
        private System.Action<GroupCaptionCustomDrawEventArgs> defaultDrawText;
        private System.Action<GroupCaptionCustomDrawEventArgs> defaultDrawButtons;
        private System.Action<GroupCaptionCustomDrawEventArgs> defaultDrawImage;

        /// <summary>
        /// Параметры вывода, содержащие доступ к отрисовщику и значения рабочих переменных.
        /// </summary>
        /// <param name="args">Параметры отрисовки по умолчанию.</param>
        public GroupCaptionCustomDrawEventArgs(GroupCaptionCustomDrawEventArgs args)
            : base(args.Cache, args.Painter, args.Info)
        {
            // SetDefaultDraw is virtual, so this call runs the override below, which also copies
            // the four caption part callbacks from the source args.
            SetDefaultDraw(args);
            // Copied after the defaults so the new args start with the source's Handled result.
            Handled = args.Handled;
        }
        /// <summary>
        /// Параметры вывода, содержащие доступ к отрисовщику и значения рабочих переменных.
        /// </summary>
        /// <param name="cache">Метод получения кисти.</param>
        /// <param name="painter">Служебный класс отрисовки группы полей.</param>
        /// <param name="info">Информация о контроле группы полей ввода для отрисовки.</param>
        public GroupCaptionCustomDrawEventArgs(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs info)
            : base(cache, painter, info)
        {
        }
        /// <summary>
        /// Информация о контроле группы полей ввода для отрисовки.
        /// </summary>
        public new GroupObjectInfoArgs Info => base.Info as GroupObjectInfoArgs;
        /// <summary>
        /// Размер заголовка группы полей ввода.
        /// </summary>
        public Rectangle CaptionBounds => Info.CaptionBounds;

        /// <summary>
        /// Базовый метод установки данных по умолчанию.
        /// </summary>
        /// <param name="args">Параметры отрисовки по умолчанию.</param>
        protected override void SetDefaultDraw(ObjectCustomDrawEventArgs args)
        {
            base.SetDefaultDraw(args);
            // If the source args are another type, only the base part is copied and the four part
            // callbacks stay null.
            if (args is GroupCaptionCustomDrawEventArgs _args)
            {
                defaultDrawBackground = _args.defaultDrawBackground;
                defaultDrawText = _args.defaultDrawText;
                defaultDrawButtons = _args.defaultDrawButtons;
                defaultDrawImage = _args.defaultDrawImage;
            }
        }
        internal void SetDefaultDrawMethods(Action<GroupCaptionCustomDrawEventArgs> defaultDraw,
            Action<GroupCaptionCustomDrawEventArgs> defaultDrawBackground,
            Action<GroupCaptionCustomDrawEventArgs> defaultDrawText,
            Action<GroupCaptionCustomDrawEventArgs> defaultDrawButtons,
            Action<GroupCaptionCustomDrawEventArgs> defaultDrawImage)
        {
            // The base stores an action over the base args type. The wrapper casts its argument
            // back, so invoking it with any other ObjectCustomDrawEventArgs throws
            // InvalidCastException, and a null defaultDraw throws only when invoked.
            SetDefaultDraw(x => defaultDraw((GroupCaptionCustomDrawEventArgs)x));
            this.defaultDrawBackground = defaultDrawBackground;
            this.defaultDrawText = defaultDrawText;
            this.defaultDrawButtons = defaultDrawButtons;
            this.defaultDrawImage = defaultDrawImage;
        }

        /// <summary>
        /// Выполнить отрисовку заголовка группы полей ввода по умолчанию.
        /// </summary>
        public void DefaultDrawBackground()
        {
            // Null-conditional call, so a handler may call any part method even when no default
            // was supplied.
            this.defaultDrawBackground?.Invoke(this);
        }

        /// <summary>
        /// Выполнить отрисовку текста заголовка группы полей ввода по умолчанию.
        /// </summary>
        public void DefaultDrawText()
        {
            this.defaultDrawText?.Invoke(this);
        }

        /// <summary>
        /// Выполнить отрисовку кнопок группы полей ввода (сворачивания, показа панели быстрого поиска) по умолчанию.
        /// </summary>
        public void DefaultDrawButtons()
        {
            this.defaultDrawButtons?.Invoke(this);
        }
        /// <summary>
        /// Выполнить отрисовку пиктограммы заголовка группы полей ввода по умолчанию.
        /// </summary>
        public void DefaultDrawImage()
        {
            this.defaultDrawImage?.Invoke(this);
        }

        /// <summary>
        /// Функция преобразования данных о типе стиля отрисовки в формат внутренней библиотеки формирования страниц HTML с поддержкой CSS оформления.
        /// </summary>
        /// <returns>Данные для отрисовки.</returns>
        protected override DxHtmlPainterArgs ToHtmlPainterArgs()
        {
            // Caption area and caption appearance only, not the whole group as in
            // GroupBackgroundCustomDrawEventArgs.
            return new DxHtmlPainterArgs
            {
                Cache = Cache,
                Bounds = CaptionBounds,
                Appearance = Info.AppearanceCaption
            };
        }
    }
}
