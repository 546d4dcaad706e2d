/*
 * Finds the open FormSelect, exposes its OK button and closes it, keeping the TestingForms
 * registry and the error-form check in step. Opened must succeed before ButtonOk or Close is used,
 * since it alone sets _form.
 */
using System;
using Infragistics.Win.Misc;
using Allabex.Core.Testing.Data.UI.Tools.Properties;
using Allabex.Core.Testing.Tools;
using Allabex.Smeta.WinViews.Forms;

namespace Allabex.Smeta.Testing.WinViews
{
    public class FormSelectTest
    {
        private FormSelect _form;

        public bool Opened
        {
            get
            {
                try
                {
                    // A missing form gives false. Only an exception from the lookup is rethrown,
                    // naming the form type.
                    var form = TestingUtils.GetOpenForm(typeof(FormSelect));
                    if (form == null)
                        return false;
                    _form = form as FormSelect;
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception("Экземпляр класса \"" + typeof(FormSelect).Name + "\" не найден!", ex);
                }
            }
        }

        public UltraButton ButtonOk => _form.ButtonOK;

        public void Close()
        {
            try
            {
                // The form is removed from the TestingForms registry by handle and type before it
                // is closed. Error forms are checked after the close.
                TestingForms.Remove(new StructForm(_form.Handle, _form.GetType()));

                ProcessUtils.SendProcessInfo("Закрываем форму \"" + _form.Text + "\".");

                TestingUtils.SynchronizeClose(_form);
                
                TestingUtils.FindErrorForm();
            }
            catch (Exception ex)
            {
                throw new Exception("Возникло исключение во время закрытия формы \"" + typeof(FormSelect).Name + "\"", ex);
            }
        }
    }
}
