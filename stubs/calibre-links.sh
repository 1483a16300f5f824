#!/bin/sh
# Places Calibre's converter where the library looks for it on Windows, C:\Calibre2\ebook-convert.exe,
# in the working folder given (default: this one), as links to Debian's ebook-convert. Under Mono,
# File.Exists looks for a file whose name holds the backslashes, and Process.Start runs
# C:/Calibre2/ebook-convert.exe: both are placed.
set -e
cd "${1:-.}"
mkdir -p C:/Calibre2
ln -sf "$(command -v ebook-convert)" 'C:\Calibre2\ebook-convert.exe'
ln -sf "$(command -v ebook-convert)" C:/Calibre2/ebook-convert.exe
