/*
 * Declares this module's test-task parameters: the shared base parameters plus a list of combined
 * settings, edited through a property editor named "CombinedEditor".
 */
using System.Collections.Generic;
using System.ComponentModel;
using Allabex.Core.Testing.Data;
using Allabex.Core.Testing.Data.UI.Editors;
using Allabex.Core.Testing.Data.Autotest.Settings;

namespace Allabex.Smeta.Testing
{
    [Description("Параметры тестирования")]
    public class TestTaskParameters : AbstractTestTaskParameters<TestTaskParameters>
    {
        [Description("Детализация настроек тестирования")]
        [TestPropertyEditor("CombinedEditor")]
        public List<CombinedType> References { get; set; }
    }
}
