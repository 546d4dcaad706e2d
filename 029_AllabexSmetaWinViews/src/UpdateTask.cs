/*
 * Runs application update checks for administrators and ordinary users, started by start triggers,
 * by a manual command or by a daily schedule. UpdateAdmin and UpdateUser post Update to the main
 * thread. UpdateAdmin also points the "Core.AppUpdate" task at UpdateManual through reflection.
 * For an administrator it reads schedule times and starts one background thread that posts
 * scheduled checks back through Update. Update holds a static lock while it reconciles any open
 * progress form, sets up the shared AppUpdate object (source, mode, database flag) and starts it.
 * The lock, the time list and the timer thread are static, so every instance shares them.
 * UploadUpdate is separate: it runs a modal update from a folder the user picks.
 */
using Allabex.ApplicationUpdate;
using Allabex.ApplicationUpdateEx.WinViews;
using Allabex.Core;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Monads;
using Allabex.Core.Multithreading.SynchronizationContexts;
using Allabex.Core.Tasks.Triggers;
using Allabex.Core.WinViews;
using Allabex.Smeta.WinViews.Forms;
using Allabex.TasksProvider;
using Allabex.TasksProvider.Attributes;
using Allabex.TasksProvider.Interfaces;
using Allabex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews
{
    /// <summary>
    /// Задания для обновления
    /// </summary>
    public class UpdateTask : IHaveTasks
    {
        /// <summary>
        /// Синхронизация обновлений
        /// </summary>
        private static readonly object m_lock = new object();

        /// <summary>
        /// Время обновления
        /// </summary>
        private static readonly List<int[]> m_adminUpdateTimes = new List<int[]>();

        /// <summary>
        /// Модель данных настроек
        /// </summary>
        private readonly ModelProvider<SettingsModel> m_settingsModelProvider;

        /// <summary>
        /// Задача обновления для администратора
        /// </summary>
        private static Thread m_adminUpdateThread;

        /// <summary>
        /// Задания для обновления
        /// </summary>
        public UpdateTask(ModelProvider<SettingsModel> settingsModelProvider)
        {
            m_settingsModelProvider = settingsModelProvider;
        }

        /// <summary>
        /// Определяется, пользователь является администратором или нет
        /// </summary>
        /// <returns>Истина - пользователь является администратором</returns>
        private bool IsAdmin()
        {
            // UserType is a flag set, so the user counts as an administrator whenever the
            // Administrator bit is present, whatever other bits are set.
            return (ApplicationContext.Current.ConnectionSettings.UserType & UserType.Administrator) != 0;
        }

        /// <summary>
        /// Обновление по команде пользователя
        /// </summary>
        public void UpdateManual()
        {
            // Mode Both with afterStart false means the schedule is not re-read and ZipDownload
            // stays off. Admin rights alone choose the update source.
            Update(IsAdmin(), UpdateMode2.Both, false);
        }

        /// <summary>
        /// Запускает обновление при старте приложения для администраторов
        /// </summary>
        [Trigger(typeof(StartTrigger))]
        [Task("UpdateAdmin", "Проверка обновлений с сервера обновлений", "Проверка обновлений с сервера обновлений (для администратора)")]
        public void UpdateAdmin()
        {
            // Clears the disabled modes on the shared AppUpdate for every user, because it runs
            // before the admin check below.
            TypeCastUtils.Of<AppUpdater>(WinApplicationContext.Current.AppUpdater).AppUpdate.DisabledModes = null;

            // Overwrites the private m_methodInfo field of the "Core.AppUpdate" task with
            // UpdateManual's MethodInfo, so running that task goes to the manual update here. If
            // the task is absent or the field is not found, the task is left as it was.
            if (TaskProvider.Tasks.ContainsKey("Core.AppUpdate"))
            {
                TaskInfo ti = TaskProvider.Tasks["Core.AppUpdate"];

                FieldInfo fi = typeof(TaskInfo).GetField("m_methodInfo", BindingFlags.Instance | BindingFlags.NonPublic);
                if (fi != null)
                {
                    MethodInfo mi = typeof(UpdateTask).GetMethod("UpdateManual", BindingFlags.Public | BindingFlags.Instance);
                    fi.SetValue(ti, mi);
                }
            }
            // Non-administrators stop here, but the task redirection above has already been
            // applied for them too.
            if (!IsAdmin())
                return;

            // Posted to the main thread because Update shows and closes forms. afterStart true is
            // what makes Update read the admin schedule.
            MainThreadSynchronizationContext.Post(_ =>
                Update(true, UpdateMode2.Checking, true), null);
        }

        /// <summary>
        /// Запускает обновление при старте приложения для пользователей
        /// </summary>
        [Trigger(typeof(StartTrigger))]
        [Task("UpdateUser", "Проверка обновлений для пользователей",
            "Проверка обновлений из текущей базы или с сервера обновлений при использовании сервера приложений")]
        public void UpdateUser()
        {
            // A startup check for users: Update forces the Database source and leaves database
            // updating off.
            MainThreadSynchronizationContext.Post(_ =>
                Update(false, UpdateMode2.Checking, true), null);
        }

        /// <summary>
        /// Обновление приложения
        /// </summary>
        private void Update(bool isAdmin, UpdateMode2 mode, bool afterStart)
        {
            AppUpdate update;
            // The static lock serialises every Update call across all instances, including the
            // deferred call made when a progress form closes.
            lock (m_lock)
            {
                update = TypeCastUtils.Of<AppUpdater>(WinApplicationContext.Current.AppUpdater).AppUpdate;

                // The requested admin flag is ANDed with the real user type, so a
                // non-administrator always gets a user update whatever the caller passes.
                isAdmin = isAdmin && (ApplicationContext.Current.ConnectionSettings.UserType & UserType.Administrator) != 0;

                var settings = SimpleModelProvider.ResolveModel<SettingsModel>();

                // Only the startup admin run reads the schedule. Timer-posted calls pass
                // afterStart false, so they never rebuild the timer. An empty setting leaves any
                // earlier times and thread as they were.
                if (isAdmin & afterStart)  //запуск обновления админа по расписанию
                {
                    var value = settings.GetValueAsync("NASTR_AUTO_UPDATE", "AUTO_UPDATE_ADMIN_TIME").GetAwaiter().GetResult();
                    if (!value.IsNullOrDBNullOrEmpty())
                    {
                        StartAdminUpdateTimer(value);
                    }
                }

                // With a progress form still open: a running Both update drops the new request. If
                // the open update is an admin one, or the request is a user one, two cases follow.
                // A Both request, or a Checking request with the same admin flag, brings the open
                // form forward. An open admin update with a user request waits for the form to
                // close. Anything else, such as an open user check plus an admin request, closes
                // the form and starts over.
                if (update.ProgressForm != null && !update.ProgressForm.IsDisposed)
                {
                    if (update.Mode == UpdateMode2.Both)
                        return;
                    else if(update.IsAdmin || !isAdmin)
                    {
                        if (mode == UpdateMode2.Both ||
                            (mode == UpdateMode2.Checking && update.IsAdmin == isAdmin))
                        {
                            update.ProgressForm.Opacity = 1;
                            update.ProgressForm.Show();
                            update.ProgressForm.Activate();
                            update.ProgressForm.Focus();
                            return;
                        }
                        else if (update.IsAdmin != isAdmin)
                        {
                            ((FormUpdateExtended2)update.ProgressForm).FormClosed += (sender, args) =>
                            {
                                // This branch is only reached with an open admin update and a user
                                // request, so the deferred rerun is always a user update, started
                                // once the admin form has been closed.
                                update.ProgressForm = null;
                                update.StopUpdate();
                                Update(isAdmin, mode, true);
                            };
                            return;
                        }
                    }
                    update.ProgressForm.Close();
                    update.ProgressForm = null;
                    update.StopUpdate();
                }
                
                // Stops a background update that has no visible form before its settings are
                // changed.
                if (update.IsBusy)
                    update.StopUpdate();

                update.IsAdmin = isAdmin;
                // Default sources: administrators use the web service, users use the database. The
                // admin settings below may override this.
                update.UpdateSourceType = isAdmin ? UpdateSourceType.WebService : UpdateSourceType.Database;

                if(isAdmin)
                {
                    // The source setting is matched against two literal option names. An empty
                    // path, or an unmatched name, keeps the WebService default set above.
                    string src = settings.GetValueAsync("NASTR_AUTO_UPDATE", "AUTO_UPDATE_SOURCE_TYPE_ADMIN").GetAwaiter().GetResult();
                    string path = settings.GetValueAsync("NASTR_AUTO_UPDATE", "AUTO_UPDATE_SOURCE_PATH_ADMIN").GetAwaiter().GetResult();
                    if (!string.IsNullOrEmpty(path))
                    {
                        switch (src)
                        {
                            case "Веб сервис":
                                update.UpdateSourceType = UpdateSourceType.WebService;

                                // Backslashes in the stored path become forward slashes before the
                                // UriBuilder is built.
                                update.UpdateServer.Address = new UriBuilder(path.Replace('\\', '/'));
                                break;
                            case "Каталог с файлами":
                                update.UpdateSourceType = UpdateSourceType.FileServer;

                                update.FileServer = new DirectoryInfo(path);
                                break;
                        }
                    } 
                }

                update.Enabled = true;
                update.Mode = mode;
                // Database updating is reset on every call and is switched on again below only for
                // administrators.
                update.DbEnabled = false;
                update.ShowTrayIcon = false;
                // Only timer-posted checks get zipped downloads. A timer check is Checking with
                // afterStart false, so the value is true. A startup check (afterStart true) and a
                // manual Both run both give false.
                update.ZipDownload = (mode == UpdateMode2.Checking && !afterStart);

				// Both branches start the update; an administrator first has database updating
				// enabled.
				if (isAdmin)
                {
                    update.DbEnabled = true;
                    update.Start();
				}
                else
                {
                    update.Start();
                }

                // For user runs and non-startup runs, the form reference is cleared when the
                // update ends, so later calls do not treat that form as still active. Startup
                // admin runs keep the reference.
                if(!isAdmin || !afterStart)
                {
                    var form = (FormUpdateExtended2)update.ProgressForm;
                    if (form != null)
                    {
                        form.UpdateEnd += (sender, args) =>
                        {
                            update.ProgressForm = null;
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Создание таймера обновления
        /// </summary>
        private void StartAdminUpdateTimer(string timeString)
        {
            // The list is cleared even when no valid time follows. A thread that is already
            // running keeps its own array, and it is not interrupted on this path.
            m_adminUpdateTimes.Clear();

            if (string.IsNullOrEmpty(timeString))
                return;

            // Expects comma-separated "H:M" entries, trimmed, with hours 0–23 and minutes 0–59.
            // For example, "08:30, 25:00,7:5" keeps [8,30] and [7,5] and rejects 25:00.
            string[] rows = timeString.Split(',');

            DateTime now = DateTime.Now;
            for (int i = 0; i < rows.Length; i++)
            {
                string row = rows[i];

                if (!row.Contains(":")) 
                    continue;

                string[] hm = row.Split(':');

                if (hm.Length == 2 && int.TryParse(hm[0].Trim(), out int h) && int.TryParse(hm[1].Trim(), out int m) &&
                    h >= 0 && h <= 23 && m >= 0 && m <= 59)
                {
                    DateTime date = DateTime.Today;
                    date = date.AddHours(h);
                    // Times already past today are dropped. At 10:00:15, "10:00" is skipped and
                    // "10:01" is kept.
                    if (date.AddMinutes(m) < now) continue;

                    m_adminUpdateTimes.Add(new[] { h, m });
                }
            }

            //запуск обновления при запуске программы может быть пропущен обновлением из таймера менее 2 мин!
            if (m_adminUpdateTimes.Count > 0)
            {
                //один поток
                if (m_adminUpdateThread != null && m_adminUpdateThread.IsAlive)
                    m_adminUpdateThread.Interrupt();

                // Any earlier live thread was interrupted just before this. The interrupt raises
                // an exception in its Sleep, which the catch below turns into a loop exit, so only
                // one timer thread stays active.
                m_adminUpdateThread = new Thread((o) =>
                {
                    object[] args = o as object[];

                    // If the starting thread had no SynchronizationContext, the thread ends at
                    // once and no check is scheduled. The context is only checked; posting goes
                    // through MainThreadSynchronizationContext.
                    if (!(args?[1] is SynchronizationContext context))
                        return;

                    var t = args[0] as int[][];
                    // The loop ends once every scheduled time has fired and been removed.
                    while (t != null && t.Length > 0)
                    {
                        try
                        {
                            // Assigns the enclosing method's local captured by the lambda, not a
                            // new variable.
                            now = DateTime.Now;
                            //находим время, если есть
                            int found = -1;
                            for (int i = 0; i < t.Length; i++)
                            {
                                var v = t[i]; //v[0] - часы, v[1] - минуты
                                DateTime d1 = DateTime.Today;
                                d1 = d1.AddHours(v[0]);
                                DateTime d2 = d1.AddMinutes(v[1]);
                                // A time matches from HH:MM up to two minutes later, inclusive.
                                // With 30-second polling, 14:30 matches at a poll at 14:30:20, and
                                // it is removed at once so it fires only once.
                                DateTime d3 = d2.AddMinutes(2);
                                if (now >= d2 && now <= d3)
                                {
                                    found = i;
                                    break;
                                }
                            }

                            if (found != -1)
                            {
                                //удалим это время
                                if (t.Length == 1)
                                    t = null;
                                else
                                {
                                    // Builds a copy without the matched entry, keeping the order
                                    // of the others.
                                    var nt = new int[t.Length - 1][];
                                    int n = 0;
                                    for (int i = 0; i < t.Length; i++)
                                    {
                                        if (i != found)
                                            nt[n++] = t[i];
                                    }
                                    t = nt;
                                }

                                // A scheduled admin check: afterStart false, so the timer is not
                                // rebuilt and ZipDownload is on.
                                MainThreadSynchronizationContext.Post(_ =>
                                    {
                                        Update(true, UpdateMode2.Checking, false);
                                    }, 
                                    null);
                            }

                            // A 30-second poll keeps each two-minute window covered by several
                            // checks.
                            Thread.Sleep(30 * 1000);//проверка каждые полминуты
                        }
                        catch (Exception)
                        {
                            // Any exception, including the interrupt from a newer timer, ends this
                            // thread for good.
                            break;
                        }
                    }
                });
                // A background thread, so it does not keep the process alive on exit.
                m_adminUpdateThread.IsBackground = true;
                // ToArray gives the thread a snapshot, so a later Clear of the static list does
                // not affect it. The context captured is that of the calling thread, which is the
                // main thread when Update was posted there.
                m_adminUpdateThread.Start(new object[] { m_adminUpdateTimes.ToArray(), SynchronizationContext.Current });
            }
        }

        /// <summary>
        /// Загрузка обновления
        /// </summary>
        [Task("UploadUpdate")]
        public static void UploadUpdate()
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "Укажите каталог с обновлением";

                // Cancelling the dialog does nothing.
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // Sets up a full admin update (Both, database on) from the chosen folder and
                    // shows it modally with scripts disabled. It does not go through Update, its
                    // lock or the shared progress form.
                    var up = ((AppUpdater)WinApplicationContext.Current.AppUpdater).AppUpdate.GetUpdateParams();

                    up.DbEnabled = true;
                    up.IsAdmin = true;
                    up.Mode = UpdateMode2.Both;
                    up.UpdateSourceType = UpdateSourceType.FileServer;
                    up.DirectoryConnectionParams = new DirectoryInfo(fbd.SelectedPath);
                    var form = new FormUpdateExtended2();
                    form.SetUpdateParams(up);
                    form.DisableScripts();
                    form.ShowDialog();
                }
            }
        }
    }
}
