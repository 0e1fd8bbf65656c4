# Runs SCR resident in the tray in this PowerShell, so that SCR.exe --start waits while SCR runs.
& "$PSScriptRoot\SCR.UI.ps1" -Resident
