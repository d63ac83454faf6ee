/* Stand-in for the Windows host's Imm32.dll: no input method editor exists here, so every input
   language has no IME description and no IME file name (length 0). */

int ImmGetDescription(void *hkl, void *sName, int nBuffer)
{
    return 0;
}

int ImmGetIMEFileName(void *hkl, void *sFileName, int nBuffer)
{
    return 0;
}
