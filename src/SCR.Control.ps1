# SCR's autostart entry: a command file in the user's Startup folder.
$script:AutostartPath = Join-Path $env:APPDATA 'Microsoft\Windows\Start Menu\Programs\Startup\SCR.cmd'

# Writes the entry, which starts SCR.exe resident in the tray, or removes it.
function Set-ScrAutostart([bool]$Enabled) {
    if ($Enabled) {
        Set-Content -LiteralPath $script:AutostartPath -Value "@start `"`" `"$(Join-Path (Split-Path $PSScriptRoot) 'SCR.exe')`" --tray"
    } elseif (Test-Path -LiteralPath $script:AutostartPath) {
        Remove-Item -LiteralPath $script:AutostartPath
    }
}
