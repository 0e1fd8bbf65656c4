#!/bin/bash
# Builds SCR.exe and runs it as a user does, from stubs/; needs a display (xvfb-run -a).
cd "$(dirname "$0")/.." && root=$PWD && dotnet build -nologo -v q >/dev/null || exit 1
pass=0 fail=0
t() { if "${@:2}"; then ((pass++)); else ((fail++)); echo "FAIL: $1"; fi; }
# Runs SCR.exe $2 from folder $1; presses Enter on a box titled SCR. Sets rc, and box=1 if one showed.
scr() {
  (cd "$1" && exec mono "$root/bin/SCR.exe" "$2" 2>/dev/null) & local pid=$! i w
  box=0
  for i in {1..150}; do
    kill -0 $pid 2>/dev/null || break
    w=$(xdotool search --onlyvisible --name '^SCR$' | head -1)
    [ -n "$w" ] && box=1 && xdotool windowfocus $w key Return
    sleep 0.2
  done
  kill $pid 2>/dev/null; wait $pid; rc=$?
}
scr stubs --bogus; t "unknown switch: usage box, exit 2" [ $rc$box = 21 ]
scr tests --gui; t "no stand-in: failure box, exit 1" [ $rc$box = 11 ]
scr stubs --gui; t "--gui returns 0" [ $rc$box = 00 ]
scr stubs --TRAY; t "--TRAY returns 0" [ $rc$box = 00 ]
# Windows Forms is missing here, so START_SCR.ps1 stops at Add-Type with 1.
scr stubs --start; t "--start returns START_SCR.ps1's code" [ $rc$box = 10 ]

export APPDATA=$(mktemp -d)
cmd="$APPDATA/Microsoft/Windows/Start Menu/Programs/Startup/SCR.cmd"
scr stubs --autostart-on; t "--autostart-on without a Startup folder fails" [ $rc = 1 ]
mkdir -p "${cmd%/*}"
scr stubs --Autostart-On; t "--Autostart-On writes SCR.cmd" [ $rc = 0 -a "$(cat "$cmd")" = "@start \"\" \"$root/bin/SCR.exe\" --tray" ]
scr stubs --autostart-off; t "--autostart-off removes it" [ $rc = 0 -a ! -e "$cmd" ]
scr stubs --autostart-off; t "--autostart-off without one" [ $rc = 0 ]

t "src/*.ps1 parse" pwsh -NoProfile -Command '$n = 0; foreach ($f in Get-ChildItem src/*.ps1) { $e = $null; [void][Management.Automation.Language.Parser]::ParseFile($f.FullName, [ref]$null, [ref]$e); $e; $n += $e.Count }; exit $n'
echo "$pass passed, $fail failed"
((fail == 0))
