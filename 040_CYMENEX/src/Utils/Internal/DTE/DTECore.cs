/*
 * Finds the full name of the first class declared in a designer's source file by asking the
 * designer host for its project item and walking that file's code model. Any missing step yields
 * null.
 */
using CYMENEX.Utils.Extensions;
using System.Collections.Generic;
using System.ComponentModel.Design;
namespace CYMENEX.Utils.Internal.DTE
{
	class DTECore
	{
		public static string GetClassName(IDesignerHost host)
		{
			ProjectItem item = (ProjectItem)host.GetService(typeof(ProjectItem));
			if (item == null)
				return null;
			return GetClassName(item);
		}
		public static string GetClassName(ProjectItem item)
		{
			FileCodeModel fileCodeModel = item.FileCodeModel;
			if (fileCodeModel == null)
				return null;
			// Elements come out in queue order, so a class at a shallower nesting depth is
			// returned before deeper ones.
			Queue<CodeElement> queue = new Queue<CodeElement>();
			queue.Fill(fileCodeModel.CodeElements);
			while (queue.Count != 0)
			{
				CodeElement element = queue.Dequeue();
				if (element.Kind == vsCMElement.vsCMElementClass)
				{
					return ((CodeClass)element).FullName;
				}
				queue.Fill(element.Children);
			}
			return null;
		}
	}
}
