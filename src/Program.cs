/*
 * Turns one command-line switch into a hidden Windows PowerShell launch of a script in the
 * executable's src folder. Main picks the script and arguments. Control dot-sources
 * SCR.Control.ps1 before running a control command. Run starts powershell.exe from the system
 * directory, using the application folder as the working directory. The GUI and tray modes return
 * at once, while the start and autostart modes wait and pass on PowerShell's exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Program {
    [STAThread]
    private static int Main(string[] args) {
        // The trailing backslash is trimmed so Path.Combine and the working directory get a plain
        // folder path.
        string root = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
        // The switch is matched case-insensitively, and no argument at all means GUI mode.
        string mode = args.Length > 0 ? args[0].ToLowerInvariant() : "";
        try {
            switch (mode) {
                case "":
                case "--gui":
                    return Run(root, "-NoProfile -STA -ExecutionPolicy Bypass -File \"" + Path.Combine(root, "src\\SCR.UI.ps1") + "\"", false);
                case "--tray":
                    return Run(root, "-NoProfile -STA -ExecutionPolicy Bypass -File \"" + Path.Combine(root, "src\\SCR.UI.ps1") + "\" -Resident", false);
                case "--start":
                    return Run(root, "-NoProfile -ExecutionPolicy Bypass -File \"" + Path.Combine(root, "src\\START_SCR.ps1") + "\"", true);
                case "--autostart-on":
                    return Control(root, "Set-ScrAutostart -Enabled $true");
                case "--autostart-off":
                    return Control(root, "Set-ScrAutostart -Enabled $false");
                // Unknown switches show usage and return 2, which keeps them apart from the 1
                // returned when launching throws.
                default:
                    MessageBox.Show("사용법: SCR.exe [--gui | --tray | --start | --autostart-on | --autostart-off]", "SCR");
                    return 2;
            }
        }
        catch (Exception ex) {
            MessageBox.Show("SCR 실행 실패: " + ex.Message, "SCR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }

    private static int Control(string root, string command) {
        // Single quotes in the path are doubled to keep the PowerShell literal string intact.
        // Setting 'Stop' makes errors terminate, so a failing command halts the script.
        string script = "$ErrorActionPreference='Stop'; . '" + Path.Combine(root, "src\\SCR.Control.ps1").Replace("'", "''") + "'; " + command;
        // Double quotes are backslash-escaped so the whole -Command argument reaches PowerShell as
        // one quoted argument.
        return Run(root, "-NoProfile -ExecutionPolicy Bypass -Command \"" + script.Replace("\"", "\\\"") + "\"", true);
    }

    private static int Run(string root, string args, bool wait) {
        var info = new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "WindowsPowerShell\\v1.0\\powershell.exe"), args);
        info.WorkingDirectory = root;
        info.UseShellExecute = false;
        info.CreateNoWindow = true;
        using (Process process = Process.Start(info)) {
            // Without waiting, 0 only means the process was started.
            if (!wait) {
                return 0;
            }
            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
