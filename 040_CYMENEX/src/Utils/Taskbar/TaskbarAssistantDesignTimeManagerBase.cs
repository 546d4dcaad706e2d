/*
 * Resolves a base folder for the taskbar assistant: at run time it is the entry assembly's folder,
 * and at design time it is a path that subclasses supply, empty in this base class.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace CYMENEX.Utils.Taskbar
{
  public class TaskbarAssistantDesignTimeManagerBase
  {
    private IComponent component;

    public TaskbarAssistantDesignTimeManagerBase(IComponent component)
    {
      this.component = component;
    }

    private TaskbarAssistant TaskbarAssistant
    {
      get { return component as TaskbarAssistant; }
    }

    public string GetProjectPath()
    {
      if(!TaskbarAssistant.IsDesignMode)
        return GetIconsPathRunTime();
      return GetProjectPathDesignTime();
    }

    protected virtual string GetIconsPathRunTime()
    {
            var entryAssembly = Assembly.GetEntryAssembly().Location;
            // Path.Combine with one argument returns that argument unchanged, so the result is the
            // executable's folder; for example, Tools\App.exe gives Tools.
            return Path.Combine(Directory.GetParent(entryAssembly).ToString());
    }

    protected virtual string GetProjectPathDesignTime()
    {
      return string.Empty;
    }
  }
}
