param([switch]$Resident)
# Stop at the first error, so that SCR.exe --start then returns 1.
$ErrorActionPreference = 'Stop'
Add-Type -AssemblyName System.Windows.Forms, System.Drawing
. "$PSScriptRoot\SCR.Control.ps1"

$form = New-Object Windows.Forms.Form -Property @{ Text = 'SCR'; ClientSize = '220, 50' }
$check = New-Object Windows.Forms.CheckBox -Property @{ Text = '로그온할 때 자동 시작'; AutoSize = $true; Location = '12, 15'; Checked = (Test-Path -LiteralPath $script:AutostartPath) }
$check.add_Click({ Set-ScrAutostart -Enabled $check.Checked })
$form.Controls.Add($check)
if (-not $Resident) {
    [Windows.Forms.Application]::Run($form)
    return
}

# Resident: closing the window only hides it; SCR runs on in the tray until 종료.
$form.add_FormClosing({ if ($_.CloseReason -eq 'UserClosing') { $_.Cancel = $true; $form.Hide() } })
$show = { $form.Show(); $form.Activate() }
$menu = New-Object Windows.Forms.ContextMenuStrip
[void]$menu.Items.Add('열기', $null, $show)
[void]$menu.Items.Add('종료', $null, { [Windows.Forms.Application]::Exit() })
$icon = New-Object Windows.Forms.NotifyIcon -Property @{ Icon = [Drawing.SystemIcons]::Application; Text = 'SCR'; ContextMenuStrip = $menu; Visible = $true }
$icon.add_DoubleClick($show)
[Windows.Forms.Application]::Run()
$icon.Dispose()
