namespace LorroNex.Client.Models.Config;

/// <summary>
/// 日志配置（config.yaml 的 logging 节），由 LoggingReloader 应用。
/// </summary>
public class LoggingConfig
{
    /// <summary>verbose / debug / info / warn / error / fatal。</summary>
    public string Level { get; set; } = "info";
    /// <summary>为空时写到数据目录下的 logs 目录。</summary>
    public string FilePath { get; set; } = string.Empty;
    /// <summary>文件名模板，支持 {hostname}。</summary>
    public string FileNameTemplate { get; set; } = "lorronex-";
    public int MaxFileSizeMb { get; set; } = 10;
    public int RetainedDays { get; set; } = 30;
    public bool ConsoleOutput { get; set; } = true;
    /// <summary>按日志源覆盖级别：源名 → 级别。</summary>
    public Dictionary<string, string> ModuleLevels { get; set; } = new();
    /// <summary>Linux 上同时写入 syslog。</summary>
    public bool Syslog { get; set; }
    /// <summary>日志级别由服务端诊断命令管控。</summary>
    public bool ManagedByServer { get; set; }
}
