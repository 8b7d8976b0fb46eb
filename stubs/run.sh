#!/usr/bin/env bash
# Stand-in for the PSM host's start: it serves the app's content (src/) at /Application and its
# writable storage (Documents/) at /Documents, as the device does, then runs the game. Taps are read
# from standard input as "x y" lines. Needs root for the links in /.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$top/Documents"
ln -sfn "$top/src" /Application
ln -sfn "$top/Documents" /Documents
exec dotnet run --project "$top/src/SYDAZA.csproj"
