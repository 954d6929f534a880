// Stand-in for the PAC's SDK (WinPacNet.WinPAC): a settable rack of module names in place of
// the backplane, and a serial port on which a serial module in the rack answers "$00M".
using System;
using System.Collections.Generic;
using System.Text;

namespace WinPacNet
{
    public class WinPAC
    {
        // One module name a slot; "" is an empty slot. I-87xxx modules sit on the serial port.
        public static string[] Rack = { "I-8123W", "I-87123W", "I-87123", "" };
        private static byte LastAsked;
        private static int NextHandle = 1;
        private static readonly HashSet<int> OpenPorts = new HashSet<int>();

        public static int pac_GetSlotCount()
        {
            return Rack.Length;
        }

        public static string pac_GetModuleName(byte slot)
        {
            LastAsked = slot;
            return slot < Rack.Length ? Rack[slot] : "";
        }

        public static int pac_GetModuleName(byte slot, ref string name)
        {
            name = pac_GetModuleName(slot);
            if (name.StartsWith("I-87")) return 255;
            if (name.StartsWith("I-8")) return Convert.ToInt32(name.Substring(3).TrimEnd('W')) % 1000;
            return 0;
        }

        public static IntPtr uart_Open(string comport)
        {
            OpenPorts.Add(NextHandle);
            return (IntPtr)NextHandle++;
        }

        public static bool uart_Close(IntPtr hport)
        {
            return OpenPorts.Remove((int)hport);
        }

        public static bool uart_SendCmd(IntPtr hport, byte[] cmd, byte[] result)
        {
            string name = LastAsked < Rack.Length ? Rack[LastAsked] : "";
            if (!IsOpen(hport) || Encoding.ASCII.GetString(cmd).TrimEnd('\0') != "$00M" || !name.StartsWith("I-87"))
                return false;
            byte[] reply = Encoding.ASCII.GetBytes("!00" + name.Substring(2));
            Array.Copy(reply, result, Math.Min(reply.Length, result.Length));
            return true;
        }

        internal static bool IsOpen(IntPtr hport)
        {
            return OpenPorts.Contains((int)hport);
        }
    }
}
