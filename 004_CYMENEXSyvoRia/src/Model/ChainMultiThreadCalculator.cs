/*
 * Recalculates a workbook's formula cells level by level on several tasks, then relinks the cells
 * into one chain. Calculate splits the incoming chain into per-level chains in the shared `chains`
 * list and works through them with worker tasks. Cells that cannot finish yet are collected in a
 * BufferInfo and moved to later levels, calculated on the current thread, or finally treated as
 * circular references. During a run, worker threads read cell values through
 * TryGetCalculatedValue, which finds each thread's ThreadCalculator by managed thread id in
 * documentModel.ThreadCalculators. MergeChain must run after the work, since it reads and then
 * clears `chains`.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// Keeps per-run state in fields, so one Calculate call must finish before another starts on
	/// the same instance.
	/// </summary>
	public class ChainMultiThreadCalculator : IChainCalculator {
		readonly DocumentModel documentModel;
		ModelCalculationMode calculationMode;
		/// <summary>
		/// Shared by every ThreadCalculator of one Calculate call, hence a concurrent dictionary;
		/// it is null outside Calculate.
		/// </summary>
		ConcurrentDictionary<CellKey, VariantValue> arrayCalculationResults;
		/// <summary>
		/// Per-level chains, in dependency-level order, built by UnMergeChain and cleared by
		/// MergeChain.
		/// </summary>
		ChainsList chains;
		/// <summary>
		/// Volatile because worker tasks read it through TryGetCalculatedValue while the calling
		/// thread sets it.
		/// </summary>
		volatile bool calculating;
		/// <summary>
		/// Exists only while CalculateChainIterative runs; it is rebuilt empty on each iteration.
		/// </summary>
		Dictionary<CellKey, VariantValue> cellsWithCircularsCache;

		public ChainMultiThreadCalculator(DocumentModel documentModel) {
			this.documentModel = documentModel;
		}

		/// <summary>
		/// TryGetCalculatedValue and TryGetCalculatedValueInRange track unfinished precedents only
		/// while this is true.
		/// </summary>
		public bool Calculating {
			get { return calculating; }
			set { calculating = value; }
		}
		/// <summary>
		/// Per-thread flag: it reads false, and a set does nothing, on a thread with no registered
		/// ThreadCalculator.
		/// </summary>
		public bool CalculateAlwaysCellAffected {
			get {
				ThreadCalculator calculator;
				if(documentModel.ThreadCalculators.TryGetValue(Thread.CurrentThread.ManagedThreadId, out calculator))
					return calculator.CalculateAlwaysCellAffected;
				return false;
			}
			set {
				ThreadCalculator calculator;
				if (documentModel.ThreadCalculators.TryGetValue(Thread.CurrentThread.ManagedThreadId, out calculator))
					calculator.CalculateAlwaysCellAffected = value;
			}
		}

		public CellsChain Calculate(ModelCalculationMode calculationMode, CellsChain cellsChain) {
			#region Calculation ID
			// The calculation id is reset to 0 at the start of each run.
			documentModel.Properties.CalculationOptions.CalculationId = 0;
			#endregion
			this.calculationMode = calculationMode;
			Calculating = true;
			arrayCalculationResults = new ConcurrentDictionary<CellKey, VariantValue>();
			// A fresh map per run; SingleThreadCalculations and each ThreadCalculator register
			// themselves here under their thread id.
			documentModel.ThreadCalculators = new ConcurrentDictionary<int, ThreadCalculator>();
			cellsChain.SetBaseChainDependencyLevel();
			// Splits the single chain into `chains`; DoCalculateMultiThread walks those level
			// chains and never the original one.
			UnMergeChain(cellsChain);
			// Cell creation stays suppressed for the whole multi-threaded pass and is re-enabled
			// only after it returns.
			documentModel.SuppressCellCreation = true;
			DoCalculateMultiThread();
			documentModel.SuppressCellCreation = false;
			Calculating = false;
			arrayCalculationResults = null;
			documentModel.ThreadCalculators = null;
			// The result is a new flat chain that holds every cell from all levels, including any
			// level added for circular references.
			return MergeChain();
		}

		/// <summary>
		/// Flattens `chains` back into one chain: each level's rows are walked by Next, and each
		/// row's Child links are followed. The first cell of each level is flagged to start a new
		/// level, so UnMergeChain can split the chain again on the next run.
		/// </summary>
		CellsChain MergeChain() {
			CellsChain cellsChain = new CellsChain();
			foreach (CellsChain chain in chains) {
				FormulaInfo curElement = chain.Header;
				bool firstCell = true;
				while (curElement != null) {
					// Inner walk follows Child links; a cell with a Parent is marked ChildChain so
					// UnMergeChain can reattach it to the row it belonged to.
					FormulaInfo nextChainElement = curElement;
					// Next is read before UnRegisterCell changes this cell's links in the level
					// chain.
					FormulaInfo nextRow = curElement.Next;
					while (nextChainElement != null) {
						if (nextChainElement.Parent != null)
							nextChainElement.ChildChain = true;
						else
							nextChainElement.ChildChain = false;
						chain.UnRegisterCell(nextChainElement);
						if (firstCell) {
							nextChainElement.StartsNewDependencyLevel = true;
							firstCell = false;
						}
						// Level numbers are reset to 0 in the flat chain; UnMergeChain gives them
						// out again.
						nextChainElement.DependencyLevelNumber = 0;
						// The Child link is read, then cleared, so the flat chain holds plain
						// sequential cells.
						var next = nextChainElement.Child;
						nextChainElement.Child = null;
						cellsChain.Add(nextChainElement);
						nextChainElement = next;
					}
					curElement = nextRow;
				}
			}
			chains = null;
			return cellsChain;
		}

		/// <summary>
		/// Cuts the chain at each cell flagged StartsNewDependencyLevel. For example, A B C D E
		/// with D flagged gives level 0 = A, B, C and level 1 = D, E, numbered 0 and 1.
		/// </summary>
		void UnMergeChain(CellsChain cellsChain) {
			chains = new ChainsList();
			FormulaInfo curElement = cellsChain.Header;
			int dependencyLevelNumber = 0;
			while (curElement != null) {
				// The flag is cleared on the level's first cell so the inner loop takes it.
				// Because of this, the header always lands in level 0, even if it is flagged.
				curElement.StartsNewDependencyLevel = false;
				// LastAdded is cleared per level, so a child-chain cell at a level's start hangs
				// under its Previous element.
				cellsChain.LastAdded = null;
				FormulaInfo nextElement;
				FormulaInfo firstElement = curElement;
				FormulaInfo lastElement = curElement;
				CellsChain currentChain = new CellsChain(dependencyLevelNumber);
				int unregistered = 0;
				// Stops at the next flagged cell, which opens the following level.
				while (curElement != null && !curElement.StartsNewDependencyLevel) {
					curElement.DependencyLevelNumber = dependencyLevelNumber;
					nextElement = curElement.Next;
					// A ChildChain cell hangs under the last registered child, or else under its
					// previous element, so it stays in its row and is not a row of its own.
					if (curElement.ChildChain)
						if (cellsChain.LastAdded != null)
							cellsChain.RegisterChildCell(cellsChain.LastAdded, curElement);
						else
							cellsChain.RegisterChildCell(curElement.Previous, curElement);
					else {
						// Counts rows, which are the cells not in a child chain. The last row seen
						// becomes the end of the range moved into the level chain.
						unregistered++;
						lastElement = curElement;
						cellsChain.LastAdded = null;
					}
					curElement = nextElement;
				}
				// The counted rows are moved out of the source chain and registered into the new
				// level chain as one range.
				cellsChain.UnRegisterAllBefore(lastElement, unregistered);
				currentChain.RegisterAllBetween(firstElement, lastElement, unregistered);
				chains.AddLast(currentChain);
				dependencyLevelNumber++;
			}
		}

		/// <summary>
		/// Returns true if any cell was marked for recalculation. A CalculateAlways cell is marked,
		/// then keeps the flag only if a fresh formula instance still reports itself volatile.
		/// </summary>
		public bool MarkupCalculateAlwaysCells(CellsChain cellsChain) {
			bool result = false;
			for (FormulaInfo curElement = cellsChain.Header; curElement != null; curElement = curElement.Next) {
				if (!curElement.CalculateAlways)
					continue;
				curElement.MarkUpForRecalculationCalcChain();
				FormulaBase formula = curElement.CreateInstance(curElement.Cell);
				curElement.CalculateAlways = formula.IsVolatile();
				result = true;
			}
			// Every cell that uses a defined name with volatile functions is marked too and is
			// always recalculated.
			foreach (DefinedName name in documentModel.DefinedNames) {
				if (!name.HasVolatileFunctions || name.CellsUsingThis == null)
					continue;
				foreach (ICell cell in name.CellsUsingThis) {
					cell.FormulaInfo.MarkUpForRecalculationCalcChain();
					cell.FormulaInfo.CalculateAlways = true;
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Calculates one level per loop pass. A pass runs two task rounds: the first keeps the
		/// buffer, then Rebuild relinks what is waiting, and the second removes calculated cells
		/// from the buffer.
		/// </summary>
		void DoCalculateMultiThread() {
			int count = -1;
			var currentDependencyLevel = chains.First;
			BufferInfo buffer = new BufferInfo();
			// stuckedCount is 0 while levels still hold cells. It rises when a level comes out
			// empty in multi mode, and it is -1 after a single-mode pass found an empty level
			// without ending the loop.
			int stuckedCount = 0;
			while (currentDependencyLevel != null) {
				int depLvlNumber = currentDependencyLevel.Value.DependencyLevelNumber;
				#region Single/Multi Steps
				// After an empty multi-mode level, the next pass runs single mode. That pass drops
				// the buffer instead of rebuilding it, and it asks the worker calculators to try
				// child cells.
				bool isSingle = stuckedCount > 0;
				if (buffer.Count > 0) {
					if (isSingle) {
						buffer.Buffer.Clear();
						buffer.PendingCells.Clear();
					}
					else
						Rebuild(currentDependencyLevel, buffer);
				}
				CalculateChain(currentDependencyLevel.Value, buffer, false, isSingle);
				if (buffer.Count > 0)
					Rebuild(currentDependencyLevel, buffer);
				CalculateChain(currentDependencyLevel.Value, buffer, true, isSingle);
				#endregion

				// Cells waiting on several precedents are retried on this thread. If some still
				// wait at the last level, an empty level is appended so the loop gets another
				// pass.
				if (buffer.SingleThreadCells.Count != 0)
				{
					SingleThreadCalculations(buffer, currentDependencyLevel.Value);
					if (buffer.SingleThreadCells.Count > 0 && currentDependencyLevel.Next == null)
						chains.AddLast(new CellsChain(depLvlNumber + 1));
				}

				if (currentDependencyLevel.Value.Length == 0)
				{
					if (!isSingle && stuckedCount > -1)
					{
						stuckedCount++;
					}
					else
					{
						// Ends the loop when all of these hold: the pending count matches the
						// previous pass, the level is within the last two, and either nothing is
						// waiting to move or the buffer reports it is stuck.
						if (buffer.PendingCells.Count > 0 && buffer.PendingCells.Count == count && chains.Count - currentDependencyLevel.Value.DependencyLevelNumber <= 2 
							&& (buffer.MoveToNextLevel.Count == 0 || buffer.GotStuck()))
							break;
						stuckedCount = -1;
					}
				}
				else
					stuckedCount = 0;
				// Remembered for the unchanged-count test on the next pass.
				count = buffer.PendingCells.Count;
				buffer.SaveState();
				// Cells queued by Rebuild are placed before the next level runs; MoveToNextLevel
				// may append that level.
				if (buffer.MoveToNextLevel.Count > 0)
					currentDependencyLevel = MoveToNextLevel(buffer, currentDependencyLevel.Next, depLvlNumber);
				else
					currentDependencyLevel = currentDependencyLevel.Next;
			}
			// Anything still pending or waiting here could not be resolved in level order and is
			// handled as circular.
			bool hasCircularReferences = buffer.PendingCells.Count > 0 || buffer.SingleThreadCells.Count > 0;
			documentModel.HasCircularReferences = hasCircularReferences;
			if(hasCircularReferences)
				CalculateCircularReferences(documentModel.DataContext, buffer.PendingCells, buffer.SingleThreadCells);
		}

		/// <summary>
		/// Places the cells queued by Rebuild. The argument curDepLvl is the level after the one
		/// just calculated.
		/// </summary>
		LinkedListNode<CellsChain> MoveToNextLevel(BufferInfo buffer, LinkedListNode<CellsChain> curDepLvl, int depLvlNumber) {
			if (curDepLvl == null) {
				chains.AddLast(new CellsChain(depLvlNumber + 1));
				curDepLvl = chains.Last;
			}
			// A dirty cell is cut from its parent. It goes two levels on if its buffer entry lists
			// several precedents, otherwise one level on. A clean cell with no parent goes back
			// one level.
			foreach (var item in buffer.MoveToNextLevel) {
				if (item.Dirty) {
					if (item.Parent != null) {
						item.Parent.Child = null;
						item.Parent = null;
					}
					ICalculationWaiter waiter;
					if (buffer.Buffer.TryGetValue(item, out waiter))
						if (waiter is CalculationPrecedentsList) {
							if (curDepLvl.Next == null)
								chains.AddLast(new CellsChain(depLvlNumber + 2));
							// Only the two-levels-on case sets the number here; Rebuild already
							// set the +1 number on every queued cell.
							item.DependencyLevelNumber = depLvlNumber + 2;
							curDepLvl.Next.Value.RegisterCell(item);
						}
						else
							curDepLvl.Value.RegisterCell(item);
					else
						curDepLvl.Value.RegisterCell(item);
				}
				else if (item.Parent == null)
					curDepLvl.Previous.Value.RegisterCell(item);
			}
			buffer.MoveToNextLevel.Clear();
			return curDepLvl;
		}

		/// <summary>
		/// Calculates waiting cells on the calling thread with a ThreadCalculator registered under
		/// this thread's id, so value lookups made during the calculation can find it.
		/// </summary>
		void SingleThreadCalculations(BufferInfo buffer, CellsChain curDepLvl) {
			CellsChain calculatedCellsChain = new CellsChain(curDepLvl.DependencyLevelNumber);
			ThreadCalculator calculator = new ThreadCalculator(documentModel, calculatedCellsChain, arrayCalculationResults);
			Dictionary<FormulaInfo, ICalculationWaiter> newSingleThreadCells = new Dictionary<FormulaInfo, ICalculationWaiter>();
			documentModel.ThreadCalculators.TryAdd(Thread.CurrentThread.ManagedThreadId, calculator);

			foreach (var item in buffer.SingleThreadCells) {
				FormulaInfo currentInfo = item.Key;
				curDepLvl.UnRegisterCell(currentInfo);
				currentInfo.DependencyLevelNumber = curDepLvl.DependencyLevelNumber;

				// A cell is calculated only when none of the cells it waits for is still dirty;
				// otherwise its entry is kept as is.
				if (IsNeedCalculate(item.Value)) {
					while (currentInfo != null) {
						calculator.CalculateCellCore(currentInfo);
						// Walks the cell's Child chain. Calculated cells are collected, and only a
						// row head, meaning a cell with no Parent, is added to the new chain,
						// since its children follow it.
						if (!currentInfo.Dirty) {
							buffer.CalculatedCells.Add(currentInfo);
							if (currentInfo.Parent == null)
								calculatedCellsChain.Add(currentInfo);
						}
						else {
							if (currentInfo.Parent != null)
								calculatedCellsChain.UnRegisterCell(currentInfo);
							// Still dirty: the cell now waits on the precedents it just read.
							// Several are kept as a list and one is kept directly.
							if (calculator.NotCalculated.Count > 1)
								newSingleThreadCells.Add(currentInfo, new CalculationPrecedentsList(calculator.NotCalculated));
							else {
								IEnumerator<FormulaInfo> enumerator = (IEnumerator<FormulaInfo>)calculator.NotCalculated.GetEnumerator();
								enumerator.MoveNext();
								newSingleThreadCells.Add(currentInfo, enumerator.Current);
							}
							foreach (var item2 in calculator.NotCalculated) {
								ICalculationWaiter waiter;
								// Adds the reverse entry, precedent to waiting cell. An existing
								// waiter that does not allow merging is cast to FormulaInfo and
								// joined with this cell into a new list.
								if (buffer.PendingCells.TryGetValue(item2, out waiter)) {
									if (waiter.AllowsMerging)
										waiter.MergeWith(currentInfo);
									else
										buffer.PendingCells[item2] = new CalculationPrecedentsList(currentInfo, (FormulaInfo)waiter);
								}
								else
									buffer.PendingCells.Add(item2, currentInfo);
							}
							calculator.NotCalculated.Clear();
							// The rest of the Child chain is not tried once a cell in it is still
							// dirty.
							break;
						}
						currentInfo = currentInfo.Child;
					}
				}
				else
					newSingleThreadCells.Add(item.Key, item.Value);
			}
			// The map is replaced, not edited, because it is enumerated in the loop above.
			buffer.SingleThreadCells = newSingleThreadCells;
			if (buffer.CalculatedCells.Count > 0) {
				buffer.RemoveCalculatedCells();
				curDepLvl.MergeWith(calculatedCellsChain);
			}
			// The calculator is removed from ThreadCalculators once the loop and the merge are
			// done.
			documentModel.ThreadCalculators.TryRemove(Thread.CurrentThread.ManagedThreadId, out calculator);
		}

		/// <summary>
		/// Returns true for a null waiter, and false if the waiter, or any cell in a waiter list,
		/// is still dirty.
		/// </summary>
		bool IsNeedCalculate(ICalculationWaiter waiter) {
			if (waiter != null) {
				FormulaInfo formulaInfo = waiter as FormulaInfo;
				if (formulaInfo != null) {
					if (formulaInfo.Dirty)
						return false;
				}
				else {
					CalculationPrecedentsList list = waiter as CalculationPrecedentsList;
					foreach (var item in list)
						if (item.Dirty)
							return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Relinks buffer entries whose key is on the current level. A key whose value is a
		/// precedents list is queued for MoveToNextLevel. Other keys are moved to the next level or
		/// chained under their value cell, so they calculate right after it.
		/// </summary>
		void Rebuild(LinkedListNode<CellsChain> curDepLvl, BufferInfo info) {
			LinkedListNode<CellsChain> nextDepLvl = curDepLvl.Next;
			int depLvlNumber = curDepLvl.Value.DependencyLevelNumber;
			if (nextDepLvl == null) {
				chains.AddLast(new CellsChain(depLvlNumber + 1));
				nextDepLvl = chains.Last;
			}
			CellsChain tmpChain = nextDepLvl.Value;
			var buf = info.Buffer;
			CellsChain chain = curDepLvl.Value;
			List<FormulaInfo> removeList = new List<FormulaInfo>();
			// Entries are collected in removeList and deleted after the loop, because the buffer
			// cannot change while it is enumerated.
			foreach (var item in buf) {
				if (item.Key.DependencyLevelNumber == depLvlNumber) {
					FormulaInfo calcedChainParent = item.Key;
					if (item.Value is CalculationPrecedentsList) {
						chain.UnRegisterCell(calcedChainParent);
						calcedChainParent.DependencyLevelNumber = depLvlNumber + 1;
						info.MoveToNextLevel.Add(calcedChainParent);
						continue;
					}
					FormulaInfo child = item.Value as FormulaInfo;
					// If the value cell already sits in the key's Child chain, it is taken out and
					// registered on the next level.
					if (HasSameChild(calcedChainParent, child)) {
						chain.UnRegisterCell(child);
						child.DependencyLevelNumber = depLvlNumber + 1;
						tmpChain.RegisterCell(child);
					}
					// A value cell that has its own children or waits in single-thread mode cannot
					// take the key under it, so the key moves to the next level and its entry
					// stays in the buffer.
					if (child.Child != null || info.SingleThreadCells.ContainsKey(child)) {
						chain.UnRegisterCell(calcedChainParent);
						calcedChainParent.DependencyLevelNumber = depLvlNumber + 1;
						tmpChain.RegisterCell(calcedChainParent);
						continue;
					}
					// The key is registered as a child of the value cell. A cell that waits on
					// itself is only unregistered from the level.
					if (child != calcedChainParent)
						chain.RegisterChildCell(child, calcedChainParent);
					else
						chain.UnRegisterCell(calcedChainParent);
					removeList.Add(calcedChainParent);
				}
			}
			foreach (var item in removeList)
				buf.Remove(item);
		}

		/// <summary>
		/// Returns true if child is found by following parent's Child links; parent itself is not
		/// compared.
		/// </summary>
		bool HasSameChild(FormulaInfo parent, FormulaInfo child) {
			var node = parent.Child;
			while (node != null) {
				if (node == child)
					return true;
				node = node.Child;
			}
			return false;
		}

		/// <summary>
		/// Runs up to GetMaxThreadCount tasks over one level chain and merges each task's
		/// BufferInfo into generalInfo.
		/// </summary>
		void CalculateChain(CellsChain chain, BufferInfo generalInfo, bool needClearBuffer, bool tryCalculateChild) {
			int maxThreadCount = GetMaxThreadCount();
			// Uses no more tasks than cells: with 3 cells and 8 threads, 3 / 8 is 0, so 3 tasks
			// start; an empty chain returns with no tasks.
			if(chain.Length / maxThreadCount == 0)
				maxThreadCount = chain.Length;
			if (maxThreadCount == 0)
				return;

			Task<BufferInfo>[] processes = new Task<BufferInfo>[maxThreadCount];
			// Called before any task starts, and all tasks share this chain.
			chain.InitializeCurrentCell();
			// Set only while tasks run and reset after Task.WaitAll returns.
			documentModel.MultithreadCalculation = true;
			for (int i = 0; i < maxThreadCount; i++) {
				ThreadCalculator calculator = new ThreadCalculator(documentModel, chain, arrayCalculationResults, tryCalculateChild);
				processes[i] = Task<BufferInfo>.Factory.StartNew(calculator.ProcessThreadTask);
			}

			Task[] tasks = processes;
			Task.WaitAll(tasks);
			documentModel.MultithreadCalculation = false;
			// Results are merged only after all tasks end, so generalInfo is touched by one
			// thread.
			foreach (var item in processes) {
				generalInfo.MergeWith(item.Result);
			}
			// Only the second round of a pass drops calculated cells from the buffer.
			if (needClearBuffer)
				generalInfo.RemoveCalculatedCells();
		}

		/// <summary>
		/// A configured ThreadCount wins; otherwise the processor count is used.
		/// </summary>
		int GetMaxThreadCount() {
			int? threadCount = documentModel.Properties.CalculationOptions.ThreadCount;
			if (threadCount != null)
				return threadCount.Value;
			return System.Environment.ProcessorCount;
		}

		protected internal void PrepareCellCalculation(ICell currentCell) {
			this.Calculating = true;
		}

		/// <summary>
		/// Gathers every dirty cell reachable from the leftover waits into one last level, flagged
		/// to start a new level, and iterates over those cells when iteration is on.
		/// </summary>
		void CalculateCircularReferences(WorkbookDataContext context, Dictionary<FormulaInfo, ICalculationWaiter> pendingCells, Dictionary<FormulaInfo, ICalculationWaiter> singleThreadCells) {
			CalculationOptions options = documentModel.Properties.CalculationOptions;
			HashSet<FormulaInfo> cellsWithCircular = new HashSet<FormulaInfo>();
			// The collected level takes the last level's number, and its cells are removed from
			// that last level.
			CellsChain chainWithCircular = new CellsChain(chains.Last.Value.DependencyLevelNumber);

			foreach (var pendingItem in pendingCells) {
				AddCircularFormulaInfoToChain(pendingItem, cellsWithCircular, chainWithCircular);
			}

			// For single-thread entries both the waiting key and the cells it waits for are
			// collected.
			foreach (KeyValuePair<FormulaInfo, ICalculationWaiter> item in singleThreadCells) {
				AddCircularFormulaInfoToChain(item.Key, cellsWithCircular, chainWithCircular);
				AddCircularFormulaInfoToChain(item, cellsWithCircular, chainWithCircular);
			}

			chainWithCircular.Header.StartsNewDependencyLevel = true;
			chains.AddLast(chainWithCircular);

			if (options.IterationsEnabled)
				CalculateChainIterative(new List<FormulaInfo>(cellsWithCircular), options.MaximumIterations, options.IterativeCalculationDelta, context);
		}

		/// <summary>
		/// Collects the value side of an entry, either one cell or each cell of a precedents list.
		/// </summary>
		void AddCircularFormulaInfoToChain(KeyValuePair<FormulaInfo, ICalculationWaiter> pendingItem, HashSet<FormulaInfo> cellsWithCircular, CellsChain chainWithCircular) {
			FormulaInfo formulaInfo = pendingItem.Value as FormulaInfo;
			if (formulaInfo != null)
				AddCircularFormulaInfoToChain(formulaInfo, cellsWithCircular, chainWithCircular);
			else {
				CalculationPrecedentsList list = pendingItem.Value as CalculationPrecedentsList;
				if (list != null)
					foreach (var item in list)
						AddCircularFormulaInfoToChain(item, cellsWithCircular, chainWithCircular);
			}
		}

		/// <summary>
		/// Follows the Child chain from formulaInfo. Each dirty cell is added once, set to always
		/// recalculate and cut loose from its parent, its child and its child-chain flag.
		/// </summary>
		void AddCircularFormulaInfoToChain(FormulaInfo formulaInfo, HashSet<FormulaInfo> cellsWithCircular, CellsChain chainWithCircular) {
			FormulaInfo curInfo = formulaInfo;
			while (curInfo != null) {
				// Child is read first because the links are cleared below.
				FormulaInfo childInfo = curInfo.Child;
				if (curInfo.Dirty && !cellsWithCircular.Contains(curInfo)) {
					chains.Last.Value.UnRegisterCell(curInfo);
					curInfo.DependencyLevelNumber = chainWithCircular.DependencyLevelNumber;
					cellsWithCircular.Add(curInfo);
					chainWithCircular.Add(curInfo);
					curInfo.CalculateAlways = true;
					curInfo.Child = null;
					curInfo.Parent = null;
					curInfo.ChildChain = false;
				}
				curInfo = childInfo;
			}
		}

		/// <summary>
		/// Recalculates the circular cells in sheet, row and column order, at most maxIterations
		/// times. It stops early once every cell changes by less than delta within one iteration.
		/// </summary>
		protected List<FormulaInfo> CalculateChainIterative(List<FormulaInfo> cellsWithCircular, int maxIterations, double delta, WorkbookDataContext context) {
			documentModel.Iterative = true;
			cellsWithCircularsCache = new Dictionary<CellKey,VariantValue>(cellsWithCircular.Count);
			try {
				cellsWithCircular.Sort(CompareFormulaInfo);
				int cellsWithCount = cellsWithCircular.Count;
				for (int i = 0; i < maxIterations; i++) {
					int cellsWithIterationsCount = 0;
					cellsWithCircularsCache.Clear();
					foreach (FormulaInfo formulaInfo in cellsWithCircular) {
						VariantValue startValue = formulaInfo.Cell.GetValue();
						VariantValue endValue = CalculateCellWithoutRelatives(formulaInfo.Cell, context);
						// A change of 0.0005 with delta 0.001 counts as converged; a non-numeric
						// value counts as a change of 0.
						double delta2 = GetDelta(startValue, endValue);
						if (delta2 < delta)
							cellsWithIterationsCount++;
					}
					if (!(cellsWithIterationsCount < cellsWithCount))
						break;
					// Caches are cleared only when another iteration will run.
					documentModel.CalculationChain.CalculationCaches.ClearCaches();
				}
				return cellsWithCircular;
			}
			finally {
				documentModel.Iterative = false;
				cellsWithCircularsCache = null;
			}
		}

		/// <summary>
		/// Calculates one cell in single-cell mode and writes the result back, except
		/// ErrorGettingData, which is returned without being assigned.
		/// </summary>
		VariantValue CalculateCellWithoutRelatives(ICell cell, WorkbookDataContext context) {
			FormulaBase formul = cell.GetFormula();
			context.InitializeCellCalculationContext(cell);
			context.PushSingleCellCalculating(true);
			try {
				VariantValue result = formul.Calculate(cell, context);
				// A missing result falls back to the value already in the cell.
				if (result.IsMissing)
					return cell.ExtractValue(); //to support array
				if (result != VariantValue.ErrorGettingData)
					result = cell.PrepareAndAssignValue(result);
				return result;
			}
			finally {
				context.PopSingleCellCalculating();
				context.ReleaseCellCalculationContext(cell);
			}
		}

		double GetDelta(VariantValue startValue, VariantValue endValue) {
			if (!startValue.IsNumeric || !endValue.IsNumeric)
				return 0.0;
			return Math.Abs(endValue.NumericValue - startValue.NumericValue);
		}

		/// <summary>
		/// Orders cells by sheet name when their sheet ids differ, then by row, then by column.
		/// </summary>
		int CompareFormulaInfo(FormulaInfo x, FormulaInfo y) {
			if (x.Cell.Sheet.SheetId != y.Cell.Sheet.SheetId)
				return x.Cell.Sheet.Name.CompareTo(y.Cell.Sheet.Name);
			int res = x.Cell.RowIndex.CompareTo(y.Cell.RowIndex);
			if (res == 0)
				res = x.Cell.ColumnIndex.CompareTo(y.Cell.ColumnIndex);
			return res;
		}

		/// <summary>
		/// Manual mode treats every cell as calculated. Otherwise, the thread's calculator also
		/// notes whether any cell read is CalculateAlways.
		/// </summary>
		bool IsCalculated(FormulaInfo formulaInfo, ThreadCalculator threadCalculator) {
			if (calculationMode == ModelCalculationMode.Manual)
				return true;

			threadCalculator.CalculateAlwaysCellAffected |= formulaInfo.CalculateAlways;
			return !formulaInfo.Dirty;
		}
		/// <summary>
		/// While a non-iterative run is active, a dirty cell is added to the thread's NotCalculated
		/// set and ErrorGettingData is returned with false. SingleThreadCalculations reads that set
		/// to learn what a cell waits for.
		/// </summary>
		public bool TryGetCalculatedValue(ICell cell, out VariantValue calculatedValue) {
			if (!documentModel.Iterative && calculating) {
				ThreadCalculator calculator;
				documentModel.ThreadCalculators.TryGetValue(Thread.CurrentThread.ManagedThreadId, out calculator);
				// A calculator must be registered for the calling thread while calculating.
				Guard.ArgumentNotNull(calculator, "calculator");
				if (!IsCalculated(cell.FormulaInfo, calculator)) {
					calculator.NotCalculated.Add(cell.FormulaInfo);
					calculatedValue = VariantValue.ErrorGettingData;
					return false;
				}
			}
			// During iteration with array formula processing, the first value read of each cell in
			// an iteration is cached and reused for later reads in that same iteration.
			if (documentModel.Iterative && documentModel.DataContext.ArrayFormulaProcessing && cellsWithCircularsCache != null) {
				if (!cellsWithCircularsCache.TryGetValue(cell.Key, out calculatedValue)) {
					calculatedValue = cell.ExtractValueWithPrecision();
					cellsWithCircularsCache.Add(cell.Key, calculatedValue);
				}
			}
			else {
				calculatedValue = cell.ExtractValueWithPrecision();
			}
			return true;
		}
		/// <summary>
		/// Same as TryGetCalculatedValue, except that when the cell is dirty, every dirty formula
		/// cell in the range is recorded as well.
		/// </summary>
		public bool TryGetCalculatedValueInRange(ICell cell, CellRangeBase range, out VariantValue calculatedValue) {
			if (!documentModel.Iterative && calculating) {
				ThreadCalculator calculator;
				documentModel.ThreadCalculators.TryGetValue(Thread.CurrentThread.ManagedThreadId, out calculator);
				Guard.ArgumentNotNull(calculator, "calculator");
				if (!IsCalculated(cell.FormulaInfo, calculator)) {
					calculator.NotCalculated.Add(cell.FormulaInfo);
					foreach(ICell innerCell in range.GetExistingCellsEnumerable())
						if (innerCell.HasFormula && !IsCalculated(innerCell.FormulaInfo, calculator))
							calculator.NotCalculated.Add(innerCell.FormulaInfo);
					calculatedValue = VariantValue.ErrorGettingData;
					return false;
				}
			}
			calculatedValue = cell.ExtractValueWithPrecision();
			return true;
		}

		internal void Reset() {
			this.Calculating = false;
		}

	}

	/// <summary>
	/// A set of cells that one cell waits on. Duplicates collapse, and it always allows merging,
	/// unlike a waiter that is one cell.
	/// </summary>
	public class CalculationPrecedentsList : ICalculationWaiter, IEnumerable<FormulaInfo>, System.Collections.IEnumerable {
		readonly HashSet<FormulaInfo> innerList;

		public CalculationPrecedentsList() {
			innerList = new HashSet<FormulaInfo>();
		}

		public CalculationPrecedentsList(HashSet<FormulaInfo> waiters) {
			this.innerList = new HashSet<FormulaInfo>(waiters);
		}

		/// <summary>
		/// Returns whichever element the set enumerates first, or null if the set is empty.
		/// </summary>
		public FormulaInfo First {
			get {
				IEnumerator<FormulaInfo> enumerator = (IEnumerator<FormulaInfo>)innerList.GetEnumerator();
				enumerator.MoveNext();
				return enumerator.Current;
			}
		}

		public CalculationPrecedentsList(FormulaInfo item1, FormulaInfo item2)
			: this() {
			innerList.Add(item1);
			innerList.Add(item2);
		}

		public bool AllowsMerging { get { return true; } }

		public void MergeWith(ICalculationWaiter item) {
			FormulaInfo formulaInfo = item as FormulaInfo;
			if (formulaInfo == null) {
				CalculationPrecedentsList list = item as CalculationPrecedentsList;
				foreach (var subitem in list)
					innerList.Add(subitem);
			}
			else
				innerList.Add(formulaInfo);
		}

		/// <summary>
		/// The list cannot be placed in a chain itself; only its cells can.
		/// </summary>
		bool ICalculationWaiter.TryInsertInto(CellsChain where, FormulaInfo position) {
			throw new InvalidOperationException("Not supported for this class");
		}

		void ICalculationWaiter.AddToTheEndAndMarkUp(CellsChain where) {
			throw new InvalidOperationException("Not supported for this class");
		}

		/// <summary>
		/// Returns true when exactly one cell is left after the removal.
		/// </summary>
		public bool RemoveAndCheckSize(FormulaInfo waiter) {
			innerList.Remove(waiter);
			return innerList.Count == 1;
		}

		public void Add(FormulaInfo formulaInfo) {
			innerList.Add(formulaInfo);
		}

		public IEnumerator<FormulaInfo> GetEnumerator() {
			return innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// Holds a buffer's pending and move counts and the first and last cell keys of its move list.
	/// </summary>
	class BufferInfoState {

		public int PendingCellsCount { get; set; }

		public int MoveToNextLevelCount { get; set; }

		public CellKey MoveToNextLevelFirstCell { get; set; }

		public CellKey MoveToNextLevelLastCell { get; set; }
	}
}
