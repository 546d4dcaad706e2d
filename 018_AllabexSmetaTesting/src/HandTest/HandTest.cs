/*
 * Runs the tests listed for one autotest task. Run reads the task row by its link, loads that
 * task's parameters into the shared Instance and, when the task has a named server, sets
 * SystemParameters.ServerName. It then returns at once, while a separate thread named AutoTest
 * invokes each listed test and finally ends the whole process.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Allabex.Core.Testing.Data.Autotest;
using Allabex.Core.Testing.Data.Autotest.Settings;

namespace Allabex.Smeta.Testing.HandTest
{
    public static class HandTest
    {
        public static void Run(int taskLink)
        {
            using (var db = new AutotestContext())
            {
                var task = db.tasks.FirstOrDefault(t => t.link == taskLink);
                if (task != null)
                {
                    AbstractTestTaskParameters<TestTaskParameters>.Load(task.link);
                    if (task.server_link != null && !string.IsNullOrEmpty(task.server.name))
						SystemParameters.ServerName = task.server.name;
                }
            }
            // Each reference whose Type is not null is resolved by type name and method name in
            // this assembly, then invoked as a static method with no arguments, in list order.
            var thread = new Thread(() =>
            {
                for (int i = 0; i < AbstractTestTaskParameters<TestTaskParameters>.Instance.References.Count; i++)
                {
                    if (AbstractTestTaskParameters<TestTaskParameters>.Instance.References[i].Type != null)
                    {
                        Assembly.GetExecutingAssembly().GetType(AbstractTestTaskParameters<TestTaskParameters>.Instance.References[i].Type)
                            .GetMethod(AbstractTestTaskParameters<TestTaskParameters>.Instance.References[i].Method).Invoke(null, null);
                    }
                }
                // Exit code 0 is used once the loop finishes, whatever the tests did, and it ends
                // every thread of the process.
                Environment.Exit(0);
            })
            {
                Name = "AutoTest"
            };
            thread.Start();
        }
    }
}
