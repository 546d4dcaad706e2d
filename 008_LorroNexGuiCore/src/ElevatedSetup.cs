using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;

namespace LorroNex.Gui.Core;

/// <summary>
/// First-run elevated maintenance. Registers the two silent schtasks the normal-user GUI
/// needs to self-heal the service, AND optionally restarts the service in the same elevated
/// session (so an upgrade's new binaries get loaded without a second consent prompt).
///
/// <para>
/// Two silent triggers, each with its own helper script under ProgramData:
/// </para>
/// <list type="bullet">
/// <item><c>LorroNex Silent Start</c> → <c>wscript.exe //B start-service.vbs</c> → <c>sc.exe start</c> (hidden, fire-and-forget).</item>
/// <item><c>LorroNex Silent Restart</c> → <c>powershell.exe -WindowStyle Hidden -File restart-service.ps1</c> → <c>sc.exe stop</c>,
///       wait for STOPPED, kill any leftover <c>lorronex-service</c> process,
///       <c>sc.exe start</c>, wait for RUNNING (waiting because the old process may still be
///       draining for a few seconds — the GUI reconnects too fast otherwise and races the dying service).</item>
/// </list>
/// <para>
/// Both run under SYSTEM and are run-able by any Authenticated-User (the GUI) via
/// schtasks /Run.
/// </para>
/// <para>
/// Invoked with <c>--elevated-service-setup</c> (task setup only), or with the additional
/// <c>--restart-service</c> flag (runs the setup AND restarts the service synchronously).
/// Restricts the shared ProgramData\LorroNex directory to Administrators/SYSTEM (full
/// control) + Authenticated Users read-only so the unprivileged GUI can read — never
/// write — what gets launched.
/// </para>
/// </summary>
internal static class ElevatedSetup
{
    public const string SetupArg = "--elevated-service-setup";
    public const string RestartArg = "--restart-service";

    private const string ServiceName = "LorroNex Service";
    private const string StartTaskName = "LorroNex Silent Start";
    private const string RestartTaskName = "LorroNex Silent Restart";

    private const int ExitOk = 0;
    private const int ExitSetupFailed = 2;
    private const int ExitRestartFailed = 3;

