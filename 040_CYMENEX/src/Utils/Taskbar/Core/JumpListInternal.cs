/*
 * Keeps user tasks and custom categories in memory. Add and Remove only edit these lists, so
 * nothing reaches the taskbar until Refresh rebuilds the whole shell destination list in one
 * BeginList/CommitList pass. KnownCategoryToDisplay and the position argument decide whether a
 * known category is appended before or after the tasks and categories. AddToRecent separately
 * registers a path in the shell's recent documents.
 */
using System.Collections.Generic;
using System.Security;

namespace CYMENEX.Utils.Taskbar.Core
{
    internal class JumpListInternal
    {
        private ICustomDestinationList list;
        private List<JumpListTaskInternal> tasks;
        private List<JumpListCategoryInternal> categories;

        public JumpListInternal()
        {
            list = (ICustomDestinationList)new CDestinationList();
            tasks = new List<JumpListTaskInternal>();
            categories = new List<JumpListCategoryInternal>();
        }

        public void AddTask(JumpListTaskInternal task)
        {
            tasks.Add(task);
        }

        public void RemoveTask(JumpListTaskInternal task)
        {
            tasks.Remove(task);
        }

        public void AddCategory(JumpListCategoryInternal category)
        {
            categories.Add(category);
        }

        public void RemoveCategory(JumpListCategoryInternal category)
        {
            categories.Remove(category);
        }

        public void Refresh()
        {
            Refresh(JumpListKnownCategoryPosition.Top);
        }

        public void Refresh(JumpListKnownCategoryPosition position)
        {
            uint cMinSlots;
            System.Guid riid = new System.Guid("92CA9DCD-5622-4BBA-A805-5E9F541BD8C9");
            object o;
            // Any exception from building or committing is caught and discarded, so Refresh never
            // reports a failure to its caller.
            try
            {
                // BeginList opens the transaction, so every append below must come after it and
                // before CommitList.
                list.BeginList(out cMinSlots, ref riid, out o);

                // With Top the known category goes first, with Bottom it goes last, and with any
                // other value it is not appended.
                if (position == JumpListKnownCategoryPosition.Top)
                {
                    AppendKnownCategory();
                }

                RefreshTasks();
                RefreshCategories();

                if (position == JumpListKnownCategoryPosition.Bottom)
                {
                    AppendKnownCategory();
                }

                list.CommitList();
            }
            catch
            {
            }
        }

        private void AppendKnownCategory()
        {
            // None means no known category is added; any other value is passed to the shell
            // unchanged.
            if (KnownCategoryToDisplay == JumpListKnownCategoryVisibility.None)
                return;

            list.AppendKnownCategory(KnownCategoryToDisplay);
        }

        private void RefreshCategories()
        {
            foreach (var category in categories)
            {
                IObjectCollection collection = (IObjectCollection)new CEnumerableObjectCollection();
                foreach (var item in category)
                {
                    // Only link items supply a native shell link, so other item types are skipped
                    // and a category can be appended empty.
                    if (item is JumpListLinkInternal)
                    {
                        collection.AddObject((item as JumpListLinkInternal).NativeShellLink);
                    }
                }

                list.AppendCategory(category.Caption, (IObjectArray)collection);
            }
        }

        private void RefreshTasks()
        {
            // All tasks go into one collection in insertion order and are added with a single
            // AddUserTasks call.
            IObjectCollection collection = (IObjectCollection)new CEnumerableObjectCollection();
            foreach (var task in tasks)
            {
                collection.AddObject(task.NativeShellLink);
            }

            list.AddUserTasks((IObjectArray)collection);
        }

        public JumpListKnownCategoryVisibility KnownCategoryToDisplay { get; set; }

        [SecuritySafeCritical]
        public static void AddToRecent(string path)
        {
            // The PathW flag tells the shell that the path is a wide-character string.
            CYMENEX.Utils.Drawing.Helpers.NativeMethods.SHAddToRecentDocs(CYMENEX.Utils.Drawing.Helpers.NativeMethods.ShellAddToRecentDocs.PathW, path);
        }

    }
}
