namespace Allabex.Smeta.Views.UI
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///  Представляет аргументы события, который возникает при отправке 
    ///  сообщения Perspective.Smeta.Dictions.Select
    /// </summary>
    [Serializable]
    public class DictionSelectEventArgs : EventArgs
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DictionSelectEventArgs"/>.
        /// </summary>
        /// <param name="isBudget">
        ///  <see langword="true"/> если сообщение отправляется для бюджетного словаря, иначе - <see langword="false"/>
        /// </param>
        /// <param name="isChild">
        ///  <see langword="true"/> если сообщение отправляется для дочернего уровня иначе - <see langword="false"/>
        /// </param>
        /// <param name="links">Коллекция ссылок записей словаря.</param>
        public DictionSelectEventArgs(bool isBudget, bool isChild, List<int> links)
        {
            // The list reference is stored as given, not copied. Later changes made by the sender
            // are visible to every handler.
            this.IsBudget = isBudget;
            this.IsChild = isChild;
            // A null list is accepted here. Handlers must treat null as distinct from an empty
            // selection.
            this.Links = links;
        }

        /// <summary>
        /// Gets a value indicating whether is budget.
        /// </summary>
        public bool IsBudget { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is child.
        /// </summary>
        public bool IsChild { get; private set; }

        /// <summary>
        /// Gets links.
        /// </summary>
        public List<int> Links { get; private set; }
    }
}
