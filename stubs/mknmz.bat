#!/usr/bin/env bash
# Stand-in for mknmz.bat of Namazu for Win32, which the program runs by this bare name: runs
# Debian's mknmz under LANG=C, so it prints the English progress lines "N/M - /path [type]" the
# program reads.
LANG=C LC_ALL=C exec mknmz "$@"
