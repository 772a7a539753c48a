/* Stand-in for Windows' user32 RegisterDeviceNotification, which Mono lacks.
   Built into libuser32.so beside MivoVex.exe; it returns a non-null handle and
   no device message ever follows. */
void *RegisterDeviceNotification(void *recipient, void *filter, int flags)
{
    static int handle;
    return &handle;
}
