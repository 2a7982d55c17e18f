#!/bin/sh
# Stand-in for the game program (a host program, not rebuilt here).
# It records that it was started, and in which folder, in game.log in its working folder.
echo "started in $(pwd)" >> game.log