    private static readonly string ProgramDataDir = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
        "LorroNex");

    public static bool HasArg(string[] args, string arg)
    {
        foreach (var a in args)
            if (string.Equals(a, arg, StringComparison.OrdinalIgnoreCase))
                return true;
        return false;
    }

    public static int Run(string[] args)
    {
        // Off Windows this returns the same code as a setup failure.
        if (!OperatingSystem.IsWindows())
            return ExitSetupFailed;

        try
        {
            SetupTasks();
        }
        catch (Exception ex)
        {
            Log("task setup FAILED: " + ex);
            return ExitSetupFailed; // a fresh install with no tasks can't silent-start
        }

        // The restart only runs after task setup has succeeded. Without the flag, a successful
        // setup returns 0.
        if (!HasArg(args, RestartArg))
            return ExitOk;

        try
        {
            if (!RestartService())
            {
                Log("service restart timed out");
                return ExitRestartFailed;
            }
            Log("service restart completed");
            return ExitOk;
        }
        catch (Exception ex)
        {
            Log("service restart FAILED: " + ex);
            return ExitRestartFailed; // distinct from "tasks setup failed"
        }
    }

    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    private static void SetupTasks()
    {
        // CreateDirectory does nothing if the folder already exists. Log writes go into this
        // folder, so they are lost if it can't be created.
        Directory.CreateDirectory(ProgramDataDir);
        // The directory is locked before the scripts are written, so the scripts are created under
        // the read-only rule for Authenticated Users.
        RestrictDirToAdminsAndSystem();

        // 1) Silent start: sc.exe start is a no-op if the service is already starting/running.
        const string startVbs =
            "CreateObject(\"WScript.Shell\").Run \"sc.exe start \\\"LorroNex Service\\\"\", 0, True";
        // Run's 0 hides the sc.exe window, and True makes the script wait until sc.exe returns.
        var startVbsPath = Path.Combine(ProgramDataDir, "start-service.vbs");
        WriteScriptLocked(startVbsPath, startVbs);

        // 2) Silent restart: stop, WAIT for STOPPED (up to 30s), kill any leftover
        //    lorronex-service process the SCM lost track of, start, WAIT for
        //    RUNNING (30s). Both waits are essential: without them, the new binaries
        //    don't load until the start races the still-dying instance.
        const string restartPs1 =
            "sc.exe stop 'LorroNex Service' | Out-Null\r\n" +
            "foreach ($i in 0..60) {\r\n" +
            "    if ((Get-Service -Name 'LorroNex Service' -ErrorAction SilentlyContinue).Status -eq 'Stopped') { break }\r\n" +
            "    Start-Sleep -Milliseconds 500\r\n" +
            "}\r\n" +
            "Get-Process -Name 'lorronex-service' -ErrorAction SilentlyContinue | Stop-Process -Force -ErrorAction SilentlyContinue\r\n" +
            "Start-Sleep -Milliseconds 500\r\n" +
            "sc.exe start 'LorroNex Service' | Out-Null\r\n" +
            "foreach ($i in 0..60) {\r\n" +
            "    if ((Get-Service -Name 'LorroNex Service' -ErrorAction SilentlyContinue).Status -eq 'Running') { break }\r\n" +
            "    Start-Sleep -Milliseconds 500\r\n" +
            "}\r\n";
        // Each 0..60 loop in the script makes 61 polls at 500 ms apart, so each wait lasts about
        // 30.5 s at most.
        var restartPs1Path = Path.Combine(ProgramDataDir, "restart-service.ps1");
        WriteScriptLocked(restartPs1Path, restartPs1);

        // /F replaces a task of the same name, so running setup again re-registers it. The ONCE
        // 00:00 trigger is there only because /Create needs a schedule; the task is started on
        // demand with /Run.
        RunHidden("schtasks.exe",
            $"/Create /F /TN \"{StartTaskName}\" /TR \"wscript.exe //B \\\"{startVbsPath}\\\"\" /SC ONCE /ST 00:00 /RU \"NT AUTHORITY\\SYSTEM\"");

        RunHidden("schtasks.exe",
            $"/Create /F /TN \"{RestartTaskName}\" /TR \"powershell.exe -NoProfile -ExecutionPolicy Bypass -WindowStyle Hidden -File \\\"{restartPs1Path}\\\"\" /SC ONCE /ST 00:00 /RU \"NT AUTHORITY\\SYSTEM\"");

        // Service failure auto-recovery: restart on first failure after 5s, then 15s, then
        // 60s; reset the failure count after 1 day of healthy uptime.
        try
        {
            // reset= is in seconds (86400 s = 1 day); the restart delays are in milliseconds (5000
            // = 5 s, 15000 = 15 s, 60000 = 60 s).
            RunHidden("sc.exe", $"failure \"{ServiceName}\" reset= 86400 actions= restart/5000/restart/15000/restart/60000");
            Log("sc failure configured");
        }
        catch (Exception ex)
        {
            // Non-fatal: the tasks are already registered.
            Log("sc failure failed: " + ex.Message);
        }

        // Broaden the tasks' DACL so non-elevated callers (the GUI) can run them via
        // schtasks /Run. RU SYSTEM tasks reject runs from non-elevated principals with
        // "Access is denied" unless we explicitly grant Authenticated Users Execute.
        // We only add the one ACE — existing SYSTEM/Admins rights stay intact.
        try
        {
            // Both grants share one try, so a failure on the start task skips the restart task.
            GrantUsersExecute(StartTaskName);
            GrantUsersExecute(RestartTaskName);
        }
        catch (Exception ex)
        {
            // Non-fatal: a silent /Run may then fall back to a UAC prompt.
            Log("grant task SD failed (silent /Run may fall back to UAC): " + ex.Message);
        }

        Log("silent start/restart tasks registered");
    }

    /// <summary>
    /// Lock ProgramDataDir down so non-admin users can READ but not WRITE.
    /// Why: the tasks run as SYSTEM; if an unprivileged user could overwrite
    /// start-service.vbs / restart-service.ps1, a normal-user process could get its own
    /// script executed as SYSTEM. So Authenticated Users get read/execute only.
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    private static void RestrictDirToAdminsAndSystem()
    {
        var dir = new DirectoryInfo(ProgramDataDir);
        var sec = dir.GetAccessControl();

        // Reset ACL from scratch — take it out of the inherit-from-parent pattern (CommonApp's
        // default grants Users write access, which is what we need to lock out).
        sec.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);

        var systemSid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
        var adminsSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
        var usersSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);

        // Administrators own the folder, so whoever created it first keeps no owner rights to
        // rewrite the DACL.
        sec.SetOwner(adminsSid);

        // ContainerInherit plus ObjectInherit carries these three ACEs down to the scripts, the
        // log and any subfolder.
        sec.AddAccessRule(new FileSystemAccessRule(
            systemSid,
            FileSystemRights.FullControl,
            inheritanceFlags: InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
            propagationFlags: PropagationFlags.None,
            type: AccessControlType.Allow));

        sec.AddAccessRule(new FileSystemAccessRule(
            adminsSid,
            FileSystemRights.FullControl,
            inheritanceFlags: InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
            propagationFlags: PropagationFlags.None,
            type: AccessControlType.Allow));

        sec.AddAccessRule(new FileSystemAccessRule(
            usersSid,
            FileSystemRights.ReadAndExecute,
            inheritanceFlags: InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
            propagationFlags: PropagationFlags.None,
            type: AccessControlType.Allow));

        // Nothing changes on disk until this call, so an exception above leaves the old ACL in
        // place.
        dir.SetAccessControl(sec);
    }

    /// <summary>
    /// Writes a helper script, replacing any existing copy. The new file inherits the
    /// parent dir's locked-down DACL.
    /// </summary>
    private static void WriteScriptLocked(string path, string content)
    {
        // Deleting first makes the rewritten file a new one, so it takes the directory's inherited
        // ACEs instead of keeping an earlier copy's ACL.
        if (File.Exists(path))
            File.Delete(path);
        File.WriteAllText(path, content);
    }

    /// <summary>
    /// Adds an Authenticated-Users Execute ACE (GRGX = Generic Read | Generic Execute) to the
    /// task's existing security descriptor via the Task Scheduler 2.0 COM API, so
    /// schtasks /Run works from a non-elevated caller.
    ///
    /// Uses IRegisteredTask.GetSecurityDescriptor + SetSecurityDescriptor.
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    private static void GrantUsersExecute(string taskName)
    {
        var type = Type.GetTypeFromProgID("Schedule.Service")
            ?? throw new InvalidOperationException("Schedule.Service COM not available");
        dynamic service = Activator.CreateInstance(type)!;
        // With no arguments, Connect binds to the local Task Scheduler as the current, elevated
        // user.
        service.Connect();
        // GetFolder("\\") returns the Task Scheduler root folder.
        dynamic task = service.GetFolder("\\").GetTask(taskName);
        string sddl = (string)task.GetSecurityDescriptor(0xF);

        // The exact ordinal match keeps a rerun from appending a second copy of this ACE. An
        // equivalent ACE written in a different SDDL form would not match, and another would be
        // appended.
        if (!sddl.Contains("(A;;GRGX;;;AU)", StringComparison.Ordinal))
        {
            // The ACE is appended to the SDDL that was read back, so the task's existing entries
            // are kept.
            task.SetSecurityDescriptor(sddl + "(A;;GRGX;;;AU)", 0);
        }
    }

    private static bool RestartService()
    {
        // Stop is expected to fail with 1062 ("service not started") if it was
        // already down; that's fine.
        RunHidden("sc.exe", "stop \"LorroNex Service\"", 1062);
        // A stop timeout returns before the kill and the start, so the service is left in whatever
        // state it reached.
        if (!WaitForServiceState("STOPPED", TimeSpan.FromSeconds(30)))
        {
            Log("service did not reach STOPPED within 30s");
            return false;
        }

        // Kill any survivors so the fresh start doesn't race against an orphan.
        foreach (var p in Process.GetProcessesByName("lorronex-service"))
        {
            try
            {
                Log("killing leftover service process pid=" + p.Id);
                // The whole tree is killed so child processes of an orphaned instance don't
                // outlive it.
                p.Kill(entireProcessTree: true);
            }
            catch { /* already exited or access-denied */ }
        }
        // This is the same half-second pause the restart script uses between the kill and sc.exe
        // start.
        Thread.Sleep(500);

        RunHidden("sc.exe", "start \"LorroNex Service\"");
        return WaitForServiceState("RUNNING", TimeSpan.FromSeconds(30));
    }

    /// <summary>
    /// Runs a program with no console window and waits for it. A non-zero exit code that
    /// isn't in <paramref name="allowedExitCodes"/> throws.
    /// </summary>
    private static void RunHidden(string fileName, string arguments, params int[] allowedExitCodes)
    {
        var psi = new ProcessStartInfo
        {
            FileName = fileName,
            Arguments = arguments,
            UseShellExecute = false,
            CreateNoWindow = true,
        };
        using var proc = Process.Start(psi) ?? throw new InvalidOperationException($"failed to start {fileName}");
        proc.WaitForExit();
        Log($"{fileName} {arguments} -> exit {proc.ExitCode}");
        // Exit code 0 is always accepted. allowedExitCodes only adds to it, and an empty list
        // means only 0 passes.
        if (proc.ExitCode != 0 && Array.IndexOf(allowedExitCodes, proc.ExitCode) < 0)
            throw new InvalidOperationException($"{fileName} exited with code {proc.ExitCode} (args: {arguments})");
    }

    private static bool WaitForServiceState(string state, TimeSpan timeout)
    {
        // Using UTC keeps the deadline from shifting when the local clock changes offset.
        var deadline = DateTime.UtcNow + timeout;
        while (DateTime.UtcNow < deadline)
        {
            // This is a plain substring test on sc query's text. Empty output never matches, so
            // the loop runs until the deadline, about 60 polls in 30 s.
            if (QueryService().Contains(state, StringComparison.Ordinal))
                return true;
            Thread.Sleep(500);
        }
        return false;
    }

    private static string QueryService()
    {
        var psi = new ProcessStartInfo
        {
            FileName = "sc.exe",
            Arguments = "query \"LorroNex Service\"",
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardOutput = true,
        };
        using var proc = Process.Start(psi);
        // Returning an empty string makes a failed query count as "state not reached yet" instead
        // of throwing.
        if (proc is null)
            return string.Empty;
        // Stdout is read to the end before waiting, so a full output pipe cannot block sc.exe from
        // exiting.
        var output = proc.StandardOutput.ReadToEnd();
        proc.WaitForExit();
        return output;
    }

    private static void Log(string message)
    {
        try
        {
            File.AppendAllText(Path.Combine(ProgramDataDir, "elevated-setup.log"),
                $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {message}{Environment.NewLine}");
        }
        catch { /* logging must never throw */ }
    }
}
