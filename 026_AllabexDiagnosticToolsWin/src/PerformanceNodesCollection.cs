using System;
using System.Collections.Generic;

using Allabex.Utilities;
using Newtonsoft.Json.Linq;

namespace Allabex.DiagnosticTools.Win
{
    /// <summary>
    /// Элемент дерева производительности
    /// </summary>
    [Serializable]
    public class PerformanceNode
    {
        /// <summary>
        /// Ключ. Для выборки по ключу
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Текст
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Родитель
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public PerformanceNode Parent { get; set; }
        /// <summary>
        /// Данные анализа производительности
        /// </summary>
        public PerformanceData PerformanceData { get; set; }
        /// <summary>
        /// Дочерние элементы
        /// </summary>
        public PerformanceNodesCollection Nodes { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public PerformanceNode()
        {
            // Nodes is created with this node as owner, so children added through it get Parent
            // set.
            PerformanceData = new PerformanceData();
            Nodes = new PerformanceNodesCollection(this);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="key">Ключ</param>
        public PerformanceNode(string key)
            : this()
        {
            Key = key;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="key">Ключ</param>
        /// <param name="text">Текст</param>
        public PerformanceNode(string key, string text)
            : this(key)
        {
            Text = text;
        }
    }

    /// <summary>
    /// Коллекция элементов дерева производительности
    /// </summary>
    [Serializable]
    public class PerformanceNodesCollection : List<PerformanceNode>
    {
        private readonly PerformanceNode m_owner;

        public PerformanceNode ParentNode { get { return m_owner; } }

        public PerformanceNodesCollection(PerformanceNode owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Hides List.Add instead of overriding it. Adding through a List&lt;PerformanceNode&gt;
        /// reference skips setting Parent.
        /// </summary>
        public void Add(PerformanceNode node)
        {
            node.Parent = m_owner;
            base.Add(node);
        }

        public void Add(string key)
        {
            // Parent is also set by Add(PerformanceNode), so this initializer has no further
            // effect.
            Add(new PerformanceNode(key) { Parent = m_owner });
        }
        public void Add(string key, string text)
        {
            Add(new PerformanceNode(key, text) { Parent = m_owner });
        }
    }

    /// <summary>
    /// Дерево производительности
    /// </summary>
    [Serializable]
    public class PerformanceTree
    {
        /// <summary>
        /// Узлы верхнего уровня
        /// </summary>
        public PerformanceNodesCollection Nodes { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public PerformanceTree()
        {
            // Top-level nodes have no owner, so their Parent stays null. CompareStates reaching
            // ParentNode on this collection would throw NullReferenceException.
            Nodes = new PerformanceNodesCollection(null);
        }
    }
}
