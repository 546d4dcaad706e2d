/*
 * Keeps a value stack, two bool stacks and a position together in one read-only struct, so they
 * can be stored and handed back as a unit.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	#region CachedStackSnapshot
	public struct CachedStackSnapshot {
		readonly Stack<VariantValue> stack;
		readonly Stack<bool> gotoStack;
		readonly Stack<bool> areVolatileStack;
		readonly long position;
		/// <summary>
		/// The constructor keeps references to the given stacks rather than copying them, so later
		/// changes to those stacks show through the snapshot.
		/// </summary>
		public CachedStackSnapshot(Stack<VariantValue> stack, Stack<bool> gotoStack, Stack<bool> areVolatileStack, long position) {
			this.stack = stack;
			this.gotoStack = gotoStack;
			this.areVolatileStack = areVolatileStack;
			this.position = position;
		}
		#region Properies
		public long Position { get { return position; } }
		public Stack<VariantValue> Stack { get { return stack; } }
		public Stack<bool> GotoStack { get { return gotoStack; } }
		public Stack<bool> AreVolatileStack { get { return areVolatileStack; } }
		/// <summary>
		/// A default instance has a null stack, so it reports empty just as one holding no values
		/// does.
		/// </summary>
		public bool IsEmpty { get { return stack == null || stack.Count == 0; } }
		#endregion
	}
	#endregion
}
