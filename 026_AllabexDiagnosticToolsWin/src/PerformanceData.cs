namespace Allabex.DiagnosticTools.Win
{
    using System;

    /// <summary>
    /// Элемент дерева производительности
    /// </summary>
    public class PerformanceData
    {
        /// <summary>
        /// Текст
        /// </summary>
        public string DisplayString { get; set; }

        /// <summary>
        /// Время начала
        /// </summary>
        public DateTime BeginTime { get; set; }

        /// <summary>
        /// Время окончания
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Продолжительность
        /// </summary>
        public double Duration { get; set; }

        /// <summary>
        /// Процент работы узла от всего времени измерения
        /// </summary>
        public double Perc { get; set; }

        /// <summary>
        /// Процент работы узла от работы родителя
        /// </summary>
        public double ParentPerc { get; set; }

        /// <summary>
        /// Полное название
        /// </summary>
        public string FullText { get; set; }

        /// <summary>
        /// Вызван процедурами Allabex?
        /// </summary>
        public bool Allabex { get; set; }
    }
}
