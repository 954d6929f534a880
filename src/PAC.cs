/*
 * Supplies fixed layout values for a form and its tree views, and passes slot, module-name and
 * serial-port calls straight to WinPAC without checks of its own. The handle returned by uart_Open
 * is the one uart_SendCmd and uart_Close take.
 */
using System;
using WinPacNet;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CPMUtility
{
    public class PAC
    {
        public static Size FormSize()
        {
            return new Size(640, 454);
        }

        public static Point AllTreeLocation()
        {
            return new Point(3, 27);
        }

        public static Point ComTabTreeLocation()
        {
            return new Point(209, 27);
        }


        public static int pac_GetSlotCount()
        {
            return WinPAC.pac_GetSlotCount();
        }

        public static IntPtr uart_Open(string comport)
        {
            return WinPAC.uart_Open(comport);
        }



        public static string pac_GetModuleName(byte slot)
        {
            return WinPAC.pac_GetModuleName(slot);
        }


        /// <summary>
        /// This overload returns an int and hands the name back through the ref parameter rather
        /// than as the return value.
        /// </summary>
        public static int pac_GetModuleName(byte slot, ref string name)
        {
            return WinPAC.pac_GetModuleName(slot, ref name);
        }

        /// <summary>
        /// Both arrays carry In and Out marshaling attributes, so result is passed as a buffer the
        /// call can write into.
        /// </summary>
        public static bool uart_SendCmd(
           IntPtr hport,
           [In, Out] byte[] cmd,
           [In, Out] byte[] result)
        {
            return WinPAC.uart_SendCmd( hport,         
            cmd,
            result);
        }

        public static bool uart_Close(IntPtr hport)
        {
            return WinPAC.uart_Close(hport);
        }
    }
}
