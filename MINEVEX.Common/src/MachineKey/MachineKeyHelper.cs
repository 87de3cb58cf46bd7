namespace MINEVEX.Common.MachineKey
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

public static class MachineKeyHelper
{
    private const uint IOCTL_STORAGE_QUERY_PROPERTY = 0x002D1400;
    private const uint FILE_SHARE_READ_WRITE = 3;
    private const uint OPEN_EXISTING = 3;

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern SafeFileHandle CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool DeviceIoControl(SafeFileHandle device, uint code, byte[] inBuffer, int inSize, byte[] outBuffer, int outSize, out int returned, IntPtr overlapped);

    /// <summary>
    /// Asks the disk for its device descriptor (StorageDeviceProperty, PropertyStandardQuery) and
    /// returns the serial number it holds, or null when the disk or the call gives none.
    /// </summary>
    public static string GetSerialNumberUsingStorageQuery(int diskNumber)
    {
        try
        {
            using (var disk = CreateFile(@"\\.\PhysicalDrive" + diskNumber, 0, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (disk.IsInvalid)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                // STORAGE_PROPERTY_QUERY: PropertyId 0 and QueryType 0, then one byte of parameters.
                var query = new byte[12];
                var descriptor = new byte[1024];
                if (!DeviceIoControl(disk, IOCTL_STORAGE_QUERY_PROPERTY, query, query.Length, descriptor, descriptor.Length, out _, IntPtr.Zero))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                // STORAGE_DEVICE_DESCRIPTOR.SerialNumberOffset, a zero-terminated ANSI string.
                var offset = BitConverter.ToInt32(descriptor, 24);
                if (offset <= 0 || offset >= descriptor.Length)
                {
                    return null;
                }

                var end = Array.IndexOf(descriptor, (byte)0, offset);
                return Encoding.ASCII.GetString(descriptor, offset, (end < 0 ? descriptor.Length : end) - offset).Trim();
            }
        }
        catch (Exception e) when (e is Win32Exception || e is DllNotFoundException || e is EntryPointNotFoundException)
        {
            LogHelper.Trace(System.Diagnostics.TraceEventType.Warning, "Storage query of disk {0} failed: {1}", diskNumber, e.Message);
            return null;
        }
    }
}
}
