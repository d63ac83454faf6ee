/* Stand-in for the Windows host's user32.dll, which does not exist here: only the functions that
   JalreLix calls at run time, each doing the least that lets the program run. */

/* The keyboard hook is accepted and handed a non-zero handle; no key ever reaches it here. */
void *SetWindowsHookEx(int idHook, void *lpfn, void *hMod, int dwThreadId)
{
    return (void *)1;
}

/* No hook follows: the key goes on. */
int CallNextHookEx(void *hhk, int nCode, void *wParam, void *lParam)
{
    return 0;
}

/* Volume keys: there is no mixer to step. */
void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, int dwExtraInfo)
{
}

int ReleaseCapture(void)
{
    return 1;
}

/* The window manager moves windows here; the message is accepted and ignored. */
int SendMessage(void *hwnd, int wMsg, int wParam, int lParam)
{
    return 1;
}
