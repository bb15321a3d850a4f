#!/bin/sh
# Stand-in launcher for DSN-val: runs stubs/ControlTools (see README). The handler reads the
# Java architecture (64 bits) from the text of the next line:
# if %ERRORLEVEL% EQU 1 goto exitErrorJavaArchi
exec mono "$(dirname "$0")/ControlTools.exe" dsnval "$@"
