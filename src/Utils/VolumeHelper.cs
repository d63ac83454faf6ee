using System;
using System.Runtime.InteropServices;

namespace JalreLix.Utils
{
    /// <summary>
    /// 系统音量（音量键）与波形音量
    /// </summary>
    public static class VolumeHelper
    {
        private const byte VK_VOLUME_DOWN = 0xAE;
        private const byte VK_VOLUME_UP = 0xAF;
        private const int KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("winmm.dll")]
        private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

        public static void VolumeDown()
        {
            keybd_event(VK_VOLUME_DOWN, 0, 0, 0);
            keybd_event(VK_VOLUME_DOWN, 0, KEYEVENTF_KEYUP, 0);
        }

        public static void VolumeUp()
        {
            keybd_event(VK_VOLUME_UP, 0, 0, 0);
            keybd_event(VK_VOLUME_UP, 0, KEYEVENTF_KEYUP, 0);
        }

        /// <summary>
        /// Sets both channels of the wave volume to the percentage (0 to 100).
        /// </summary>
        public static void SetWaveVolume(int percent)
        {
            uint channel = (uint)(0xFFFF * percent / 100);
            waveOutSetVolume(IntPtr.Zero, channel | (channel << 16));
        }
    }
}
