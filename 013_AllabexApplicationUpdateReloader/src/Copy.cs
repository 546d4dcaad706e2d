/*
 * Runs the reloader side of an application update. It receives launch parameters over a pipe,
 * closes the running application, mirrors its files into a version archive, copies in the
 * downloaded files and deletes listed files, then starts the application again and watches its
 * exit code. Progress reaches a form through events. File helpers report failures as text that
 * callers concatenate, so an empty string means success. Start, StartArchive and StartAssembleApp
 * chain through m_stage, which advances only after a step succeeds. Rollback methods reuse the
 * file lists built during archiving and assembly, and most methods read shared paths from
 * ReloaderConstants, which LoadInputParams fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.Win32;
using Microsoft.VisualBasic.FileIO;

using Allabex.WCF.Common;
using Allabex.WCF.UpdateService.Common;

using NLog;

using Allabex.ApplicationUpdate.Core;
using Allabex.ApplicationUpdate.Logger;

namespace Allabex.ApplicationUpdate.Reloader
{
    /// <summary>
    /// One instance carries an update through all its steps. Per-run state such as the stage, the
    /// file lists and the launched process lives in instance fields, while the logger and the
    /// restart counter are static and shared by every instance.
    /// </summary>
    public class Copy
    {
        #region Переменные

        #region Ресурсные кавычки
        /// <summary>
        /// Texts written to the form, the log or the Ngen notifications; most come from the
        /// localized resource class and a few are literal strings.
        /// </summary>
        private string PROTOCOL1 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.____Приложение_закрыто__5c;
        public static string PROTOCOL2 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.___Создание_архива____38;
        /// <summary>
        /// Used as a format with one argument: CreateArchive fills it with the readable size of the
        /// files about to be copied into the archive.
        /// </summary>
        public static string PROTOCOL21 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.___Создание_архива__размер_помещаемых_файлов____0______37;
        private string PROTOCOL3 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.____Архив_создан__f6;
        /// <summary>
        /// Literal notices raised through NgenEvent before and after native images are removed in
        /// StartArchive and rebuilt in StartAssembleApp.
        /// </summary>
        private string PROTOCOL40 = @"Удаление старого образа приложения...";
        private string PROTOCOL41 = @"Удаление старого образа приложения завершено.";
        private string PROTOCOL42 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.___Обновление_файлов____f1;
        private string PROTOCOL43 = @"Создание образа приложения...";
        private string PROTOCOL44 = @"Создание образа приложения завершено";
        private string PROTOCOL7 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.___Запуск_приложения_____24;
        public string PROTOCOL8 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.___Откат_обновления____1b;
        private string PROTOCOL9 = Allabex.ApplicationUpdate.Reloader.LocalizableResources._____Откат_завершен__b5;
        private string PROTOCOL10 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.___Создаем_бекап____95;
        private string PROTOCOL12 = Allabex.ApplicationUpdate.Reloader.LocalizableResources._____Откат_завершен_с_ошибкой__b6;
        /// <summary>
        /// Shown with mode 2 when KillMainApplication cannot end the main process, which stops
        /// Start before any file on disk is touched.
        /// </summary>
        private string PROTOCOL13 = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Обновление_невозможно__так_как_приложение_еще_работает__9a;
        /// <summary>
        /// Result words written after a framework check line on the form.
        /// </summary>
        private string UpdateCompleted = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Установлен__96;
        private string UpdateNoCompleted = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Не_установлен__f7;

        /// <summary>
        /// Captions and prefixes for the message box in Start and for error lines from AssembleApp
        /// and CreateArchive.
        /// </summary>
        private string ErrorUpdate = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Ошибка_обновления_a2;
        private string ErrorAppBuild = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Ошибка_при_сборке_приложения_29;
        private string ErrorCreateArchive = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Ошибка_при_создании_архива__51;

        /// <summary>
        /// Passed to EventBackOff so the form can tell whether a rollback finished without
        /// collected failures.
        /// </summary>
        public string BackOffGood = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Откат_произведен_успешно__fc;
        public string BackOffError = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Откат_произведен_с_ошибкой__33;
        /// <summary>
        /// Status words that prefix per-file lines of the shape "status - name", sent through
        /// EventCopyFile and written to the log.
        /// </summary>
        public string FILE_ADD = Allabex.ApplicationUpdate.Reloader.LocalizableResources._Добавлен__f9;
        public string FILE_DELETE = Allabex.ApplicationUpdate.Reloader.LocalizableResources._Удален__b0;
        public string FILE_BUSY = Allabex.ApplicationUpdate.Reloader.LocalizableResources._Занят__0f;
        public string FILE_NOT_ACCESS = Allabex.ApplicationUpdate.Reloader.LocalizableResources._Нет_доступа__17;
        public string FILE_UPDATE = Allabex.ApplicationUpdate.Reloader.LocalizableResources._Обновлен__24;
        /// <summary>
        /// Besides labelling lines, FILE_RECOVERY works as a switch inside CopyOneFile: when it is
        /// the status argument, copy failures are swallowed and return an empty string, so a
        /// restore moves past locked or denied files instead of throwing.
        /// </summary>
        public string FILE_RECOVERY = Allabex.ApplicationUpdate.Reloader.LocalizableResources._Восстановлен__91;
        public string FILE_UNKNOWN_ERROR = Allabex.ApplicationUpdate.Reloader.LocalizableResources.UPD_UNKNOWNERROR__27;
        /// <summary>
        /// Format filled with the exception type; used for copy and delete failures that are
        /// neither access nor IO errors.
        /// </summary>
        public string FILE_UNKNOWN_ERROR_FORMAT = Allabex.ApplicationUpdate.Reloader.LocalizableResources._UPD_UNKNOWNERROR__0___16;

        public string ARCHIVE = Allabex.ApplicationUpdate.Reloader.LocalizableResources.Архив_37;
        #endregion
        #region Поля
        /// <summary>
        /// Suffix appended directly to an archive folder path to name its sibling folder for config
        /// copies; DeleteDirVersionInstall removes both folders together.
        /// </summary>
        public static readonly string ProfileName = "_profile";

        /// <summary>
        /// Id of the process to close before updating; it stays 0 until LoadInputParams copies it
        /// from the received parameters.
        /// </summary>
        private int m_idProcess = 0; //ID процесса приложения
        /// <summary>
        /// Counts launch attempts: RunnerApplication raises it when the executable is missing and
        /// proc_Exited raises it before each relaunch, and once it is above 1 both give up.
        /// StartAssembleApp resets it after a successful update so later failures get fresh
        /// attempts.
        /// </summary>
        private static int m_runCount = 0; //Количество возможных запусков испольняемого файла
        /// <summary>
        /// Selects which copy is updated; the Archive value makes CreateArchive name the archive
        /// after the new version and makes Runner start the program from the new version folder.
        /// </summary>
        private AdminToolsEnum.StartApp m_startApp;
        /// <summary>
        /// Loaded in the first stage of Start; m_updateSetXml supplies the DontBackup, Delete and
        /// Restory name lists that CreateArchive and AssembleApp read.
        /// </summary>
        private OperationsRun m_operationsRun;
        private UpdateSetXml m_updateSetXml;
        /// <summary>
        /// Path of the error marker file: AssembleApp creates it before changing files and deletes
        /// it only after every step succeeded, so a leftover marker shows an interrupted update.
        /// </summary>
        private string m_errorUpdate;
        /// <summary>
        /// Set once the application has been launched; any later Runner call then only closes the
        /// form.
        /// </summary>
        private bool m_appRunning = false;
        /// <summary>
        /// Relative names AssembleApp copied into the application folder, kept so RestoreApp can
        /// copy the same names back from the archive.
        /// </summary>
        private List<string> m_listAdd;
        private List<string> m_listDel = new List<string>(); // RestoreApp reads it also after a copy that failed before it was filled
        /// <summary>
        /// Lists from CreateArchive: m_LAF_Archive holds the application files newly copied into
        /// the archive and m_LAF_Backup the archive files saved to Backup before being replaced;
        /// RestoreArchive uses both to undo the archive change. RollBack overwrites m_LAF_Archive
        /// and fills m_LAF_Local with plain folder scans.
        /// </summary>
        private List<UpdateItemInfo> m_LAF_Archive;
        private List<UpdateItemInfo> m_LAF_Local;
        private List<UpdateItemInfo> m_LAF_Backup;
        
        /// <summary>
        /// Parameters stored at the end of LoadInputParams; CheckFramework40 reads them here rather
        /// than from ReloaderConstants.
        /// </summary>
        private ReloaderParams m_reloadParams;
        /// <summary>
        /// Appended to some error log lines as extra context.
        /// </summary>
        private static string m_errorparam;

        /// <summary>
        /// The last application process started by RunnerApplication; Runner blocks on it and the
        /// Proc property exposes it.
        /// </summary>
        private Process m_procApp;


        /// <summary>
        /// Progress marker for the update chain: 0 until the application is closed and settings
        /// loaded, 1 until the archive is built, 2 afterwards. Each step runs only at its own
        /// stage, so a repeated call skips work already done.
        /// </summary>
        private int m_stage;
        #endregion
        #endregion

        #region Делегаты
        /// <summary>
        /// Callbacks the form supplies. Callers of delHandleForm pass mode 0 with step headings, 1
        /// with indented results and notes, and 2 with error texts.
        /// </summary>
        public delegate void delHandleForm(int mode, string name);
        public delegate void delAbortForm();
        public delegate void delHideForm();
        public delegate void delShowForm();
        public delegate void delCopyFile(string Name);
        public delegate void delErrorCopy(string Name);
        public delegate void delClearList();
        public delegate void delBackOff(string name);
        public delegate void delNormForm(bool sizeform);
        public delegate void delCloseForm();
        public delegate void delNgen(bool VisibleButton, string text);
        #endregion

        #region События
        /// <summary>
        /// Every event is raised through a null check, so the class works with any subset of
        /// subscribers.
        /// </summary>
        public event delHandleForm HandleForm;
        public event delAbortForm AbortForm;
        public event delHideForm HideForm;
        public event delShowForm ShowForm;
        public event delCopyFile EventCopyFile;
        public event delErrorCopy EventErrorCopy;
        public event delClearList EventClaerList;
        public event delBackOff EventBackOff;
        public event delNormForm NormForm;
        public event delCloseForm EventCloseForm;
        /// <summary>
        /// Forwards download progress from CheckFramework unchanged, with the CheckFramework
        /// instance as sender.
        /// </summary>
        public event EventHandler<StreamProgressEventArgs> DownloadProgress;
        public event delNgen NgenEvent;
        /// <summary>
        /// Reports the current update stage; UpdateCompleted is also raised during AssembleApp with
        /// a Message naming the sub-step in progress.
        /// </summary>
        public event ChangeUpdateStageEventHandler ChangeUpdateStageEvent;
        public delegate void ChangeUpdateStageEventHandler(UpdateStageArgs args);
        #endregion

        #region Методы
        /// <summary>
        /// Nothing is prepared here: Log calls need Logger from CreateLogger, and most steps read
        /// ReloaderConstants, which LoadInputParams fills.
        /// </summary>
        public Copy()
        {

        }

        #region Свойства
        /// <summary>
        /// Set to Archive while the archive is built and to MainApp during assembly; this class
        /// only writes it.
        /// </summary>
        public AdminToolsEnum.StartApp Copydir { get; private set; }

        /// <summary>
        /// Shared by every Log call. Log dereferences it without a check, so CreateLogger has to
        /// run before any step that logs.
        /// </summary>
        public static BaseLogger Logger { get; set; }
        #endregion

     

        /// <summary>
        /// Старт процесса обновления приложения
        /// </summary>
        public void Start()
        {
            // Any exception aborts the form and shows its message; m_stage keeps the last finished
            // stage, so a later call resumes from there.
            try
            {
                // Closing the application and loading settings happen once per update, before the
                // stage moves to 1.
                if (m_stage == 0)
                {
                    m_startApp = AdminToolsEnum.StartApp.MainApp;

                    //закрыли основное приложение
                    Log(LocalizableResources.Закрытие_приложения____fc);
                    // When the process cannot be ended the form already shows PROTOCOL13 and
                    // nothing on disk has changed yet.
                    if (!KillMainApplication())
                    {
                        return;
                    }
                    Log(LocalizableResources.Приложение_закрыто_f8);

                    // True means the downloaded executable needs .NET Framework 4.7.2, which is
                    // not installed. The old files are still in place, so the current version is
                    // simply started again.
                    if(CheckDlls472())
                    {
                        // Обновление было остановлено
                        Runner(true);
                        return;
                    }

                    //Загружаем xml-файл с настройками обновления
                    m_operationsRun = new OperationsRun();
                    // Reads the update settings from the application folder; the UpdateSetXml it
                    // exposes feeds CreateArchive and AssembleApp.
                    m_operationsRun.Run(ReloaderConstants.ReloaderParams.AppInfo.AppPath);
                    m_updateSetXml = m_operationsRun.UpdateSetXml;
                    m_stage = 1;
                }

                // Computed on every call, including resumed ones, because AssembleApp and
                // RestoreApp both need the marker path.
                m_errorUpdate = Path.Combine(ReloaderConstants.ReloaderParams.AppInfo.AppPath, AppUpdateConstants.ErrorUpdate);
                // Archive naming starts from the version being replaced; CreateArchive switches it
                // to the new version when an archived copy is updated.
                ReloaderConstants.Namebase = ReloaderConstants.ReloaderParams.AppInfo.PreviousVersion;
                StartArchive();
            }
            catch (Exception ex)
            {
                // AbortForm is raised before the blocking message box appears.
                AbortForm?.Invoke();
                MessageBox.Show(ex.Message, ErrorUpdate);
            }

        }   

        

        /// <summary>
        /// Проверка .NET Framework 4.0
        /// </summary>
        private void CheckFramework40()
        {
            // Checks for .NET Framework 4.0 and its update package and installs whichever part is
            // missing. A cancelled request restarts the application without updating; any install
            // exception, or a framework still incomplete afterwards, ends the reloader process at
            // once.
            try
            {
                HandleForm?.Invoke(0, $"-> {LocalizableResources.Проверка_наличия_38} .NET Framework 4.0...");

                // Handlers are attached before any request so the form hears every download and
                // install notice.
                var checkFramework = new CheckFramework("Microsoft .NET Framework 4.0");
                checkFramework.DownloadProgress += checkFramework_DownloadProgress;
                checkFramework.InstallStart += CheckFrameworkInstallStart;

                InstalledFramework4 flags;
                if (!checkFramework.RequestUpdates40(m_reloadParams.AppInfo.Name, out flags))
                {
                    HandleForm?.Invoke(1, $"    {LocalizableResources.Отмена_установки__1c}");
                    Runner(false);
                    return; //Обновление было остановлено
                }
                // NoNeedIns_FullPlusRedist means both parts are present, so nothing is installed
                // and the update continues.
                if (flags == InstalledFramework4.NoNeedIns_FullPlusRedist)
                {
                    HandleForm?.Invoke(1, $"    {UpdateCompleted}");
                    return; //Обновление не требуется
                }
                try
                {
                    HandleForm?.Invoke(1, $"    {UpdateNoCompleted}");

                    var products = new List<ProductInfo>();
                    // Each part is queued only when masking flags with its NoNeed value gives
                    // NoIns_None, so the list may hold one or two products. Each product carries a
                    // file name, a download address and a fixed hex string.
                    if ((flags & InstalledFramework4.NoNeed_Full) == InstalledFramework4.NoIns_None)
                    {
                        products.Add(new ProductInfo
                        (
                                "dotNetFx40_Full_x86_x64.exe",
                                "http://download.microsoft.com/download/9/5/A/95A9616B-7A37-4AF6-BC36-D6EA96C8DAAE/dotNetFx40_Full_x86_x64.exe",
                                "251743DFD3FDA414570524BAC9E55381"
                        ));
                    }
                    if ((flags & InstalledFramework4.NoNeed_Redist) == InstalledFramework4.NoIns_None)
                    {
                        products.Add(new ProductInfo
                        (
                                "NDP40-KB2600211-x86-x64.exe",
                                "http://download.microsoft.com/download/3/3/9/3396A3CA-BFE8-4C9B-83D3-CADAE72C17BE/NDP40-KB2600211-x86-x64.exe",
                                "73ACA347CC3275462336C84DD6CDFEC9"
                        ));
                    }
                    // Installers run without alternative credentials and are placed in the parent
                    // folder of the update path.
                    var checkFrameworkArgs = new CheckFrameworkArgs
                    {
                        Source = m_reloadParams.UpdateSourceType,
                        Dir = Path.GetDirectoryName(ReloaderConstants.AppPathUpdate),
                        RunUserName = string.Empty,
                        RunPassword = string.Empty,
                        TimeOut = m_reloadParams.UpdateServer.Timeout,
                        AppName = m_reloadParams.AppInfo.Name,
                        Products = products.ToArray()
                    };
                    // The download address depends on the source type: a server URI, a file server
                    // folder, or empty for any other source.
                    switch (checkFrameworkArgs.Source)
                    {
                        case UpdateSourceType.Uri:
                            checkFrameworkArgs.Address = m_reloadParams.UpdateServer.Address.Uri.AbsoluteUri;
                            break;
                        case UpdateSourceType.RootDir:
                            checkFrameworkArgs.Address = m_reloadParams.PathFileServer;
                            break;
                        default:
                            checkFrameworkArgs.Address = string.Empty;
                            break;
                    }

                    // Subscribed before the first install so CheckFramework_UpdateComplete can
                    // chain to the next queued product.
                    checkFramework.UpdateComplete += CheckFramework_UpdateComplete;
                    UpdateFramework(checkFramework, checkFrameworkArgs);

                    // Anything short of both parts installed ends the reloader instead of updating
                    // on an incomplete framework.
                    if (checkFramework.IsInstalledFramework4 != InstalledFramework4.NoNeedIns_FullPlusRedist)
                    {
                        Process.GetCurrentProcess().Kill();
                    }

                }
                catch (Exception ex)
                {
                    Log($"{ErrorUpdate} .NET Framework 4.0", ex);
                    Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception ex)
            {
                Log($"{ErrorUpdate} .NET Framework 4.0", ex);
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Starts installing the current product of args. Any exception is logged and ends the
        /// reloader process, so callers never see a failure returned.
        /// </summary>
        private void UpdateFramework(CheckFramework checkFramework, CheckFrameworkArgs args)
        {
            try
            {
                checkFramework.UpdateFramework(args);
            }
            catch (Exception ex)
            {
                Log($"{ErrorUpdate} {checkFramework.Name}", ex);
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Called after each product install. It logs any result message, ends the process on
        /// failure, and otherwise marks the line as done and asks args for the next product, so
        /// queued products install one after another through this handler.
        /// </summary>
        private void CheckFramework_UpdateComplete(object sender, CheckFrameworkArgs e)
        {
            var checkFramework = (CheckFramework)sender;
            var result = checkFramework.GetResult();
            if (!string.IsNullOrEmpty(result.Message))
            {
                Log(result.Message, result.Exception);
            }
            if (!result.SuccesResult)
            {
                HandleForm?.Invoke(1, $"    {UpdateNoCompleted}");
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                HandleForm?.Invoke(1, $"    {UpdateCompleted}");
            }

            if (e.NextProduct())
            {
                UpdateFramework(checkFramework, e);
            }
        }

        /// <summary>
        /// Closes the download line as loaded and opens an install line on the form.
        /// </summary>
        private void CheckFrameworkInstallStart(object sender, EventArgs e)
        {
            HandleForm?.Invoke(1, $"    {LocalizableResources.Загружен__c5}");
            HandleForm?.Invoke(0, "-> " + LocalizableResources.Установка____8a);
        }

        private void checkFramework_DownloadProgress(object sender, StreamProgressEventArgs e)
        {
            DownloadProgress?.Invoke(sender, e);
        }

        /// <summary>
        /// Стартуем процесс архивации файлов
        /// </summary>
        public void StartArchive()
        {
            // Runs only at stage 1; at stage 2 the archive already exists and the method goes
            // straight to assembly.
            if (m_stage == 1)
            {
                Copydir = AdminToolsEnum.StartApp.Archive;
                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.Archive));

                // With UseShellExecute the native images are removed before files change, and
                // StartAssembleApp installs them again afterwards.
                if (ReloaderConstants.ReloaderParams.UseShellExecute)
                {
                    NgenEvent?.Invoke(false, PROTOCOL40);
                    Ngen.Uninstall(ReloaderConstants.ReloaderParams.AppInfo, Logger);
                    NgenEvent?.Invoke(false, PROTOCOL41);
                }

                // On failure m_stage stays 1, so a later StartArchive call builds the archive
                // again.
                if (!CreateArchive())
                {
                    EventErrorCopy?.Invoke(string.Empty);
                    return;
                }
                
                m_stage = 2;
                Log(Allabex.ApplicationUpdate.Reloader.LocalizableResources.Архив_создан__4d);
            }
            // Reached both after a fresh archive and when resuming at stage 2.
            HandleForm?.Invoke(1, PROTOCOL3);
            HandleForm?.Invoke(0, PROTOCOL42);
            StartAssembleApp();
        }

        /// <summary>
        /// Стартуем процесс соборки приложения
        /// </summary>
        public void StartAssembleApp()
        {
            // Runs only at stage 2; the stage is not advanced here.
            if (m_stage == 2)
            {
                Log(Allabex.ApplicationUpdate.Reloader.LocalizableResources.Обновляем_файлы____f4);

                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.Update));
                // AssembleApp has already raised EventErrorCopy on failure, so nothing else
                // happens and the error marker stays on disk.
                if (!AssembleApp())
                {
                    return;
                }

                // After this notice the registration script from the updated application folder
                // runs, once all new files are in place.
                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.UpdateCompleted));
                //Регистрируем dll
                RegistrationDll();

                // Later restart attempts start counting from zero.
                m_runCount = 0;
                EventClaerList?.Invoke();
                NormForm?.Invoke(false);

                // Native images are rebuilt for the new files; NgenEvent carries true at the start
                // and false when done.
                if (ReloaderConstants.ReloaderParams.UseShellExecute)
                {
                    ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.CreateImage));
                    NgenEvent?.Invoke(true, PROTOCOL43);
                    Ngen.Install(ReloaderConstants.ReloaderParams.AppInfo, Logger);
                    NgenEvent?.Invoke(false, PROTOCOL44);
                }                

                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.UpdateCompleted));
                Log(Allabex.ApplicationUpdate.Reloader.LocalizableResources.Обновление_файлов_завершено__a5);
                Log(Allabex.ApplicationUpdate.Reloader.LocalizableResources.Запуск_приложения____bf);

                HandleForm?.Invoke(1, "Обновляем трей");
                // The tray refresh and archive pruning run before launch; DeleteDirVersionInstall
                // trims the archive folder to the versions worth keeping.
                RefreshTray();

                HandleForm?.Invoke(1, "Удаление старых архивов");
                DeleteDirVersionInstall();

                HandleForm?.Invoke(0,PROTOCOL7);
                
                // Renames the archive folders after a successful launch.
                Runner(true);
            }
        }

        /// <summary>
        /// Starts the application and waits for it to exit, or only closes the form when it was
        /// already started. renameArchive renames archive folders after launch; runBackground
        /// leaves out the argument that tells the application this reloader's process id.
        /// </summary>
        public void Runner(bool renameArchive, bool runBackground = false)
        {
            if (m_appRunning)
            {
                //Закрываем FormUpdate
                EventCloseForm?.Invoke();
            }
            else
            {
                //Необходимо добавить задержку т.к. данный код выполняется до завершения основного приложения
                //и после завершения ProcessId обновляемого приложения.                
                System.Threading.Thread.Sleep(50);

                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.AppRun));

                var pathRun = ReloaderConstants.ReloaderParams.AppInfo.AppPath;
                // In Archive mode the version text in the path is swapped: with AppPath
                // C:\App\1.2, PreviousVersion 1.2 and Version 1.3 the program starts from
                // C:\App\1.3. Replace changes every occurrence of that text in the path.
                if (m_startApp == AdminToolsEnum.StartApp.Archive)
                {
                    pathRun = ReloaderConstants.ReloaderParams.AppInfo.AppPath.Replace(ReloaderConstants.ReloaderParams.AppInfo.PreviousVersion,
                        ReloaderConstants.ReloaderParams.AppInfo.Version);
                }

                
                // A false result leaves the form open and m_appRunning false.
                if (RunnerApplication(Path.Combine(pathRun, ReloaderConstants.ReloaderParams.AppInfo.ExecutableFileName), runBackground))
                {
                    m_appRunning = true;
                    HandleForm?.Invoke(1,$"runner3 runner={m_appRunning}, runBackground ={runBackground}");

                    // Empties the parent folder of the download directory, ignoring every failure.
                    ClearDirectoryNotLog(Path.GetDirectoryName(ReloaderConstants.ReloaderParams.UpdateFilesDir));
                    HideForm?.Invoke();
                    if (renameArchive)
                    {
                        RenameDirArchive();
                    }
                    // Blocks until the launched process ends; the form is closed only afterwards.
                    m_procApp.WaitForExit(); //ожидаем закрытия основного приложения или неудачного запуска
                    EventCloseForm?.Invoke();
                }
            }
        }

        //Переименовываем последний архив, после успешного обновления
        private void RenameDirArchive()
        {
            // Folders next to the archive whose names start with the archive folder name get that
            // part replaced by the current version, so N and N_profile become V and V_profile.
            // When a target exists it is emptied and the source folder stays; failures are only
            // logged.
            try
            {
                var dirs = Directory.GetDirectories(Path.GetDirectoryName(ReloaderConstants.Archive),
                    Path.GetFileName(ReloaderConstants.Archive) + "*");
                foreach (var dir in dirs)
                {
                    var newpatch = dir.Replace(
                        Path.GetFileName(ReloaderConstants.Archive),
                        ReloaderConstants.ReloaderParams.AppInfo.Version);
                    if (newpatch != dir)
                    {
                        if (Directory.Exists(newpatch))
                        {
                            ClearDirectory(newpatch);
                        }
                        else
                        {
                            Directory.Move(dir, newpatch);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_переименовании_архива__1b,ex);
            }
        }

    /// <summary>
    /// Метод 
    /// 1. информирует о ходе создания архива
    /// 2. формирует два листа архива
    /// 
    /// </summary>
        public bool CreateArchive()
        {
            // Makes the archive folder a copy of the application while saving archive files it
            // overwrites or removes. Example: app {a.dll, b.dll}, archive {b.dll, c.dll}, b.dll
            // equal in both: listDel is {a.dll} and listBackup {c.dll}; c.dll goes to Backup and
            // is deleted from the archive, and a.dll is copied in.
            try
            {
                Log(PROTOCOL2);

                // Sets ReloaderConstants.Archive for the current version before anything reads it.
                SetArchiveDir();
                // Archive mode updates an archived copy, so naming follows the new version.
                if (m_startApp == AdminToolsEnum.StartApp.Archive)
                {
                    Logger.WriteLine($@"Reload: {LocalizableResources.Обновление_архивной_версии_до_версии_5e} {ReloaderConstants.ReloaderParams.AppInfo.Version}");
                    ReloaderConstants.Namebase = ReloaderConstants.ReloaderParams.AppInfo.Version;
                }

                if (!Directory.Exists(ReloaderConstants.Archive))
                {
                    Directory.CreateDirectory(ReloaderConstants.Archive);
                }
               
                // Clears the form's file list before new lines arrive.
                EventClaerList?.Invoke();
                //Полный список файлов для обновления
                var listCopy = UpdateUtils.ScanUpdateDir(ReloaderConstants.Archive, false);
                //Список файлов приложения
                var appList = GetAppFiles();
                // Each item records the root folder it came from before the two lists are
                // compared.
                foreach(var item in listCopy)
                {
                    item.BaseDir = ReloaderConstants.Archive;
                }
                foreach (var item in appList)
                {
                    item.BaseDir = ReloaderConstants.ReloaderParams.AppInfo.AppPath;
                }

                //Список файлов для удаления
                var listDel = appList.Except(listCopy).ToList();
                // Всего байт к удалению
                long bytes = 0;
                // listDel holds application files the archive lacks or holds differently, by
                // UpdateItemInfo equality; they will be copied into the archive, and only their
                // sizes are summed for PROTOCOL21.
                foreach (var fileinfo in listDel)
                {
                    bytes += fileinfo.Size;
                }

                var strbytes = AppUpdateUtils.GetFileSizeString(bytes);

                HandleForm?.Invoke(1, string.Format(PROTOCOL21, strbytes));

                //листы для формирования файла архива
                var listBackup = listCopy.Except(appList).ToList();
                



                //Исключения резервного копирования из настроек обновления
                foreach (var filename in m_updateSetXml.DontBackup)
                {
                    // listBackup holds archive entries with no equal application file. DontBackup
                    // names are matched case-insensitively and removed from listDel only; ii--
                    // keeps the index on the element that slid into the removed slot.
                    for (int ii = 0; ii < listDel.Count; ii++)
                    {
                        if (listDel[ii].RelativeName.ToLower() == filename.ToLower())
                        {
                            listDel.RemoveAt(ii--);
                        }
                    }
                }


                // Except against an empty list yields separate de-duplicated copies, so
                // CompareList changing listBackup below leaves m_LAF_Backup as it was.
                m_LAF_Backup = listBackup.Except(new List<UpdateItemInfo>()).ToList(); //список файлов для backup
                m_LAF_Archive = listDel.Except(new List<UpdateItemInfo>()).ToList(); //список файлов для архива
                
                //Очищаем архив
                ClearDirectory(ReloaderConstants.Backup);
                // Backup was just emptied, so it holds only the archive files saved in this run.
                foreach (var fileinfo in listBackup)
                {
                    // Copied without form lines; a thrown copy error ends archiving through the
                    // outer catch.
                    CopyOneFile(ReloaderConstants.Archive, ReloaderConstants.Backup, fileinfo.RelativeName, true, false, FILE_DELETE, out bool error);
                }

                // Drops from listBackup every name also in listDel, ignoring case, so a file that
                // is replaced gets overwritten rather than first deleted from the archive.
                CompareList(listDel, listBackup);
                // Deletes the remaining listBackup names from the archive, then copies listDel
                // from the application into it; any returned error text fails the archive step.
                string driverr = CopyDel(ReloaderConstants.ReloaderParams.AppInfo.AppPath, ReloaderConstants.Archive, listDel, listBackup, false);
                if (!string.IsNullOrEmpty(driverr)) return false;

                //Конфиги
                try
                {
                    // Config copies are extra: a failure here is logged and archiving still
                    // succeeds.
                    CopyConfigToProfile();
                }
                catch (Exception ex)
                {
                    Log(LocalizableResources.Ошибка_при_работе_с_папкой_profile_e5,ex);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions go to the log, to the form as an error line, and to EventErrorCopy,
                // which blocks the update.
                Log(ErrorCreateArchive,ex);
                HandleForm?.Invoke(2, $"{ErrorCreateArchive} {ex.Message}");
                EventErrorCopy?.Invoke(string.Empty); //Блокировка процесса обновления и вывод сообщения об ошибке на форму обновления
                return false;
            }
                        
        }
        /// <summary>
        /// Получает список файлов из директории приложения
        /// исключая папки:
        /// profile
        /// temp
        /// update
        /// report
        /// </summary>
        /// <returns></returns>
        private List<UpdateItemInfo> GetAppFiles()
        {
            string configdir = "appDataProfile";
            var path = Path.GetDirectoryName(ReloaderConstants.ReloaderParams.AppInfo.AppConfigFilePath);
            if (!string.IsNullOrEmpty(path))
            {
                path = path.ToLower();
                if (path.StartsWith(ReloaderConstants.ReloaderParams.AppInfo.AppPath.ToLower()))
                {
                    configdir = path.Substring(ReloaderConstants.ReloaderParams.AppInfo.AppPath.Length + 1);
                }
            }
                       
            // These folder names go to ScanUpdateDir as exclusions for the application scan.
            return UpdateUtils.ScanUpdateDir(ReloaderConstants.ReloaderParams.AppInfo.AppPath, false,
                new List<string> {
                    "profile",
                    "report",
                    "temp",
                    "update",
                    configdir
                });
        }

        private void SetArchiveDir()
        {
            // Creates the folder holding all archives when needed, then stores the current version
            // in ReloaderConstants.Archive, which later steps use as the archive folder path.
            string directory = Path.Combine(ReloaderConstants.AppPathUpdate, AppUpdateConstants.ArchiveName);
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory); //Создаем папку архивов при необходимости
            ReloaderConstants.Archive = ReloaderConstants.ReloaderParams.AppInfo.Version;
        }

        /// <summary>
        /// Восстановление из архива
        /// Попытка отката к старой архивной версии.
        /// </summary>
        public void RestoreArchive()
        {
            // Undoes CreateArchive on the archive folder: files it added are deleted and files
            // saved to Backup are copied back. It depends on m_LAF_Archive and m_LAF_Backup from
            // the same run.
            try
            {
                Log(LocalizableResources.Восстановление_архива_ce);
                HandleForm?.Invoke(0, PROTOCOL8);

                var builder = new StringBuilder();

                //Перебираем все файлы архива
                foreach (var fileinfo in m_LAF_Archive)
                {
                    // FILE_RECOVERY is only the label for deletions; their error texts still feed
                    // the result.
                    builder.Append(DeleteOneFile(
                        Path.Combine(ReloaderConstants.Archive, fileinfo.RelativeName), 
                        true, 
                        FILE_RECOVERY));
                }
                                
                //Перебираем backup
                foreach (var fileinfo in m_LAF_Backup)
                {
                    // With FILE_RECOVERY a failed copy returns empty text, so only the break
                    // reacts to it.
                    builder.Append(CopyOneFile(
                        ReloaderConstants.Archive,
                        ReloaderConstants.Backup,
                        fileinfo.RelativeName, true, true,
                        this.FILE_RECOVERY, 
                        out bool error));
                    if (error) break;
                }

                HandleForm?.Invoke(0, PROTOCOL9);
                // Any collected error text turns the result into BackOffError.
                EventBackOff?.Invoke(builder.ToString() == "" ? this.BackOffGood : this.BackOffError);
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_откате_архива__dc ,ex);
                HandleForm?.Invoke(2, PROTOCOL12);
                EventBackOff?.Invoke(this.BackOffError);
            }

        }

        /// <summary>
        /// Сборка приложения
        /// </summary>
        public bool AssembleApp()
        {
            // Applies the downloaded update to the application folder: copies every entry from the
            // update temp folder, backs up and deletes the files to remove, and reports the
            // change. It returns false on a failed copy, a failed backup or any deletion error,
            // leaving the error marker for RestoreApp.
            try
            {
                Copydir = AdminToolsEnum.StartApp.MainApp;
                // создаем файл-метку об ошибке
                try
                {
                    // Creating the empty marker may fail silently; the later deletes tolerate a
                    // missing file.
                    new StreamWriter(m_errorUpdate).Close();
                }
                catch { }

                var buildString = new StringBuilder();

                //получаем список файлов из обновления
                m_listAdd = ScanDir(ReloaderConstants.AppPathUpdateTemp, ReloaderConstants.AppPathUpdateTemp, true, false);

                // m_listAdd holds relative names with each folder listed before its contents, so
                // CopyOneFile creates a folder before files land in it.
                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.UpdateCompleted) { Message = "сканирование"});

                //получаем список файлов базы пользователя
                var listStartApp = ScanDir(ReloaderConstants.ReloaderParams.AppInfo.AppPath, ReloaderConstants.ReloaderParams.AppInfo.AppPath, true, false);
               
                // listStartApp is taken before any copy; WriteLogFiles uses it to tell new files
                // from replaced ones.
                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.UpdateCompleted) { Message = "копирование" });
                
                //копируем файлы из источника в прогу
                foreach (var file in m_listAdd)
                {
                    // Existing files are overwritten and each copy is shown on the form; the first
                    // failed copy stops the loop.
                    buildString.Append(CopyOneFile(
                        ReloaderConstants.AppPathUpdateTemp,
                        ReloaderConstants.ReloaderParams.AppInfo.AppPath, 
                        file,
                        true, 
                        true,
                        FILE_ADD, 
                        out bool driverr));
                    if (driverr) break;
                }

                ChangeUpdateStageEvent?.Invoke(new UpdateStageArgs(UpdateStageEnum.UpdateCompleted) { Message = "сканирование2" });

                var deletefilelist = new List<string>();
                // Names to delete come from the settings, minus those listed in Restory, by exact
                // case-sensitive match.
                foreach (var element in m_updateSetXml.Delete)
                {
                    deletefilelist.Add(element);
                }

                m_listDel = CompareLists(deletefilelist, m_updateSetXml.Restory);

                //очистка папки backup
                ClearDirectory(ReloaderConstants.Backup);
                // Adds unlisted binaries found by CheckUpdateDescription; Distinct then drops
                // exact duplicates.
                m_listDel.AddRange(CheckUpdateDescription());
                m_listDel = m_listDel.Distinct().ToList();

                //копируем на удаление в backup
                var backupFailed = false;
                // Each file to delete is first copied to Backup so RestoreApp can bring it back; a
                // failed backup cancels every deletion.
                foreach (var file in m_listDel)
                {
                    CopyOneFile(
                        ReloaderConstants.ReloaderParams.AppInfo.AppPath,
                        ReloaderConstants.Backup, 
                        file,
                        true, 
                        false, 
                        FILE_DELETE, 
                        out bool driverr);
                    if (driverr) { backupFailed = true; break; }
                }

                //удаляем файлы из приложения
                foreach (var file in m_listDel)
                {
                    if (backupFailed) break;
                    // Deletion errors are collected as text rather than stopping the loop.
                    buildString.Append(DeleteOneFile(
                        Path.Combine(ReloaderConstants.ReloaderParams.AppInfo.AppPath, file),
                        true,
                        FILE_DELETE));
                }

               // Any collected error text fails the step while the marker file remains.
               if (buildString.ToString() != "")
                {
                    EventErrorCopy?.Invoke(string.Empty);  //Блокировка процесса обновления и вывод сообщения об ошибке на форму обновления
                    return false;
                }

                //Удаляем метку о произошедшей ранее ошибке при обновлении
                PathHelper.DeleteFile(m_errorUpdate);
                // The marker is removed only after every copy and deletion succeeded.
                DeleteFile(m_errorUpdate);

                // The report runs last, and its failures are only logged.
                WriteLogFiles(m_listAdd, listStartApp, m_listDel);

                return true;
            }
            catch (Exception ex)
            {

                // Thrown access and busy errors from CopyOneFile end here.
                Log(ErrorAppBuild,ex);
                HandleForm?.Invoke(2, ErrorAppBuild + ". " + ex.Message);
                EventErrorCopy?.Invoke(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Последовательность восстановления образа приложения при ошибке.
        /// </summary>
        public void RestoreApp()
        {
            // Puts the application folder back after a failed assembly: names in m_listAdd are
            // copied back from the archive, which CreateArchive filled with the old files, and
            // names in m_listDel from Backup. If AssembleApp never filled m_listAdd, the loop
            // throws and BackOffError is reported.
            try
            {
                //копируем файлы из архива в прогу
                var buildString = new StringBuilder();

                bool driverr = false;

                //Копируем файлы из архива в образ обновляемого приложения
                foreach (var file in m_listAdd)
                {
                    buildString.Append(CopyOneFile(
                        ReloaderConstants.Archive,
                        ReloaderConstants.ReloaderParams.AppInfo.AppPath,
                        file, 
                        true, 
                        true,
                        FILE_RECOVERY,
                        out driverr));
                    // With FILE_RECOVERY a failed copy returns empty text but sets driverr, which
                    // stops this loop and skips the Backup loop.
                    if (driverr) break;
                }
                
                //восстановление удаленных
                if (!driverr)
                {
                    foreach (var file in m_listDel)
                    {
                        buildString.Append(CopyOneFile(
                            ReloaderConstants.Backup,
                            ReloaderConstants.ReloaderParams.AppInfo.AppPath,
                            file,
                            true,
                            true,
                            FILE_RECOVERY,
                            out driverr));
                        if (driverr) break;
                    }
                }

                // The marker is removed only when every copy went through.
                if (!driverr)
                {
                    DeleteFile(m_errorUpdate);
                }

                HandleForm?.Invoke(0, PROTOCOL9);
                EventBackOff?.Invoke(driverr ? this.BackOffError : this.BackOffGood);
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_откате_приложения_69,ex);
                HandleForm?.Invoke(2, this.PROTOCOL12);
                EventBackOff?.Invoke(BackOffError);
            }
        }

        /// <summary>
        /// Splits the copied names into new and replaced ones. Example: copied {a, b} with {b, c}
        /// present before gives new {a} and updated {b}; deleted names are listed as given.
        /// </summary>
        private void WriteLogFiles(List<string> listAdd, List<string> listStartApp, List<string> listDelete)
        {
            try
            {
                var StartApp = Copy.CompareLists(listAdd, listStartApp);
                Report(LocalizableResources.Новые_файлы__fc, GetOnlyFiles(StartApp, ReloaderConstants.AppPathUpdateTemp));
                var Add = Copy.CompareLists(listAdd, StartApp);
                Report(LocalizableResources.Обновленные_файлы__09, GetOnlyFiles(Add, ReloaderConstants.AppPathUpdateTemp));
              
                Report(LocalizableResources.Удаленные_файлы__9b, listDelete);
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_создании_отчета_об_обновляемых_файлах_da, ex);
            }
        }

        private List<string> GetOnlyFiles(IEnumerable<string> list, string path)
        {
            var retList = new List<string>();
            foreach (var file in list)
            {
                // Strips the lower-cased folder prefix with a case-sensitive Replace; the names
                // are already relative, so they normally pass through unchanged.
                retList.Add(file.Replace(path.ToLower() + "\\", ""));
            }
            return retList;
        }
        
        /// <summary>
        /// An empty list writes nothing; otherwise one log entry holds the heading and each name on
        /// its own line indented by four spaces.
        /// </summary>
        private void Report(string namefile, List<string> arrayList)
        {
            if (arrayList.Count != 0)
            {
                var list = new StringBuilder(namefile + "\n");
                foreach (var name in arrayList)
                {
                    list.AppendLine("    " + name);
                }
                Logger.WriteEntry(list.ToString());
            }
        }



        /// <summary>
        /// Saves the user config and the update settings into the archive's profile folder, named
        /// by appending ProfileName to the archive path. Each copy overwrites and is caught
        /// separately, so one failure does not skip the other.
        /// </summary>
        private static void CopyConfigToProfile()
        {
            try
            {
                var profileDir = ReloaderConstants.Archive + ProfileName;

                if (!Directory.Exists(profileDir)) Directory.CreateDirectory(profileDir);

                try
                {
                    File.Copy(ReloaderConstants.ReloaderParams.AppInfo.AppConfigFilePath,
                        Path.Combine(profileDir, Path.GetFileName(ReloaderConstants.ReloaderParams.AppInfo.AppConfigFilePath)), true);
                }
                catch (Exception ex)
                {
                    Logger.WriteEntry(ex.Message);
                }

                try
                {
                    File.Copy(ReloaderConstants.ReloaderParams.UpdateConfigFile, Path.Combine(profileDir, AppUpdateConstants.DefaultUpdateSettingsFileName), true);
                }
                catch (Exception ex)
                {
                    Logger.WriteEntry(ex.Message);
                }
            }

            catch (Exception ex)
            {
                Log($"{LocalizableResources.Ошибка_при_работе_с_конфиг_файлами__6f} {ex}", ex);
            }
        }

        /// <summary>
        /// Removes one archive folder: ClearDirectory leaves it empty and recreated, so the plain
        /// Directory.Delete that follows only has to remove an empty folder.
        /// </summary>
        private void DeleteDirVersion(string dir)
        {
            Log($"{LocalizableResources.Удаляем_директорию_b7} {dir}");
            ClearDirectory(dir);

            try
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir);
                }
                Log($"{LocalizableResources.Архив_удален_a3} {dir}");
            }
            catch (Exception ex)
            {
                Log($"{LocalizableResources.Ошибка_при_удалении_директории_20} {dir}", ex);
            }
        }

        private void DeleteDirVersionInstall()
        {
            // Prunes old archive folders after an update. Folder names that do not parse as a
            // Version, such as profile folders, are ignored. Of the rest, sorted ascending,
            // adjacent pairs with the same major lose their older member, so each major keeps its
            // newest version while the major matching tcryer keeps its newest two.
            try
            {
                var directory = Path.Combine(ReloaderConstants.AppPathUpdate, AppUpdateConstants.ArchiveName) ;
                var dirs = System.IO.Directory.GetDirectories(directory);
                List<Version> LVersion = new List<Version>();
                List<string> LStr = new List<string>();
                
                foreach (string dir in dirs)
                {
                    // Folder name alone, relative to the archive root.
                    var folder = dir.Replace(directory + Path.DirectorySeparatorChar, "");
                    try
                    {
                        var version = new Version(folder);
                        // LStr stores pairs of normalized version text and real folder name, so
                        // IndexOf on the version text plus 1 finds the folder: folder 01.2 stores
                        // 1.2 and then 01.2.
                        LStr.Add(version.ToString());
                        LStr.Add(folder);
                        LVersion.Add(version); //собираем список архивированных версий
                    }
                    catch { }
                }
                // Fewer than two versions leaves nothing to prune.
                if (LVersion.Count < 2) return; //не имеет смысла, если версия одна
                LVersion.Sort(CompareVersion);
                // Majors listed here are removed as soon as they follow another archived version.
                var operlist = new List<int>(){59};
                //операторская версия
                var tercrversion =  new Version(ReloaderConstants.ReloaderParams.AppInfo.Version);
                // Major and minor digits are joined as text: version 16.1 gives 161, which is then
                // compared with archive majors.
                var tcryer = Convert.ToInt32(tercrversion.Major.ToString() + tercrversion.Minor.ToString());
                var tercrlist = new List<Version>();
                // Each pass compares neighbours; after a removal ii is decremented so the same
                // slot is checked against its new neighbour.
                for (int ii = 1; ii < LVersion.Count; ii++)
                {
                    var item = LVersion[ii - 1];
                    var itemnext = LVersion[ii];
                    int iteminit = item.Major;
                    int itemnextint = itemnext.Major;
                   
                    // The later version of the pair has a listed major, so its archive and profile
                    // folders are deleted.
                    if (operlist.Contains(itemnext.Major)) //Проверка на экстренную версию
                    {
                        //удаляем и архив, и бекап
                        string foldereDel = LStr[LStr.IndexOf(itemnext.ToString()) + 1];
                        DeleteDirVersion(Path.Combine(directory, foldereDel));
                        DeleteDirVersion(Path.Combine(directory, foldereDel + ProfileName));
                        LVersion.Remove(LVersion[ii - 1]);
                        ii--;
                    }
                    else
                    {
                        // Same major, or an earlier version with a listed major: the older one is
                        // deleted. Example: 15.0, 15.1 and 15.2 with a different tcryer leave only
                        // 15.2.
                        if (iteminit == itemnextint || operlist.Contains(item.Major)) //Проверка, что одна версия продукта(16 или 161 и тд)
                        {
                            var itemDel = item;
                            // For the major equal to tcryer deletions lag by one: versions queue
                            // in tercrlist and the oldest queued one is deleted only once two are
                            // waiting. With archives 161.0, 161.1 and 161.2 and tcryer 161, only
                            // 161.0 is deleted.
                            if (tcryer == iteminit)
                            {
                                tercrlist.Add(item);
                                if (tercrlist.Count <= 1) continue;
                                itemDel = tercrlist[0];
                                tercrlist.RemoveAt(0);
                            }
                            string folderDel = LStr[LStr.IndexOf(itemDel.ToString()) + 1];
                            DeleteDirVersion(Path.Combine(directory, folderDel));
                            DeleteDirVersion(Path.Combine(directory, folderDel + ProfileName));
                            LVersion.Remove(LVersion[ii - 1]);
                            ii--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log($"{LocalizableResources.Ошибка_при_удалении_старой_версии__e0} {ex}", ex);
            }

        }

        public void RollBack()
        {
            // Closes the application, copies its whole folder into Backup, finds the newest
            // non-empty archive for the current version and scans it, then starts the application
            // from its folder. It stops after the search when no archive is found; errors are only
            // logged.
            try
            {
                if (!KillMainApplication()) return;

                // Backup is deleted and recreated so it holds only this copy.
                if (Directory.Exists(ReloaderConstants.Backup)) Directory.Delete(ReloaderConstants.Backup, true);

                Directory.CreateDirectory(ReloaderConstants.Backup);
                HandleForm?.Invoke(0, PROTOCOL10);
                // CopyDir empties the target again before copying.
                CopyDir(ReloaderConstants.ReloaderParams.AppInfo.AppPath, ReloaderConstants.Backup, true);

                //Текущая версия в режиме восстановления
                ReloaderConstants.Archive = ReloaderConstants.ReloaderParams.AppInfo.Version;
                ReloaderConstants.Namebase = ReloaderConstants.ReloaderParams.AppInfo.Version;
                 
                // Empty means no usable archive; GetArchivePathRollBack has already warned the
                // user.
                var archivePath = GetArchivePathRollBack(ReloaderConstants.Namebase, ReloaderConstants.Archive);
                if (string.IsNullOrEmpty(archivePath))
                {
                    return;
                }

                // Список файлов, на который будет произведен откат
                m_LAF_Archive = UpdateUtils.ScanUpdateDir(archivePath);
                m_LAF_Local = UpdateUtils.ScanUpdateDir(ReloaderConstants.ReloaderParams.AppInfo.AppPath);

                EventClaerList?.Invoke();
                NormForm?.Invoke(false);
                HandleForm?.Invoke(0, this.PROTOCOL7);

                if (RunnerApplication(Path.Combine(ReloaderConstants.ReloaderParams.AppInfo.AppPath, ReloaderConstants.ReloaderParams.AppInfo.ExecutableFileName)))
                {
                    HideForm?.Invoke();
                    EventCloseForm?.Invoke();
                }
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Восстановление_из_архива_без_обновления_87,ex);
            }
        }

        #region [Прочие функции]

        private bool KillMainApplication()
        {
            // Ends the main process through KillProcess; a false result, with PROTOCOL13 on the
            // form, stops the caller.
            try
            {
                if (!KillProcess(m_idProcess))
                {
                    HandleForm?.Invoke(2, PROTOCOL13);
                    return false;
                }
                else
                {
                    HandleForm?.Invoke(1, PROTOCOL1);
                }
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_закрытии_основного_приложения_25, ex);
                return false;
            }
            return true;
        }

        public static void CreateLogger(string[] args)
        {
            // Without arguments the fallback logger below is used.
            if (args.Length != 0)
            {
                // если в приложение было передано 2 параметра, то второй(args[1]) параметр будет содержать настройки логгера.
                // первый(args[0]) параметр - ключ для межпроцессного взаимодействия (через анонимный канал).
                string logConfigSerialized = args.Length == 2 ? args[1] : args[0];
                // Logger settings arrive Base64-encoded and are turned into text with the system's
                // default code page before NLog is configured under the updater logger name with
                // two fixed numeric arguments.
                try
                {
                    // десерелиализуем настройки и создаем NLog логгер.
                    string logConfig = Encoding.Default.GetString(Convert.FromBase64String(logConfigSerialized));
                    NLogConfigurator.Configure("Allabex.Updater", logConfig, 1048576L, 3);
                    Logger = new NLogLogger(new NLogLoggerInfo(NLog.LogManager.GetLogger("Allabex.Updater")), true);
                }
                catch (Exception e)
                {
                    // The fallback logger is set before Log is called, because Log needs Logger.
                    Logger = GetDefaultLogger();
                    Log(LocalizableResources.Ошибка_при_инициализации_логера_06, e);
                }
            }
            // если не был передан список параметров или в процессе создания NLog логгера произошла ошибка,
            // то будет использоваться UpdateLogger.
            if (Logger == null)
            {
                Logger = GetDefaultLogger();
            }
        }

        private static BaseLogger GetDefaultLogger()
        {
            // Writes to update.log beside the reloader executable.
            return new UpdateLogger(new UpdateLoggerInfo(Path.Combine(Application.StartupPath, "update.log")), true);
        }

        /// <summary>
        /// Получает входные параметры через именованный канал (NamedPipe)
        /// или анонимный канал (AnonymousPipe).
        /// При двух элементах массива args первый элемент - ключ AnonymousPipe.
        /// </summary>
        public ReloaderParams LoadInputParams(string[] args)
        {
            // Null stays the result when the argument count is wrong.
            ReloaderParams reloaderParams = null;

            try
            {
                // One argument: parameters come from the named pipe on this machine; Connect
                // blocks until the sending process opens the server end.
                if (args.Length == 1)
                {
                    using (var pipeClient = new NamedPipeClientStream(".", AppUpdateConstants.NamedPipe, PipeDirection.In))
                    {
                        pipeClient.Connect();

                        // The custom binder decides which type each serialized type name maps to
                        // while reading the stream.
                        var serializer = new BinaryFormatter { Binder = new ReloaderParamsBinder() };

                        reloaderParams = (ReloaderParams)serializer.Deserialize(pipeClient);
                    }
                }
                else if (args.Length == 2)
                {
                    // Two arguments: args[0] is the handle string of an anonymous pipe opened by
                    // the parent process.
                    using (PipeStream pipeClient = new AnonymousPipeClientStream(PipeDirection.In, args[0]))
                    {
                        var serializer = new BinaryFormatter { Binder = new ReloaderParamsBinder() };
                        reloaderParams = (ReloaderParams)serializer.Deserialize(pipeClient);
                    }
                }
                else
                {
                    MessageBox.Show(
                        string.Format(LocalizableResources.Неверно_указаны_входные_параметры__0_Отсутствуют_входные_параметры_1d, Environment.NewLine),
                        LocalizableResources.Модуль_обновления_5f,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return null;
                }
                WriteParamsToLog(reloaderParams);

                // описанные здесь константы будут использоваться во всем проекте.
                ReloaderConstants.ReloaderParams = reloaderParams;
                ReloaderConstants.AppAlias = reloaderParams.AppInfo.Alias;
                // KillMainApplication later ends this process id.
                m_idProcess = reloaderParams.AppInfo.ProcessId;
            }
            catch (Exception ex)
            {
                // A read failure logs and ends the reloader process, since no step can run without
                // parameters.
                Log(ex.ToString());
                Process.GetCurrentProcess().Kill();
            }

            // Reached with null only after the argument-count message.
            m_reloadParams = reloaderParams;
            return reloaderParams;
        }
        /// <summary>
        /// Запись входных параметров в лог
        /// </summary>
        /// <param name="reloaderParams"></param>
        private static void WriteParamsToLog(ReloaderParams reloaderParams)
        {
            // Builds one log entry with a line per parameter; the spaces after each label line the
            // dashes up in one column.
            try
            {
                var strlog = new StringBuilder(LocalizableResources.Входные_параметры_для_Reloader__24);
                strlog.AppendLine("");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Имя_приложения_2d}                         - {reloaderParams.AppInfo.Name}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Псевдоним_28}                              - {reloaderParams.AppInfo.Alias}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Предыдущая_версия_bf}                      - {reloaderParams.AppInfo.PreviousVersion}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Текущая_версия_97}                         - {reloaderParams.AppInfo.Version}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Будущая_версия_e4}                         - {reloaderParams.UpdateVersion}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Базовая_версия_dd}                         - {reloaderParams.AppInfo.BaseVersion}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Путь_к_стартовому_каталогу_59}             - {reloaderParams.AppInfo.AppPath}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Путь_к_общим_настройкам_55}                - {reloaderParams.AppInfo.CommonSettingsPath}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Путь_к_настройкам_пользователя_a2}         - {reloaderParams.AppInfo.AppConfigFilePath}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Путь_к_каталогу_для_загружаемых_файлов_f2} - {reloaderParams.UpdateFilesDir}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Режим_обновления_32}                       - {reloaderParams.UpdateMode}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.ID_процесса_приложения_d9}                 - {reloaderParams.AppInfo.ProcessId}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Использование_внещних_аккаунтов_47}        - {reloaderParams.UseOutsideAccount}");
                strlog.AppendLine($@"{"    "}{LocalizableResources.Аргументы_командной_строки_6c}             - {reloaderParams.AppInfo.CommandLineArgs}");

                Log(strlog.ToString());

            }
            catch (Exception ex)
            {
                Log(ex.Message, ex);
            }
        }


        /// <summary>
        /// The process Runner waits on; setting it replaces the process that Runner and the error
        /// path of RunnerApplication wait for.
        /// </summary>
        public Process Proc
        {
            get
            {
                return m_procApp;
            }
            set
            {
                m_procApp = value;
            }
        }
       
         /// <summary>
        /// Закрываем основное приложение, дожидаясь его окончательного закрытия.
        /// </summary>
        public bool KillProcess(int processId)
        {
            // GetProcessById throws when no process has that id, so an application that already
            // exited counts as a failure here. After the main process is gone, every process with
            // the name below is killed too, each waited on before returning true.
            try
            {
                var proclist = Process.GetProcessById(processId);
                proclist.Kill();
                proclist.WaitForExit();
                //Закрываем процессы ReportManager
                foreach (var proc in Process.GetProcessesByName("ReportManager"))
                {
                    proc.Kill();
                    proc.WaitForExit();
                }

                return true;
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_завершении_работы_приложения_c0, ex);
                return false;
            }

        }


        private bool RunnerApplication(string appName, bool runbackground = false)
        {
            // Launches appName with the saved command line plus control arguments and returns true
            // once the process starts; start failures are logged and return false.
            try
            {
                // A missing executable is logged and counted; at a count above 1 no launch is
                // tried, otherwise the start below is still attempted.
                if (!File.Exists(appName))
                {
                    Log($"{LocalizableResources.Отсутствует_исполняемый_файл__Запуск_обновленного_приложения__1e} {appName}");
                    if (m_runCount > 1) return false;
                    m_runCount++;
                }

                //Запускаем основное приложение
                var args = new StringBuilder();
                // Everything from the not-update-on-startup argument onwards is dropped and that
                // argument is appended once: if its text is X, '-a X -b' becomes '-a  X'. At
                // position 0 the whole string is kept.
                int pos = ReloaderConstants.ReloaderParams.AppInfo.CommandLineArgs.IndexOf(AppUpdateConstants.AppCommandLineArgName_NotUpdateOnStartUp);
                args.Append(pos > 0 ? ReloaderConstants.ReloaderParams.AppInfo.CommandLineArgs.Substring(0, pos) : ReloaderConstants.ReloaderParams.AppInfo.CommandLineArgs);
                args.Append(" ");
                args.Append(AppUpdateConstants.AppCommandLineArgName_NotUpdateOnStartUp);

                // Unless running in the background, the application receives this reloader's
                // process id after the kill argument, ending with '#'.
                if (!runbackground)
                {
                    args.Append(" ");
                    args.Append(AppUpdateConstants.AppCommandLineArgName_KillReloader);
                    args.Append("=");
                    args.Append(Process.GetCurrentProcess().Id);
                    args.Append("#");
                }

                // Escaped quotes from the parameter text become plain quotes.
                var runcomm = args.ToString().Replace("\\\"", "\"");
                
                Log($"{LocalizableResources.Запуск_обновленного_приложения__e9} {appName} {runcomm}");
                // EnableRaisingEvents is needed for Exited to fire, which proc_Exited relies on to
                // notice a failed run.
                m_procApp = new Process
                {
                    StartInfo =
                    {
                        FileName = appName,
                        Arguments = runcomm,
                        WindowStyle = ProcessWindowStyle.Normal
                    },
                    EnableRaisingEvents = true
                };

                // The working directory is the executable's folder so relative paths resolve
                // there.
                string workingdirectory = Path.GetDirectoryName(appName);
                if (workingdirectory != null)
                {
                    m_procApp.StartInfo.WorkingDirectory = workingdirectory;
                }

                // Subscribed before Start so an immediate exit is not missed.
                m_procApp.Exited += proc_Exited;
                m_procApp.Start();
                HideForm?.Invoke();

                return true;
            }
            catch (Exception ex)
            {
                m_procApp.WaitForExit();
                Log(LocalizableResources.Ошибка_при_запуске_приложения_78, ex);
                return false;
            }
        }

        /// <summary>
        /// Обработчик выхода из приложения
        /// </summary>
        private void proc_Exited(object sender, EventArgs e)
        {
            // A zero exit code needs nothing. Otherwise the application folder is rebuilt from the
            // archive, the update settings restored, and the application relaunched. With
            // m_runCount 0 the first failure restores and relaunches with count 1, a second
            // failure does it again with count 2, and a third stops.
            if (((Process)sender).ExitCode != 0)
            {
                try
                {
                    // HasExited is true inside an Exited handler, so KillProcess is not normally
                    // reached.
                    if (((Process)sender).HasExited || KillProcess(((Process)sender).Id))
                    {
                        if (m_runCount > 1) return;
                        //Инициируем событие на показ формы
                        ShowForm?.Invoke();

                        // DeleteDir falls back to a recursive delete, so the whole application
                        // folder goes.
                        DeleteDir(ReloaderConstants.ReloaderParams.AppInfo.AppPath, false);
                        // The archive is copied back unless the application path contains the
                        // archive folder name.
                        if(ReloaderConstants.ReloaderParams.AppInfo.AppPath.IndexOf(Path.DirectorySeparatorChar + AppUpdateConstants.ArchiveName) == -1)
                        {
                            CopyFile(ReloaderConstants.Archive, 
                                ReloaderConstants.ReloaderParams.AppInfo.AppPath, 
                                null,
                                this.FILE_RECOVERY,
                                false);
                        }

                        try
                        {
                            string updateConfigFile;
                            // The saved update settings sit at the archive root or under
                            // ArchiveConfigDir inside it.
                            if (string.IsNullOrEmpty(ReloaderConstants.ReloaderParams.ArchiveConfigDir))
                            {
                                updateConfigFile = Path.Combine(
                                    ReloaderConstants.Archive, AppUpdateConstants.DefaultUpdateSettingsFileName);
                            }
                            else
                            {
                                updateConfigFile = Path.Combine(
                                    ReloaderConstants.Archive,
                                    Path.Combine(
                                        ReloaderConstants.ReloaderParams.ArchiveConfigDir,
                                        AppUpdateConstants.DefaultUpdateSettingsFileName));
                            }
                            File.Copy(updateConfigFile,
                                    ReloaderConstants.ReloaderParams.UpdateConfigFile,
                                    true);
                        }
                        catch (Exception ex)
                        {
                            Log(LocalizableResources.Не_удалось_восстановить_update_config_41 + ex.StackTrace);
                        }
                       
                        HandleForm?.Invoke(2, LocalizableResources._____Приложение_восстановлено__3f);
                        m_runCount++;
                        // Relaunching raises this handler again on the next failed exit, which is
                        // what m_runCount limits.
                        RunnerApplication(ReloaderConstants.ReloaderParams.AppInfo.ExecutablePath);//Рекурсия
                    }
                }
                catch (Exception ex)
                {
                    Log(LocalizableResources.Не_удалось_восстановить_из_бэкапа_a1, ex);
                    MessageBox.Show(LocalizableResources.Не_удалось_восстановить_из_бэкапа_a1, LocalizableResources.Восстановление_из_бэкапа_54, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// Copies every entry of fromPath into toPath; ScanDir lists folders before their contents,
        /// so each folder exists before its files arrive. Per-file failures are not reported, and
        /// the result is 'Error' only when something throws.
        /// </summary>
        public string CopyFile(string fromPath, string toPath, ArrayList arrayList,string operation, bool visible)
        {
            try
            {
                var list = ScanDir(fromPath, fromPath, true, false);
                foreach (var file in list)
                {                    
                    CopyOneFile(fromPath, toPath, file, true, false, "", out bool error);
                }

                return "";
            }
            catch (Exception ex)
            {
                Log($@"Reload_Error_CopyFile: Copy from {fromPath} to {toPath}",ex);
                return "Error";
            }
        }

        /// <summary>
        /// Копирование директории по указанному пути со всеми поддиректориями
        /// </summary>
        public void CopyDir(string fromPath, string toPath, bool visible)
        {
            // Mirrors fromPath into an emptied or newly created toPath; a missing source does
            // nothing.
            try
            {
                if (!Directory.Exists(fromPath)) return;
                if (!Directory.Exists(toPath))
                { Directory.CreateDirectory(toPath); }
                else
                { ClearDirectory(toPath); }

                try
                {
                    // Copies the whole tree; on failure files are copied one by one, using the
                    // relative names listed from ReloaderConstants.Archive rather than from
                    // fromPath.
                    FileSystem.CopyDirectory(fromPath, toPath);
                }
                catch
                {
                    var listAppFiles = ListAppFiles(ReloaderConstants.Archive);
                    foreach (var fileName in listAppFiles)
                    {
                        CopyOneFile(fromPath, toPath, fileName, true, visible, this.FILE_ADD, out bool error);
                    }
                }             
            }
            catch (Exception ex)
            {
                Log("Reload_Error_CopyDir", ex);
            }
        }

        /// <summary>
        /// Копирование или удаление файлов согласно переданным спискам.
        /// </summary>
        public string CopyDel(string fromPath, string toPath, List<UpdateItemInfo> listcopy, List<UpdateItemInfo> listdelete, bool visible)
        {
            // Deletes listdelete names in toPath before copying listcopy names from fromPath, so a
            // name in both ends up copied. Returns the concatenated error texts, empty when all
            // succeeded, or 'Error' when something throws.
            try
            {
                var driverr = new StringBuilder();

                foreach (var fileinfo in listdelete)
                {
                    driverr.Append(DeleteOneFile(
                        Path.Combine(toPath, fileinfo.RelativeName), 
                        false,
                        FILE_DELETE));
                }

                foreach (var fileinfo in listcopy)
                {
                    var driverroneerr = CopyOneFile(
                        fromPath,
                        toPath,
                        fileinfo.RelativeName,
                        true,
                        visible,
                        FILE_ADD,
                        out bool error);
                    driverr.Append(driverroneerr);
                }

                return driverr.ToString();
            }
            catch (Exception ex)
            {
                Log($@"Reload_Error_CopyDel: Copy from {fromPath} to {toPath}",ex);
                return "Error";
            }
        }

        /// <summary>
        /// Копирование файла по указанному пути 
        /// </summary>
        public string CopyOneFile(string fromPath, string toPath, string fileName, bool overwrite, bool visible, string fileStatus, out bool error)
        {
            // Copies fromPath\fileName to toPath\fileName and returns error text, empty on
            // success. A folder entry creates the target folder with the source attributes; a
            // missing source returns empty text. A failed copy over an existing target is retried
            // after resetting its attributes. Unless fileStatus is FILE_RECOVERY, access and busy
            // errors are thrown to the caller while other errors return text with error left true.
            error = false;
            // Empty names are skipped so blank list entries do nothing.
            if (fileName == "")
            {
                return "";
            }
            
            fromPath = Path.Combine(fromPath, fileName);
            toPath = Path.Combine(toPath, fileName);
            var driverr = "";
            var textFile = fileStatus;

            try
            {
                //Создание директории, определение атрибутов
                if (GetFileAttribute(fromPath) == FileAttribute.Directory)
                {                    
                    // ScanDir lists folders too, and creating them here keeps empty folders in the
                    // copy.
                    if (!Directory.Exists(toPath))
                    {
                        Log("Create folder " + toPath);
                        Directory.CreateDirectory(toPath);
                        var dirInfoOld = new DirectoryInfo(fromPath);
                        try
                        {
                            var dirInfoNew = new DirectoryInfo(toPath);
                            // Copying folder attributes is best effort; a failure leaves the new
                            // folder with default attributes.
                            dirInfoNew.Attributes = dirInfoOld.Attributes;
                        }
                        catch
                        {                           
                        }
                    }
                    return driverr;
                }

                if (!File.Exists(fromPath)) return driverr;

                //Копирование файла
                try
                {
                    //Директория может отсутствовать если она например пустая
                    var toDir = Path.GetDirectoryName(toPath);
                    // A file's folder is created here when its folder entry was not processed
                    // first.
                    if (!Directory.Exists(toDir))
                    {
                        Directory.CreateDirectory(toDir);
                        var dirInfoOld = new DirectoryInfo(Path.GetDirectoryName(fromPath));
                        try
                        {
                            var dirInfoNew = new DirectoryInfo(toDir);
                            dirInfoNew.Attributes = dirInfoOld.Attributes;
                        }
                        catch
                        {
                        }
                    }

                    if (File.Exists(toPath)) textFile = fileStatus;

                    Log($"{textFile} - {fileName}");
                    // File.Copy with overwrite false throws on an existing target, which sends it
                    // to the retry below.
                    File.Copy(fromPath, toPath, overwrite);
                    if (visible && EventCopyFile != null) EventCopyFile.Invoke($"{textFile} - {fileName}");
                }
                catch (Exception ex)
                {
                    error = true;
                    try
                    {
                        // Without a target file the original exception is rethrown into the typed
                        // handlers below, since resetting attributes cannot help.
                        if (!File.Exists(toPath)) throw ex;

                        // A read-only or otherwise protected target is set to Normal and the copy
                        // retried with overwrite.
                        File.SetAttributes(toPath, FileAttributes.Normal);
                        //Пытаемся скопировать еще раз
                        if (File.Exists(toPath)) textFile = fileStatus;
                        Log($"{textFile} - {fileName}");
                        File.Copy(fromPath, toPath, true);
                        error = false;
                        if (visible && EventCopyFile != null) EventCopyFile.Invoke($"{textFile} - {fileName}");
                    }
                    catch (UnauthorizedAccessException uoexception)
                    {
                        // During recovery failures are silent, and error stays true so loops can
                        // still stop.
                        if (fileStatus == this.FILE_RECOVERY) return "";
                        EventCopyFile?.Invoke(string.Format("{0} - {1}", FILE_NOT_ACCESS, fileName));
                        Log(string.Format("Error copy {0} to {1}.{3}{2}{3}{4}",
                            fromPath,
                            toPath,
                            uoexception.GetType(),
                            Environment.NewLine,
                            uoexception.GetExceptionStackTrace()));
                        // This exception leaves through the outer catch, which logs it and throws
                        // again to the caller.
                        throw new Exception("Отказано в доступе по пути " + toPath);
                    }
                    catch (System.IO.IOException iexception)
                    {
                        if (fileStatus == this.FILE_RECOVERY) return "";
                        Log(string.Format("Error copy {0} to {1}.{3}{2}{3}{4}",
                            fromPath,
                            toPath,
                            iexception.GetType(),
                            Environment.NewLine,
                            iexception.GetExceptionStackTrace()));
                        EventCopyFile?.Invoke(string.Format("{0} - {1}", FILE_BUSY, fileName));
                        throw new Exception("Файл " + toPath + " занят.");
                    }
                    catch (Exception e)
                    {
                        if (fileStatus == this.FILE_RECOVERY) return "";
                        EventCopyFile?.Invoke(string.Format("{0} - {1}", string.Format(FILE_UNKNOWN_ERROR_FORMAT, e.GetType()), fileName));
                        Log(string.Format("Error copy {0} to {1}.{3}{2}{3}{4}",
                                fromPath,
                                toPath,
                                e.GetType(),
                                Environment.NewLine,
                                e.GetExceptionStackTrace()));
                        // Unlike access and busy errors, other failures come back as text.
                        driverr = $"{string.Format(FILE_UNKNOWN_ERROR_FORMAT, e.GetType())} - {fileName}";
                        return driverr;
                    }
                }
            }
            catch (Exception ex)
            {
                error = true;
                Log($@"Reload_Error_CopyOneFile: Copy {fromPath} to {toPath}.{Environment.NewLine}{ex.GetType()}{Environment.NewLine}{ex.GetExceptionStackTrace()}");
                throw new Exception(ex.Message);
            }

            return driverr;
        }

        /// <summary>
        /// Удаление переданного файла/директории по указанному пути
        /// </summary>
        public string DeleteOneFile(string file, bool visible, string textDel)
        {
            // Deletes a file, or a folder through DeleteDir, and returns 'status - path' text on
            // failure, empty otherwise; a missing file counts as success. Deletion errors are
            // returned, not thrown.
            var driverr = "";
            if (GetFileAttribute(file) == FileAttribute.Directory) return DeleteDir(file, visible);

            try
            {
                if (File.Exists(file)) File.Delete(file); else return "";
                if (visible && EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", textDel, Path.GetFileName(file)));
            }
            catch
            {
                try
                {
                    // Retry after clearing attributes such as read-only; if AdminTools.GetFile
                    // then finds nothing in the parent folder, that folder is removed too.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                    if (visible && EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", textDel, Path.GetFileName(file)));
                    var getfile = AdminTools.GetFile(Path.GetDirectoryName(file), false);
                    if (getfile.Count == 0) 
                        DeleteDir(Path.GetDirectoryName(file), false);
                }
                catch (UnauthorizedAccessException uaexception)
                {
                    if (EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", FILE_NOT_ACCESS, Path.GetFileName(file)));
                    driverr = $"{FILE_NOT_ACCESS} - {file}";
                    Log(string.Format(LocalizableResources._0__Невозможно_удалить____1__fd, file, uaexception.Message));
                }
                catch (System.IO.IOException ioexception)
                {
                    if (EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", FILE_BUSY, Path.GetFileName(file)));
                    driverr = $"{FILE_BUSY} - {file}";
                    Log(string.Format(LocalizableResources._0__Невозможно_удалить____1__fd, file, ioexception.Message));
                }
                catch (Exception e)
                {
                    if (EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", string.Format(FILE_UNKNOWN_ERROR_FORMAT, e.GetType()), Path.GetFileName(file)));
                    driverr = $"{string.Format(FILE_UNKNOWN_ERROR_FORMAT, e.GetType())} - {file}";
                    Log(string.Format(LocalizableResources._0__Невозможно_удалить____1__fd, file, e.Message));
                }
            }

            return driverr;
        }

        /// <summary>
        /// Deletes a file when present; failures are logged and never reported to the caller.
        /// </summary>
        private void DeleteFile(string file)
        {
            try
            {
                if (File.Exists(file)) File.Delete(file);               
            }
            catch(Exception ex)
            {
                Log(string.Format(LocalizableResources._0__Невозможно_удалить____1__fd, file, ex.Message));
            }
        }

        /// <summary>
        /// Удаление переданной директории по указанному пути вместе с содержимым
        /// </summary>
        private string DeleteDir(string dir, bool visible)
        {
            // Deletes a folder and returns busy text when it cannot; a path that is not a folder
            // returns empty text. The first non-recursive delete succeeds only on an empty folder;
            // otherwise attributes are reset and the folder is deleted recursively.
            var driverr = "";
            try
            {
                if (GetFileAttribute(dir) == FileAttribute.Directory)
                {
                    try
                    {
                        if (Directory.Exists(dir)) Directory.Delete(dir);
                        if (visible && EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", FILE_DELETE, Path.GetFileName(dir)));
                    }
                    catch
                    {
                        try
                        {
                            File.SetAttributes(dir, FileAttributes.Normal);
                            Directory.Delete(dir, true);
                            if (visible && EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", FILE_DELETE, Path.GetFileName(dir)));
                        }
                        catch
                        {
                            if (visible && EventCopyFile != null) EventCopyFile.Invoke(string.Format("{0} - {1}", FILE_BUSY, Path.GetFileName(dir)));
                            driverr = $"{FILE_BUSY} - {dir}";
                        }
                    }
                }

                return driverr;
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_удалении_директории_20, ex);
                return driverr;
            }
        }

        /// <summary>
        /// Очистка директории. Если директория отсутствует, она создается.
        /// </summary>
        public void ClearDirectory(string folder)
        {
            // Leaves folder existing and empty: it is created when missing, otherwise deleted
            // recursively and recreated. If that fails the files are deleted one by one after
            // resetting attributes and the recursive delete is tried again; all failures are only
            // logged.
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);                    
                    
                }
                else
                {
                    try
                    {
                        Directory.Delete(folder, true);
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception exx)
                    {
                        Log(string.Format(LocalizableResources.Не_удалось_удалить_директорию__0__40, folder), exx);
                        // ScanDir with onlyName false yields full paths for File.Delete.
                        foreach (var f in ScanDir(folder, folder, false, false))
                        {
                            try
                            {
                                File.SetAttributes(f, FileAttributes.Normal);
                                File.Delete(f);
                            }
                            catch (Exception ex)
                            {
                                Log(string.Format("{1} {0}", m_errorparam, LocalizableResources.Ошибка_при_очистки_директории_72), ex);
                            }
                        }

                        try
                        {
                            Directory.Delete(folder, true);
                            Directory.CreateDirectory(folder);
                        }
                        catch (Exception exx2)
                        {
                            Log(string.Format(LocalizableResources.Не_удалось_удалить_директорию__0__40, folder), exx2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_очистки_директории_72, ex);
            }
        }

        /// <summary>
        /// Очистка директории без логгирования
        /// </summary>
        /// <param name="folder"></param>
        public void ClearDirectoryNotLog(string folder)
        {
            // Same steps as ClearDirectory, with every failure ignored.
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                   
                }
                else
                {
                    try
                    {
                        Directory.Delete(folder, true);
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception)
                    {
                        //Не вышло и ладно
                       
                        foreach (var f in ScanDir(folder, folder, false, false))
                        {
                            try
                            {
                                File.SetAttributes(f, FileAttributes.Normal);
                                File.Delete(f);
                            }
                            catch (Exception)
                            {
                                //Не вышло и ладно
                                
                            }
                        }

                        try
                        {
                            Directory.Delete(folder, true);
                            Directory.CreateDirectory(folder);
                        }
                        catch (Exception)
                        {
                            //Не вышло и ладно
                            
                        }
                    }
                }
            }
            catch 
            {
                //Не вышло и ладно
               
            }
        }

        /// <summary>
        /// Сравнение версий
        /// </summary>
        /// <param name="version1">Первая версия, для сравнения</param>
        /// <param name="version2">Вторая версия, для сравнения</param>
        /// <returns>
        /// 0 - Версии равны.
        /// 1 - Первая версия выше.
        /// -1 - вторая версия выше.
        /// </returns>
        public static int CompareVersion(Version version1, Version version2)
        {
            // Orders versions ascending for List.Sort, with null before any version and two nulls
            // equal.
            try
            {
                if (version1 == null)
                {
                    if (version2 == null) return 0;
                    return -1;
                }
                if (version2 == null) return 1; //не указана вторая версия

                //1 - Первая версия выше.
                //-1 - вторая версия выше.
                //0 - версии равны.
                return version1.CompareTo(version2);
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_сортировки_версий_63, ex);
                return 0;
            }
        }

        /// <summary>
        /// Сравнение списков
        /// </summary>
        /// <param name="source">Начальный список</param>
        /// <param name="desc">Конечный список</param>
        /// <returns>Начальный список без элементов, входящих в конечный список</returns>
        public static List<string> CompareLists(List<string> source, List<string> desc)
        {
            // Except is ordinal and set-based, so duplicates collapse: source [a, a, b] minus [b]
            // gives [a].
            return source.Except(desc).ToList();
        }

        public static List<string> CompareLists(ArrayList source, ArrayList desc)
        {
            // Unlike the List overload, returns items of desc missing from source, comparing in
            // lower case. Both lists are lowercased in place, so callers see changed contents.
            // Example: source [A, b] and desc [a, C] give [c].
            var retlist = new List<string>();
            try
            {
                for (int ii = 0; ii < source.Count; ii++)
                {
                    source[ii] = source[ii].ToString().ToLower();
                }
                for (int ii = 0; ii < desc.Count; ii++)
                {
                    desc[ii] = desc[ii].ToString().ToLower();
                }
                foreach (string s in desc)
                {
                    if (source.IndexOf(s) == -1) retlist.Add(s);
                }
                return retlist;
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_сравнении_массивов__76, ex);
                return retlist;
            }
        }

        public List<UpdateItemInfo> CompareList(List<UpdateItemInfo> listadd, List<UpdateItemInfo> listdel)
        {
            // Removes from listdel, in place, each entry whose RelativeName matches one in
            // listadd, ignoring case; each listadd entry cancels at most one listdel entry. The
            // same listdel instance is returned. Example: listadd {A.dll} with listdel {a.dll,
            // b.dll} leaves {b.dll}.
            try
            {

                // A de-duplicated copy of listadd, so removals below leave the caller's list
                // untouched.
                var newlistdel = listadd.Except(new List<UpdateItemInfo>()).ToList();

                for (int ii = 0; ii < listdel.Count; ii++)
                {
                    bool flagdel = false;
                    for (int jj = 0; jj < newlistdel.Count; jj++)
                    {
                        if (listdel[ii].RelativeName.ToLower() == newlistdel[jj].RelativeName.ToLower())
                        {
                            newlistdel.RemoveAt(jj--);
                            flagdel = true;
                            break;
                        }
                    }
                    if (flagdel)
                    {
                        // ii-- keeps the index on the element that moved into the removed slot.
                        listdel.RemoveAt(ii--);
                    }
                }

                return listdel;
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_сравнении_List_UpdateItemInfo__1f, ex);
                return listdel;
            }

        }

        /// <summary>
        /// Выдает путь архива для отката
        /// </summary>
        /// <param name="namebase">версия приложения</param>
        /// <param name="patharchive">Путь к архиву</param>
        /// <returns>путь к архиву для действий</returns>
        public static string GetArchivePathRollBack(string namebase, string patharchive)
        {
            // Returns the newest non-empty archive folder whose name starts with namebase, or an
            // empty string after a warning box. Folder names must parse as versions; a name that
            // does not, or two names parsing to the same version, end in the catch with an empty
            // result.
            string retpath = "";
            try
            {                
                //Версии из папки archive, которые подходят по маске
                List<Version> LVersion = new List<Version>();
                Hashtable HTable = new Hashtable();
                
                var masksearch = namebase + "*";
                var pathnames = Directory.GetDirectories(patharchive, masksearch);
                foreach (var fullpathName in pathnames)
                {
                    var namefile = fullpathName.Replace(patharchive + Path.DirectorySeparatorChar, "");
                    var version = new Version(namefile);

                    int index = LVersion.FindIndex(v => version > v);
                    if (index < 0) index = LVersion.Count;
                    LVersion.Insert(index, version);
                    HTable.Add(version, namefile);
                }
                foreach (var item in LVersion)
                {                    
                    var nameDirectory = HTable[item].ToString();
                    // Only files directly in the folder count; a folder holding just subfolders is
                    // skipped as empty.
                    if (System.IO.Directory.GetFiles(Path.Combine(patharchive, nameDirectory)).Length == 0) continue; //Пустой архив

                    retpath = Path.Combine(patharchive, nameDirectory);
                    break;
                }

                if (string.IsNullOrEmpty(retpath))
                {
                    MessageBox.Show(
                      LocalizableResources.Откат_не_возможен__Отсутствуют_архивные_версии__a6,
                      LocalizableResources.Откат_приложения_ea,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning);
                    return retpath;
                }
                
                return retpath; 
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_получении_пути_к_последней_архивной_версии_для_текущей_версии_базы_43, ex);
                return retpath;
            }
        }

        /// <summary>
        /// Получает лист файлов из папки
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="basedir">Базовая директория для получения относительных имен</param>
        /// <param name="onlyName"></param>
        /// <param name="addparentdir"></param>
        public List<string> ScanDir(string dir, string basedir, bool onlyName, bool addparentdir)
        {
            // Lists files and folders under dir recursively, each folder before its contents; with
            // onlyName the basedir prefix plus separator is removed, case-sensitively. Any
            // failure, including one in a nested folder, makes this call return null.
            try
            {
                var ret = new List<string>();

                foreach (var file in System.IO.Directory.GetFileSystemEntries(dir, "*.*"))
                {
                    if (GetFileAttribute(file) == FileAttribute.Directory)
                    {
                        ret.Add(onlyName ? file.Replace(basedir + Path.DirectorySeparatorChar, "") : file);
                        ret.AddRange(ScanDir(file, basedir, onlyName, true));
                    }
                    else
                    {                        
                        ret.Add(onlyName ? file.Replace(basedir + Path.DirectorySeparatorChar, "") : file);
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                Log(LocalizableResources.Ошибка_при_сканировании_директории_a0, ex);
                return null;
            }

        }
       
        /// <summary>
        /// Обновляем системный трей: проводим курсором по области трея, затем возвращаем его на место
        /// </summary>
        public void RefreshTray()
        {
            // Sweeps the pointer over the bottom-right area of the primary screen, 140 by 50
            // pixels, in 10-pixel steps, 14 points per row over 5 rows, then puts it back; errors
            // are ignored.
            try
            {
                int curpositionX = Cursor.Position.X;
                int curpositionY = Cursor.Position.Y;

                int sizescreenVert = Screen.PrimaryScreen.Bounds.Height;
                int sizescreenHoriz = Screen.PrimaryScreen.Bounds.Width;

                int currentpoint1 = sizescreenHoriz - 140;
                int currentpoint2 = sizescreenVert - 50;
                while (currentpoint2 < sizescreenVert)
                {
                    while (currentpoint1 < sizescreenHoriz)
                    {
                        Cursor.Position = new Point(currentpoint1, currentpoint2);
                        currentpoint1 = currentpoint1 + 10;
                    }
                    // The inner loop ends exactly at the screen width, so subtracting 140 returns
                    // to the start of the row.
                    currentpoint1 = currentpoint1 - 140;
                    currentpoint2 = currentpoint2 + 10;
                }
                Cursor.Position = new Point(curpositionX, curpositionY);
            }
            catch
            {               
            }
        }

        public static void RegistrationDll()
        {
            // Runs the registration file from the application folder, only when the update temp
            // folder contained one as well, and waits for it to finish. Failures are logged and
            // shown in a message box.
            try
            {
                var regbats = Directory.GetFiles(ReloaderConstants.AppPathUpdateTemp, AppUpdateConstants.RegDllFileName);
                if (regbats.Length == 0) return;
                regbats = Directory.GetFiles(ReloaderConstants.ReloaderParams.AppInfo.AppPath, AppUpdateConstants.RegDllFileName);
                if (regbats.Length == 0) return;

                var procReg = new Process
                {
                    StartInfo =
                    {
                        FileName = regbats[0],
                        WorkingDirectory = Path.GetDirectoryName(regbats[0])
                    },
                    EnableRaisingEvents = true
                };

                // EnableRaisingEvents lets the exit handler log a non-zero exit code.
                procReg.Exited += proc_regdll_Exited; //Подписка на вывод кода ошибки
                procReg.Start();
                procReg.WaitForExit();
            }
            catch (Exception ex)
            {
                Log($"{LocalizableResources.Ошибка_при_регистрации_библиотек__2c} {m_errorparam}" , ex);
                System.Windows.Forms.MessageBox.Show(LocalizableResources.Ошибка_при_регистрации_библиотек__2c, LocalizableResources.Ошибка_72, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Обработчик выхода из процесса регистрации файлов. Пишем в лог невозможность зарег. библиотек
        /// </summary>
        private static void proc_regdll_Exited(object sender, EventArgs e)
        {
            // Only a non-zero exit code is logged; the update carries on either way.
            if (((Process)sender).ExitCode != 0)
            {
                try
                {
                    Log(string.Format(LocalizableResources.Ошибка__0__при_закрытии__regdll_bat___ab, ((Process)sender).ExitCode));
                }
                catch (Exception ex)
                {
                    Log(LocalizableResources.Ошибка_обработчика_завершения_процеса__ea + " " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Both overloads write through Logger without a null check.
        /// </summary>
        public static void Log(string text, Exception ex)
        {
            Logger.WriteEntry($@"{text}: {ex}");

        }
        public static void Log(string text)
        {
            Logger.WriteEntry(text);
        }        

        #region ListAppFiles
        /// <summary>
        /// Получает список файлов из директории приложения
        /// </summary>
        /// <param name="folder">путь к папке</param>
        /// <returns></returns>
        private List<string> ListAppFiles(string folder)
        {
            // Returns relative names of all files under folder. One trailing separator is trimmed
            // first so prefix stripping matches: C:\App\ becomes C:\App, and C:\App\sub\a.dll then
            // gives sub\a.dll.
            var fileslist = new List<string>();

            if (folder.LastIndexOf(Path.DirectorySeparatorChar) == folder.Length - 1)
                folder = folder.Remove(folder.Length - 1);

            GetFilesDir(fileslist, folder, folder);

            return fileslist;
        }

        /// <summary>
        /// Рекурсивная процедура получения списка файлов в директории
        /// </summary>
        /// <param name="list">список файлов</param>
        /// <param name="folder">корневая папка</param>
        /// <param name="currentFolder">обрабатываемая папка</param>
        private void GetFilesDir(List<string> list, string folder, string currentFolder)
        {
            // Recurses into normal and hidden folders and adds only files, skipping any path
            // containing ListAppFiles.exe in any letter case.
            var items = System.IO.Directory.GetFileSystemEntries(currentFolder);
            foreach (var item in items)
            {
                if (GetFileAttribute(item) == FileAttribute.HiddenDirectory || GetFileAttribute(item) == FileAttribute.Directory)
                {
                    GetFilesDir(list, folder, item);
                }

                if (
                    item.IndexOf("ListAppFiles.exe", StringComparison.OrdinalIgnoreCase) > -1
                    || GetFileAttribute(item) == FileAttribute.HiddenDirectory || GetFileAttribute(item) == FileAttribute.Directory
                   ) continue;

                {
                    var path = item.Replace(folder + Path.DirectorySeparatorChar, "");//имя файла
                    list.Add(path);
                }
            }
        }


        /// <summary>
        /// Определяет тип файла(как папка и т.д.)
        /// </summary>
        /// <param name="file">путь к имени файла</param>
        /// <returns>тип файла</returns>
        public static FileAttribute GetFileAttribute(string file)
        {
            // Classifies by exact attribute combination: a folder whose only other flags are
            // Archive, Compressed or NotContentIndexed counts as Directory, and with Hidden added
            // as HiddenDirectory. Any other combination, such as a read-only folder, returns File.
            var info = new FileInfo(file);
            switch (info.Attributes)
            {
                case FileAttributes.Directory:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.Archive:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.Compressed:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.NotContentIndexed:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.Archive | FileAttributes.Compressed:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.Archive | FileAttributes.NotContentIndexed:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.Compressed | FileAttributes.NotContentIndexed:
                    return FileAttribute.Directory;
                case FileAttributes.Directory | FileAttributes.Archive | FileAttributes.Compressed | FileAttributes.NotContentIndexed:
                    return FileAttribute.Directory;
                //скрытая папка
                case FileAttributes.Hidden | FileAttributes.Directory:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.Archive:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.Compressed:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.NotContentIndexed:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.Archive | FileAttributes.Compressed:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.Archive | FileAttributes.NotContentIndexed:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.Compressed | FileAttributes.NotContentIndexed:
                    return FileAttribute.HiddenDirectory;
                case FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.Archive | FileAttributes.Compressed | FileAttributes.NotContentIndexed:
                    return FileAttribute.HiddenDirectory;
                default:
                    return FileAttribute.File;
            }
        }

        #endregion

        /// <summary>
        /// Если обновляем Framewrok не 4.7.2 - проверить актуальность файлов .dll
        /// </summary>
        /// <returns>Если необходимо просить обновить Framework к 4.7.2 - true</returns>
        private bool CheckDlls472()
        {
            /*
             В случае, если Framework уже обновлен - переходим к обновлению приложения
             */
            if (AppInfo.IsFramework472()) return false;

            // Returns true, after telling the user, when the downloaded executable targets .NET
            // Framework 4.7.2 or later while that framework is missing; Start then relaunches the
            // old version. A missing or unreadable executable, or one targeting an older
            // framework, returns false and lets the update go on.
            var executable = Path.Combine(
                                    ReloaderConstants.ReloaderParams.UpdateFilesDir,
                                    ReloaderConstants.ReloaderParams.AppInfo.ExecutableFileName); //обновленный .exe
            if (!File.Exists(executable)) return false;

            TargetFrameworkAttribute targetFrameworkAttribute = null;
            try
            {
                // Reads the target framework without running code from the file; a missing
                // attribute makes First throw, which also returns false.
                var attributeData = CustomAttributeData
                    .GetCustomAttributes(Assembly.ReflectionOnlyLoadFrom(executable))
                    .First(a => a.AttributeType.FullName == typeof(TargetFrameworkAttribute).FullName);
                targetFrameworkAttribute = new TargetFrameworkAttribute((string)attributeData.ConstructorArguments[0].Value);
            }
            catch (Exception)
            {
                // Некорректный .exe
                return false;
            }

            if(targetFrameworkAttribute == null)
            {
                Log(LocalizableResources.Не_удалось_определить_версию_framework_файла__1d + executable);
                return true;
            }

            Version exefrmwvrs;
            try
            {
                // Example: '.NETFramework,Version=v4.7.2' becomes version 4.7.2.
                exefrmwvrs = new Version(targetFrameworkAttribute.FrameworkName.Replace(".NETFramework,Version=v", ""));
            }
            catch(Exception)
            {
                Log(LocalizableResources.Не_удалось_определить_версию_framework_файла__1d + targetFrameworkAttribute.FrameworkName);
                return true;
            }

            /*
                Если исполняемый файл собран на версии < 4.7.2 - не требуется проверять версию Framework
            */
            if (exefrmwvrs < new Version("4.7.2")) return false;

            var os = Environment.OSVersion;
            // On Windows NT older than 6.1 the message names the system.
            if (os.Platform == PlatformID.Win32NT && os.Version < new Version("6.1"))
            {
                /*
                    Определить и вывести параметр ProductName, если это невозможно - параметр VersionString
                    Далее прерываем выполнение.
                */
                string productName = GetProductName();
                if(string.IsNullOrEmpty(productName)) productName = Environment.OSVersion.VersionString;

                MessageBox.Show(string.Format(LocalizableResources.Для_завершения_обновления_необходимо_установить_версию__NET_Framework_4_7_2__Обратитесь_к_администратору__04, productName),
                        LocalizableResources.Обновление_81,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                return true;
            }

            MessageBox.Show($"{LocalizableResources.Для_завершения_обновления_необходимо_установить_версию__NET_Framework_4_7_2__Обратитесь_к_администратору__04}",
                        LocalizableResources.Обновление_81,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            return true;
        }

        private string GetProductName()
        {
            // Reads ProductName from the Windows NT CurrentVersion registry key; the result is
            // null off NT, when the key or value is missing, or when reading fails.
            string productName = null;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                try
                {
                    using (RegistryKey windowsNtCurrentVersion = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion"))
                    {
                        if (windowsNtCurrentVersion != null)
                        {
                            productName = windowsNtCurrentVersion.GetValue("ProductName") as string;
                        }
                    }
                }
                catch { }
            }
            return productName;
        }
        #endregion

        /// <summary>
        /// Проверяет, если в файле updateDescription появились новые файлы(или удалился .dll файл и, как следствие, есть ошибка старта приложения: вызвало badimageformatexception).
        /// вычисляет файлы на удаление
        /// </summary>
        /// <returns></returns>
        private List<string> CheckUpdateDescription()
        {
            // Finds application binaries the update description does not list, so AssembleApp
            // backs them up and deletes them. Only .dll and .exe files at the root and in
            // top-level folders named in the description are candidates, and matching against
            // listed names ignores case. A missing description yields an empty list.
            List<string> commonExist = new List<string>(); //Файлы updateDescription
            List<string> outList = new List<string>(); //Выводной список
            List<string> firstLevelDir = new List<string>(); //Папки корневого каталога

            try
            {
                string updateDescription = Path.Combine(ReloaderConstants.ReloaderParams.UpdateFilesDir, AppUpdateConstants.UpdateDescriptionFileName);  //UpdateDescription

                if (!File.Exists(updateDescription)) return commonExist;

                foreach (var str in File.ReadAllLines(updateDescription))
                {
                    // Lines are read as text, not parsed: a line "RelativeName": "Sub\\a.dll",
                    // becomes Sub\a.dll once the key, quotes and commas are removed and doubled
                    // backslashes turned into the separator.
                    if (str.EndsWith(".dll\",") || str.EndsWith(".exe\","))
                    {
                        var str2 = str.Replace("\"RelativeName\":", "");
                        var str3 = str2.Replace("\\\\", Path.DirectorySeparatorChar.ToString()).Replace(",", "").Replace("\"", "").Trim(); //путь из UpdateDescription
                        int levelpos = str3.IndexOf(Path.DirectorySeparatorChar);
                        if (levelpos > 0)
                        {
                            string firstpath = str3.Substring(0, levelpos);
                            if (!firstLevelDir.Contains(firstpath)) firstLevelDir.Add(firstpath);
                        }
                        commonExist.Add(str3);
                    }
                }

                // Relative paths of every .dll and .exe under the application folder; Union also
                // drops duplicates.
                var allFiles = Directory.GetFiles(ReloaderConstants.ReloaderParams.AppInfo.AppPath, "*.dll", System.IO.SearchOption.AllDirectories).Union(
                               System.IO.Directory.GetFiles(ReloaderConstants.ReloaderParams.AppInfo.AppPath, "*.exe", System.IO.SearchOption.AllDirectories)).
                               Select(f => f.Replace(ReloaderConstants.ReloaderParams.AppInfo.AppPath + Path.DirectorySeparatorChar, "")).ToList(); //базовые пути всех файлов
                foreach (var str5 in allFiles)
                {
                    if (!firstLevelDir.Contains(str5))
                    {
                        int levelpos2 = str5.IndexOf(Path.DirectorySeparatorChar);
                        // Files inside a top-level folder the description never mentions are left
                        // alone.
                        if (levelpos2 > 0)
                        {
                            string firstpath2 = str5.Substring(0, levelpos2);
                            if (!firstLevelDir.Contains(firstpath2)) continue;
                        }

                        outList.Add(str5);
                    }
                }

                // Names listed in the description are removed ignoring case, leaving only unlisted
                // binaries.
                return outList.Except(commonExist, StringComparer.OrdinalIgnoreCase).ToList();

            }

            catch (Exception ex)
            {
                // A failure means nothing extra gets deleted.
                Log("Ошибка при вычислении удаляемых файлов.", ex);
                return new List<string>();
            }
        }
        #endregion
    }
}
