/*
 * Stand-in for the native gamepad.dll (a DirectInput gamepad wrapper, a device that cannot be had
 * here). It exports the seven entry points that GamePadApi imports.
 *
 * The held buttons are read, at every call, from "gamepad.txt" in the working folder: button
 * numbers 0..31 separated by white space. No such file: no pad attached (found and acquired
 * report false, nothing is pressed). CreateDirectInput and CreateGamePad always succeed.
 */
#include <stdio.h>
#include <string.h>

#define PAD_FILE "gamepad.txt"
#define BUTTON_COUNT 32

typedef int BOOL; /* the 4-byte BOOL that a C# "ref bool" is marshalled as */

static int pad_attached(void)
{
    FILE *f = fopen(PAD_FILE, "r");
    if (f == NULL)
        return 0;
    fclose(f);
    return 1;
}

int CreateDirectInput(void) { return 0; }

int CreateGamePad(void *hwnd) { (void)hwnd; return 0; }

int IsGamePadFound(BOOL *found)
{
    *found = pad_attached();
    return 0;
}

int IsGamePadAcquired(BOOL *acquired)
{
    *acquired = pad_attached();
    return 0;
}

/* Fills buffer[n] with 0x80 for each held button n, 0 for the others. */
int GetPressedKeys(unsigned char *buffer, int cbBuffer)
{
    int button;
    FILE *f;

    memset(buffer, 0, cbBuffer);
    f = fopen(PAD_FILE, "r");
    if (f == NULL)
        return 0;
    while (fscanf(f, "%d", &button) == 1)
    {
        if (button >= 0 && button < BUTTON_COUNT && button < cbBuffer)
            buffer[button] = 0x80;
    }
    fclose(f);
    return 0;
}

void DeleteDirectInput(void) {}

void DeleteGamePad(void) {}
