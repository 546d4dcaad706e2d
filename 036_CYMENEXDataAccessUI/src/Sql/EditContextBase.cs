/*
 * Holds the look-and-feel and owner window used to build a wizard runner context, creating that
 * context on first read and disposing it only if it built the context itself. Once a context
 * exists, setting LookAndFeel or Owner throws, so both must be assigned before WizardContext is
 * first read. The copy constructor shares the source's context without taking ownership of it.
 */
using CYMENEX.DataAccess.Wizard;
using System;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Sql
{
  public abstract class EditContextBase : IDisposable
  {
    private IWizardRunnerContext context;
    private global::CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel;
    private IWin32Window owner;
    private bool isCustomContext;

    protected EditContextBase()
    {
    }

    protected EditContextBase(EditContextBase other)
    {
      // Both are copied before the context field, because their setters throw once a context is
      // present.
      this.LookAndFeel = other.LookAndFeel;
      this.Owner = other.Owner;
      this.context = other.context;
      this.isCustomContext = true;
    }

    ~EditContextBase()
    {
      this.Dispose(false);
    }

    public global::CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel
    {
      get
      {
        return this.lookAndFeel;
      }
      set
      {
        if (this.context != null)
          throw new InvalidOperationException("WizardContext already exists");
        this.lookAndFeel = value;
      }
    }

    public IWin32Window Owner
    {
      get
      {
        return this.owner;
      }
      set
      {
        if (this.context != null)
          throw new InvalidOperationException("WizardContext already exists");
        this.owner = value;
      }
    }

    public IWizardRunnerContext WizardContext
    {
      get
      {
        if (this.context != null)
          return this.context;
        this.context = (IWizardRunnerContext) new global::CYMENEX.DataAccess.UI.Wizard.WizardRunnerContext(this.lookAndFeel, this.owner);
        this.isCustomContext = false;
        return this.context;
      }
      set
      {
        this.context = value;
        this.isCustomContext = true;
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    protected void Dispose(bool disposing)
    {
      // Finalizer calls pass false and do nothing; a context set from outside or shared by a copy
      // is left for its owner to dispose.
      if (!disposing || this.isCustomContext)
        return;
      IDisposable context = this.context as IDisposable;
      if (context == null)
        return;
      context.Dispose();
      this.context = (IWizardRunnerContext) null;
    }
  }
}
