/*
 * Samples stack traces from a background thread, keeps them by sample time, and turns them into a
 * tree of stack frames with begin and end times. Start clears the samples and launches a thread
 * that, under the m_changing lock, stores Runtime.GetStackTraceData results over and over and now
 * and then dumps a JSON copy to a raw file. Stop clears Worked so the loop ends, builds a tree
 * from a copy of the samples with BuildTreeByRawData, writes it as XML and removes the raw file.
 * BuildTreeByRawData merges each sample into the tree through CompareStates, and SetTimeEndToChild
 * closes open nodes with an end time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using Allabex.Utilities;
using Allabex.Utilities.Serialization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Allabex.DiagnosticTools.Win
{
    /// <summary>
    /// Производит измерение производительности путём построения дерева состояний стека
    /// </summary>
    public class PerformanceAnalyzer
    {
        /// <summary>
        /// Список состояний стеков
        /// </summary>
        private Dictionary<DateTime, Dictionary<uint, List<string>>> m_memoryList;

        /// <summary>
        /// Запущена ли запись состояний стека
        /// </summary>
        public bool Worked { get; private set; }

        /// <summary>
        /// Копия списка состояний стеков Threadsafe
        /// </summary>
        public Dictionary<DateTime, Dictionary<uint, List<string>>> MemoryListCopy
        {
            get
            {
                Dictionary<DateTime, Dictionary<uint, List<string>>> newdata = new Dictionary<DateTime, Dictionary<uint, List<string>>>();
                // Only the outer map is copied: each value is the same per-sample dictionary
                // instance that m_memoryList holds. Taking m_changing means the copy waits while
                // the sampling thread is inside its loop, since that thread holds the lock for the
                // whole run.
                lock (m_changing)
                {
                    if (m_memoryList != null)
                    {
                        foreach (var key in m_memoryList.Keys)
                        {
                            newdata.Add(key, m_memoryList[key]);
                        }
                    }
                }

                return newdata;
            }
        }
        /// <summary>
        /// Guards m_memoryList; the sampling thread holds it for as long as Worked stays true, and
        /// Monitor re-entry lets Save read MemoryListCopy from that same thread.
        /// </summary>
        private readonly object m_changing = new object();
        /// <summary>
        /// Managed id of the sampling thread itself, passed to Runtime.GetStackTraceData on each
        /// sample; 0 until Start runs.
        /// </summary>
        private int m_threadId;
        private readonly ILogger<PerformanceAnalyzer> m_logger;

        /// <summary>
        /// Named on the first Save of a run and overwritten by each later Save; Stop resets it to
        /// empty.
        /// </summary>
        public string LastRawDataFileName { get; private set; }
        public string LastPureDataFileName { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public PerformanceAnalyzer(ILoggerFactory loggerFactory)
        {
            m_logger = loggerFactory.CreateLogger<PerformanceAnalyzer>();
            m_memoryList = new Dictionary<DateTime, Dictionary<uint, List<string>>>();
            Worked = false;
            m_threadId = 0;
        }

        private void GetStackInformation()
        {
            try
            {
                var getStackTraceItems = Runtime.GetStackTraceData(m_threadId);
                if (getStackTraceItems != null)
                {
                    // A null result is skipped. Samples are keyed by DateTime.Now, so a sample
                    // whose time equals an existing key makes Add throw; the catch below logs it
                    // and that sample is dropped.
                    m_memoryList.Add(DateTime.Now, getStackTraceItems);
                }
            }
            catch (Exception ex)
            {
                m_logger.LogError(ex, LocalizableResources.Анализ_производительности__Запись_состояния_стека__06);
            }
        }

        /// <summary>
        /// Запустить запись состояний
        /// </summary>
        public void Start(string logDirectory)
        {
            // Start discards all earlier samples. The pure file name from an earlier run is
            // cleared, so each run writes its own pure file.
            lock (m_changing)
            {
                m_memoryList = new Dictionary<DateTime, Dictionary<uint, List<string>>>();
            }
            LastPureDataFileName = null;

            Thread thread = new Thread(() =>
            {
                // Counts down once per sample; when it has reached 0 the next sample also triggers
                // Save, so the raw file is rewritten after every 101st sample (100 decrements,
                // then the save).
                int saveCount = 100;
                lock (m_changing)
                {
                    while (Worked)
                    {
                        GetStackInformation();

                        if (saveCount <= 0)
                        {
                            Save(logDirectory);
                            saveCount = 100;
                        }
                        else
                        {
                            saveCount--;
                        }
                    }
                }
            })
            {
                IsBackground = true,
                Name = "PerfomanceAnalyzer"
            };

            // The thread is created but not yet running, so its id is known before any sample is
            // taken; Worked must be true before the thread starts, or the loop would see false and
            // exit at once.
            m_threadId = thread.ManagedThreadId;
            Worked = true;
            thread.Start();
        }

        /// <summary>
        /// Остановить запись состояний
        /// </summary>
        public string Stop(string logDirectory)
        {
            Worked = false;
            // The pure file name is fixed once per run, since Start clears it; a second Stop
            // without a new Start overwrites the same file.
            if (string.IsNullOrEmpty(LastPureDataFileName))
            {
                LastPureDataFileName = Path.Combine(logDirectory, "pure_pdl_" + DateTime.Now.ToString(LocalizableResources.ddMMyyyy_HHmmss_14) + ".xml");
            }
            // MemoryListCopy waits for m_changing, so this copy is taken only after the sampling
            // thread has left its loop and released the lock.
            XmlSerializationUtils.XmlSerializeToFile(BuildTreeByRawData(MemoryListCopy), LastPureDataFileName);

            if (!string.IsNullOrEmpty(LastRawDataFileName) && File.Exists(LastRawDataFileName))
            {
                // Deletion is handed to TryAsyncDeleteFile; clearing the name makes the next run's
                // first Save pick a new file.
                LastRawDataFileName.TryAsyncDeleteFile();
                LastRawDataFileName = string.Empty;
            }
            return LastPureDataFileName;
        }

        private void Save(string logDirectory)
        {
            if (string.IsNullOrEmpty(LastRawDataFileName))
            {
                LastRawDataFileName = Path.Combine(logDirectory, "raw_pdl_" + DateTime.Now.ToString(LocalizableResources.ddMMyyyy_HHmmss_14) + ".json");
            }
            try
            {
                // The whole sample set is serialized every time, so the file holds every sample up
                // to now. Only I/O and access errors are caught; any other exception leaves the
                // sampling thread.
                File.WriteAllText(LastRawDataFileName, JsonConvert.SerializeObject(MemoryListCopy, Formatting.Indented));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                m_logger.LogError(ex, "Raw performance data could not be saved");
            }
        }

        /// <summary>
        /// Построить дерево состояний стека производительности
        /// </summary>
        /// <param name="memoryList">Состояние стека</param>
        /// <returns>Дерево состояний</returns>
        public PerformanceTree BuildTreeByRawData(Dictionary<DateTime, Dictionary<uint, List<string>>> memoryList)
        {
            // Last chain root seen for each thread key; used when a later sample of that thread
            // has a single frame.
            var previousNodes = new Dictionary<uint, PerformanceNode>();
            var tree = new PerformanceTree();
            tree.Nodes.Clear();
            foreach (var time in memoryList.Keys)
            {
                foreach (var stackKey in memoryList[time].Keys)
                {
                    // Each sample becomes a chain: a root keyed by the thread number, then one
                    // child per frame string in list order, each nested under the one before, with
                    // text from the third '|' field and BeginTime set to the sample time. For
                    // example frames "x|y|Main" and "x|y|Run" give root → Main → Run. A frame with
                    // fewer than three fields makes the indexing throw.
                    var node = new PerformanceNode(stackKey.ToString(CultureInfo.InvariantCulture));
                    PerformanceNode firstNode = node;

                    foreach (string rawPerformanceData in memoryList[time][stackKey])
                    {
                        string[] splittedRawPerformanceData = rawPerformanceData.Split(new[] { "|" }, StringSplitOptions.None);

                        var childNode = new PerformanceNode
                        {
                            PerformanceData =
                            {
                                DisplayString = splittedRawPerformanceData[2],
                                BeginTime = time
                            }
                        };

                        node.Nodes.Add(childNode);
                        node = childNode;
                    }

                    if (tree.Nodes.Count > 0)
                    {
                        // Поиск или построение дерева состояний стека производительности
                        PerformanceNode pn = null;
                        // If several top nodes share the key, pn ends up as the last of them.
                        foreach (PerformanceNode childPn in tree.Nodes.Where(item => item.Key == firstNode.Key))
                        {
                            pn = childPn;
                        }

                        //ОСТОРОЖНО
                        //Тут - костыль!!! вскрылась достаточно серьёзная ошибка!
                        //Она была призодительна ко сбоям при построении дерева
                        if (firstNode.Nodes[0].Nodes.Count == 0 && previousNodes.ContainsKey(stackKey))
                        {
                            // Reached when the new chain has exactly one frame and this thread was
                            // seen before: the walk follows first children to the deepest node of
                            // the previous chain. If its text differs, the single frame is
                            // appended there and the previous chain becomes firstNode, so the
                            // compare below works on the extended chain. A sample with no frames
                            // reaching this check makes Nodes[0] throw.
                            PerformanceNode lastPn = previousNodes[stackKey];
                            while (lastPn.Nodes.Count > 0)
                            {
                                lastPn = lastPn.Nodes[0];
                            }

                            if (lastPn.PerformanceData.DisplayString != firstNode.Nodes[0].PerformanceData.DisplayString)
                            {
                                lastPn.Nodes.Add(firstNode.Nodes[0]);
                                firstNode = previousNodes[stackKey];
                            }
                        }

                        // Recorded after the adjustment above, so the next one-frame sample
                        // extends from this chain.
                        previousNodes[stackKey] = firstNode;
                        if (pn != null)
                        {
                            // Сравнение уже построенного дерева с новым состоянием стека
                            if (firstNode.Nodes.Count > 0)
                            {
                                // The root keys already matched, so comparison starts one level
                                // down, at the frames.
                                CompareStates(firstNode.Nodes, pn.Nodes, time);
                            }
                        }
                        else
                        {
                            // Такого состояния стека ещё небыло. Просто добавляем
                            tree.Nodes.Add(firstNode);
                        }
                    }
                    else
                    {
                        // The very first chain goes straight in; previousNodes is not updated on
                        // this path.
                        tree.Nodes.Add(firstNode);
                    }
                }
            }

            if (memoryList.Count > 0)
            {
                // lastTime is the last key in the dictionary's enumeration order; every node still
                // without an EndTime gets it, and nodes closed earlier keep theirs.
                DateTime lastTime = memoryList.Keys.ToList()[memoryList.Keys.ToList().Count - 1];
                foreach (PerformanceNode node in tree.Nodes)
                {
                    SetTimeEndToChild(node, lastTime);
                }
            }

            return tree;
        }

        /// <summary>
        /// Сравнить дерево состояний с новым состоянием стека
        /// </summary>
        /// <param name="newCollection">Состояние стека</param>
        /// <param name="oldCollection">Состояние стека в дереве</param>
        /// <param name="time">Время измерения</param>
        /// <returns>Всё прошло успешно?</returns>
        private bool CompareStates(PerformanceNodesCollection newCollection, PerformanceNodesCollection oldCollection, DateTime time)
        {
            // Walks the new chain (one node per level, always index 0) against the old siblings at
            // the same level. A match needs equal text and an old node still open (EndTime unset),
            // and then it recurses a level down. result is reassigned on each pass, so after the
            // loop it reflects only the last old sibling. Example: old A→B open, new A→C: A
            // matches, one level down C differs from B, so B is closed at time, C is added under
            // A, and that level returns true.
            bool result = false;
            int i = 0;
            if (oldCollection.Count > 0)
            {
                if (newCollection.Count > 0)
                {
                    for (; i < oldCollection.Count; ++i)
                    {
                        PerformanceNode oldPn = oldCollection[i];
                        PerformanceNode newPn = newCollection[0];
                        if (newPn.PerformanceData.DisplayString == oldPn.PerformanceData.DisplayString && oldPn.PerformanceData.EndTime == DateTime.MinValue)
                        {
                            result = CompareStates(newPn.Nodes, oldPn.Nodes, time);
                        }
                        else
                        {
                            result = false;
                        }
                    }

                    if (!result)
                    {
                        // Only nodes still open receive time here, because SetTimeEndToChild
                        // leaves end times already set alone.
                        foreach (PerformanceNode node in oldCollection)
                        {
                            SetTimeEndToChild(node, time);
                        }

                        // Добавляем новое состояние - время окончания старых состояние проставить
                        oldCollection.ParentNode.Nodes.Add(newCollection[0]);
                        return true;
                    }
                }
                else
                {
                    // Состояния стеков неодинаковы по глубине.
                    return true;
                }
            }
            else
            {
                // Old level empty: the rest of the new chain becomes a child of the old parent.
                // Both branches return true, so callers above do not close their nodes.
                if (newCollection.Count > 0)
                {
                    oldCollection.ParentNode.Nodes.Add(newCollection[0]);
                }

                return true;
            }

            return result;
        }

        /// <summary>
        /// Проставить время окончания состояния стека для всех дочерних узлов
        /// </summary>
        /// <param name="node">Узел</param>
        /// <param name="time">Время измерения</param>
        private void SetTimeEndToChild(PerformanceNode node, DateTime time)
        {
            // DateTime.MinValue marks a node still open; an end time already set is never
            // overwritten, though the walk still visits the children.
            if (node.PerformanceData.EndTime == DateTime.MinValue)
            {
                node.PerformanceData.EndTime = time;
            }

            if (node.Nodes.Count > 0)
            {
                foreach (PerformanceNode childNode in node.Nodes)
                {
                    SetTimeEndToChild(childNode, time);
                }
            }
        }
    }
}
