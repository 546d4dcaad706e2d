/*
 * Supplies a machine identifier on macOS by overriding only GetMachineId and inheriting everything
 * else from LinuxKeyStoreService. It runs ioreg for the platform expert device and scans the
 * output for the IOPlatformUUID property. It returns that value, or falls back to the host name
 * when the process cannot start, the property is not found, or anything throws.
 */
using System.Diagnostics;
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// macOS 密钥存储服务<br />
/// 继承自 <see cref="LinuxKeyStoreService"/>。macOS 机器标识优先使用 IOPlatformUUID（硬件 UUID），<br />
/// 获取失败时回退为主机名。
/// </summary>
public class MacOsKeyStoreService : LinuxKeyStoreService
{
    protected override string GetMachineId()
    {
        try
        {
            // 尝试使用 ioreg 获取 IOPlatformUUID（macOS 硬件标识，不含序列号）
            var psi = new ProcessStartInfo
            {
                FileName = "/usr/bin/ioreg",
                Arguments = "-rd1 -c IOPlatformExpertDevice",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            // Process.Start can return null, so that case falls back to the host name like any
            // other failure.
            using var process = Process.Start(psi);
            if (process == null)
            {
                return Environment.MachineName;
            }

            // All output is read before waiting. If ioreg has not exited after 5 seconds, the
            // WaitForExit result is ignored and the output already read is parsed.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit(5_000); // ioreg 应当瞬间返回,5 秒足够

            // 解析输出: 查找 "IOPlatformUUID" = "xxx"
            if (!string.IsNullOrEmpty(output))
            {
                var lines = output.Split('\n');
                foreach (var line in lines)
                {
                    if (line.Contains("\"IOPlatformUUID\""))
                    {
                        // A line such as  "IOPlatformUUID" = "ABC"  splits on quotes into ["  ",
                        // "IOPlatformUUID", " = ", "ABC", ""], so the value sits two slots after
                        // the key. The i + 2 bound check skips a line cut off before the value.
                        var parts = line.Split('"');
                        for (int i = 0; i < parts.Length - 1; i++)
                        {
                            if (parts[i] == "IOPlatformUUID" && i + 2 < parts.Length)
                            {
                                return parts[i + 2];
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are logged at debug level only, and control falls through to the host-name
            // fallback.
            Serilog.Log.Debug(ex, "Failed to parse machine-id from wmic output");
        }

        // 兜底: 使用主机名
        return Environment.MachineName;
    }
}
