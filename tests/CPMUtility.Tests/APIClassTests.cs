/*
 * Checks APIClass against the simulated masters: which driver a call reaches for a given module
 * type, slot and port, and how SYNCDate keeps one date per cyclic SYNC. Each test builds a fresh
 * App, which resets the rack and gives every master a bus of nodes 1 to 3.
 */
using System;
using System.Threading;
using CANopenDriver;
using WinPacNet;
using Xunit;

namespace CPMUtility.Tests
{
    public class APIClassTests : IDisposable
    {
        private readonly App app = new App();

        /// <summary>
        /// Masters initialised directly through APIClass are shut down here as well as by closing
        /// the forms, so none stays initialised into the next test.
        /// </summary>
        public void Dispose()
        {
            app.Dispose();
            foreach (Master m in Master.Slots) m.ShutdownMaster();
        }

        [Fact]
        public void GetSlot_reads_the_slot_number_of_a_list_line()
        {
            Assert.Equal(3, app.Main.API.GetSlot("Slot 3: I-8123W:   125 k bps"));
            Assert.Equal(1, app.Main.API.GetSlot("Slot 1: I-87123"));
        }

        [Fact]
        public void Calls_go_to_the_driver_of_the_module_type()
        {
            APIClass api = new APIClass { SlotNo = 1, Func_Type = (int)FUNCTION.I8123 };
            // Slot 1 holds an I-87123W, so the I-8123W driver finds no module there; as I-87123,
            // the call still fails until a port is open.
            Assert.Equal(Master.NoModule, api.InitMaster(0, 3));
            api.Func_Type = (int)FUNCTION.I87123;
            Assert.Equal(Master.NoModule, api.InitMaster(0, 3));
            api.Port_Handle = WinPAC.uart_Open("");
            Assert.Equal(Master.OK, api.InitMaster(0, 3));
            Assert.Equal(101, api.GetVersion());
            api.SlotNo = 0;
            Assert.Equal(Master.NoModule, api.InitMaster(0, 3));
            api.Func_Type = (int)FUNCTION.I8123;
            Assert.Equal(Master.OK, api.InitMaster(0, 3));
            Assert.Equal(102, api.GetVersion());
            byte slot, node, code;
            // PollingNMTEvent takes the module type and a number as arguments instead of using
            // Func_Type and SlotNo.
            Assert.Equal(Master.NoEvent, api.PollingNMTEvent((int)FUNCTION.I87123, 1, out slot, out node, out code));
            Assert.Equal(Master.NotInitialised, api.PollingNMTEvent((int)FUNCTION.I8123, 1, out slot, out node, out code));
            WinPAC.uart_Close(api.Port_Handle);
        }

        [Fact]
        public void SYNCDate_follows_the_cyclic_SYNCs_as_they_are_listed()
        {
            APIClass api = new APIClass { SlotNo = 0, Func_Type = (int)FUNCTION.I8123 };
            ushort[] cobid = new ushort[5], timer = new ushort[5];
            uint[] times = new uint[5];
            api.InitMaster(0, 3);
            // 0x80 is sent only twice and is not expected in the listing; a times of 0 makes 0x81
            // and 0x82 cyclic.
            api.SendSYNCMsg(0x80, 10, 2);
            api.SendSYNCMsg(0x81, 100, 0);
            // Waiting over a second makes the date stored for 0x82 differ from the one for 0x81.
            Thread.Sleep(1100);
            api.SendSYNCMsg(0x82, 100, 0);
            api.GetCyclicSYNCInfo(cobid, timer, times);
            Assert.Equal(new ushort[] { 0x81, 0x82, 0, 0, 0 }, cobid);
            string second = api.SYNCDate[0, 1];
            Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd HH:mm"), second.Substring(0, 16));
            Assert.NotEqual(api.SYNCDate[0, 0], second);
            // A timer of 0 drops 0x81 from the listing, and its SYNCDate row takes 0x82's date
            // while the freed row becomes null.
            api.SendSYNCMsg(0x81, 0, 0);
            api.GetCyclicSYNCInfo(cobid, timer, times);
            Assert.Equal(new ushort[] { 0x82, 0, 0, 0, 0 }, cobid);
            Assert.Equal(second, api.SYNCDate[0, 0]);
            Assert.Null(api.SYNCDate[0, 1]);
        }
    }
}
