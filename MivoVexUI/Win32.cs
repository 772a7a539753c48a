/*
 * Constants and native imports for hearing of device arrival and removal. A window registers for
 * WM_DEVICECHANGE through RegisterDeviceNotification, passing a DEV_BROADCAST_DEVICEINTERFACE
 * filter for the USB device interface class.
 */
using System;
using System.Runtime.InteropServices;

namespace MivoVex.UI
{
  public static class Win32
  {
    public const int WM_DEVICECHANGE = 0x0219;
    public const int DBT_DEVICEARRIVAL = 0x8000;
    public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
    public const int DBT_DEVTYP_DEVICEINTERFACE = 5;
    public static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

    /// <summary>
    /// Win32 requires dbcc_size to hold the struct's marshalled size, and dbcc_devicetype to be
    /// DBT_DEVTYP_DEVICEINTERFACE, before the filter is passed in. dbcc_name only marks where the
    /// variable-length name starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DEV_BROADCAST_DEVICEINTERFACE {
      public int dbcc_size;
      public int dbcc_devicetype;
      public int dbcc_reserved;
      public Guid dbcc_classguid;
      public short dbcc_name;
    }

    [DllImport("user32.dll", SetLastError = true)]
    public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, int Flags);

    [DllImport("kernel32.dll")]
    public static extern int GetLastError();
  }
}
