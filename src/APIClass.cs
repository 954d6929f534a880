/*
 * Routes every module operation to one of two driver classes. Func_Type 8123 selects the I-8123W
 * driver with SlotNo alone; any other value selects the I-87123 driver with Port_Handle and
 * SlotNo. Most methods read SlotNo, Func_Type and Port_Handle from the instance rather than taking
 * them as arguments, so a caller sets those fields before calling. The two polling methods take
 * type and slot as arguments instead. The only state kept here is the start time of each cyclic
 * SYNC: SendSYNCMsg records it per slot and COB-ID, and GetCyclicSYNCInfo copies it into SYNCDate.
 */
using System;
using System.Collections.Generic;
using CANopenDriver;

namespace CPMUtility
{
    /// <summary>
    /// Module types as MasterInitial stores them in ModuleType.
    /// </summary>
    public enum FUNCTION
    {
        /// <summary>
        /// Only 8123 is ever compared against, so 87123, or any other value in Func_Type, routes a
        /// call to the I-87123 driver.
        /// </summary>
        I8123 = 8123,
        I87123 = 87123
    }

    /// <summary>
    /// The program's layer over the two modules' drivers. Each call goes to the driver of
    /// Func_Type: the I-8123W by SlotNo, the I-87123 by Port_Handle and SlotNo. Status 0 is
    /// success, 25 an SDO abort with the 4 abort-code bytes as the data, any other an error.
    /// </summary>
    public class APIClass
    {
        /// <summary>
        /// Also indexes SYNCStart and the first dimension of SYNCDate, so it must be below 8.
        /// Otherwise the SYNC methods throw IndexOutOfRangeException once the driver call succeeds.
        /// </summary>
        public byte SlotNo;
        public byte NodeNo;
        public byte Communication;
        public UInt16 CobID;
        public int Func_Type;
        /// <summary>
        /// Passed only on the I-87123 path; I-8123W calls never read it.
        /// </summary>
        public IntPtr Port_Handle;
        public UInt16 Fun_Timeout;
        /// <summary>
        /// Start time of each cyclic SYNC of a slot, in the order GetCyclicSYNCInfo lists them.
        /// </summary>
        public string[,] SYNCDate = new string[8, 5];
        /// <summary>
        /// Per slot, maps a COB-ID to the start text of its cyclic SYNC. An entry is replaced on
        /// each successful start and dropped on a successful stop.
        /// </summary>
        private Dictionary<UInt16, string>[] SYNCStart = new Dictionary<UInt16, string>[8];

        /// <summary>
        /// All 8 dictionaries exist from the start, so the SYNC methods can index any slot from 0
        /// to 7 without a null check.
        /// </summary>
        public APIClass()
        {
            for (int i = 0; i < 8; i++) SYNCStart[i] = new Dictionary<UInt16, string>();
        }

        /// <summary>
        /// "Slot 3: I-8123W ..." gives 3.
        /// </summary>
        public byte GetSlot(string text)
        {
            // Takes the characters from index 5 up to the first colon, so the text needs a
            // five-character prefix and a colon. For example, "Slot 12: x" has its colon at 7 and
            // gives Substring(5, 2) = "12". With no colon the length is negative and Substring
            // throws; a number above 255 makes Convert.ToByte throw OverflowException.
            return Convert.ToByte(text.Substring(5, text.IndexOf(':') - 5));
        }

        /// <summary>
        /// Static, so it reads none of SlotNo, Func_Type or Port_Handle.
        /// </summary>
        public static ushort I8120_GetDllVersion()
        {
            return I8120W.GetDllVersion();
        }

        /// <summary>
        /// Passes no slot: this asks the selected driver class itself for its version.
        /// </summary>
        public ushort GetVersion()
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.GetVersion();
            return I87123.GetVersion();
        }

        public ushort SetFunctionTimeout(ushort timeout)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.SetFunctionTimeout(SlotNo, timeout);
            return I87123.SetFunctionTimeout(Port_Handle, SlotNo, timeout);
        }

        public ushort InitMaster(byte master_node, byte baud)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.InitMaster(SlotNo, master_node, baud);
            return I87123.InitMaster(Port_Handle, SlotNo, master_node, baud);
        }

        public ushort ShutdownMaster()
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.ShutdownMaster(SlotNo);
            return I87123.ShutdownMaster(Port_Handle, SlotNo);
        }

        public ushort GetFirmwareVersion(out ushort version)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.GetFirmwareVersion(SlotNo, out version);
            return I87123.GetFirmwareVersion(Port_Handle, SlotNo, out version);
        }

        /// <summary>
        /// The caller's nodes buffer receives the found node numbers, and entries 0 to count − 1
        /// are read back; NodeScan passes 128 bytes.
        /// </summary>
        public ushort ScanNode(out byte count, byte[] nodes)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.ScanNode(SlotNo, out count, nodes);
            return I87123.ScanNode(Port_Handle, SlotNo, out count, nodes);
        }

        public ushort AddNode(byte node)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.AddNode(SlotNo, node);
            return I87123.AddNode(Port_Handle, SlotNo, node);
        }

        public ushort RemoveNode(byte node)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.RemoveNode(SlotNo, node);
            return I87123.RemoveNode(Port_Handle, SlotNo, node);
        }

        public ushort NMTChangeState(byte node, byte command)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.NMTChangeState(SlotNo, node, command);
            return I87123.NMTChangeState(Port_Handle, SlotNo, node, command);
        }

        public ushort NMTGetState(byte node, out byte state)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.NMTGetState(SlotNo, node, out state);
            return I87123.NMTGetState(Port_Handle, SlotNo, node, out state);
        }

        public ushort NMTGuarding(byte node, ushort guardtime, byte lifefactor)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.NMTGuarding(SlotNo, node, guardtime, lifefactor);
            return I87123.NMTGuarding(Port_Handle, SlotNo, node, guardtime, lifefactor);
        }

        public ushort NMTHeartbeat(byte node, ushort heartbeat, ushort consumer)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.NMTHeartbeat(SlotNo, node, heartbeat, consumer);
            return I87123.NMTHeartbeat(Port_Handle, SlotNo, node, heartbeat, consumer);
        }

        public ushort ChangeSYNCID(byte node, ushort cobid)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.ChangeSYNCID(SlotNo, node, cobid);
            return I87123.ChangeSYNCID(Port_Handle, SlotNo, node, cobid);
        }

        public ushort ChangeEMCYID(byte node, ushort cobid)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.ChangeEMCYID(SlotNo, node, cobid);
            return I87123.ChangeEMCYID(Port_Handle, SlotNo, node, cobid);
        }

        /// <summary>
        /// length tells how many bytes of data were filled. NodeScan reads device names and COB-IDs
        /// this way into 100-byte buffers.
        /// </summary>
        public ushort SDOReadData(byte node, ushort index, byte subindex, out uint length, byte[] data)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.SDOReadData(SlotNo, node, index, subindex, out length, data);
            return I87123.SDOReadData(Port_Handle, SlotNo, node, index, subindex, out length, data);
        }

        /// <summary>
        /// Only the first length bytes of data are meant to be sent; on an abort, reply and
        /// reply_length carry the abort code.
        /// </summary>
        public ushort SDOWriteData(byte node, ushort index, byte subindex, ushort length, byte[] data, out ushort reply_length, byte[] reply)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.SDOWriteData(SlotNo, node, index, subindex, length, data, out reply_length, reply);
            return I87123.SDOWriteData(Port_Handle, SlotNo, node, index, subindex, length, data, out reply_length, reply);
        }

        public ushort InstallPDO(byte node, ushort cobid, byte rxtx, ushort number)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.InstallPDO(SlotNo, node, cobid, rxtx, number);
            return I87123.InstallPDO(Port_Handle, SlotNo, node, cobid, rxtx, number);
        }

        public ushort RemovePDO(byte node, ushort cobid, byte entry)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.RemovePDO(SlotNo, node, cobid, entry);
            return I87123.RemovePDO(Port_Handle, SlotNo, node, cobid, entry);
        }

        public ushort ChangePDOID(ushort cobid, ushort new_cobid)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.ChangePDOID(SlotNo, cobid, new_cobid);
            return I87123.ChangePDOID(Port_Handle, SlotNo, cobid, new_cobid);
        }

        public ushort PDOTxType(ushort cobid, byte type)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.PDOTxType(SlotNo, cobid, type);
            return I87123.PDOTxType(Port_Handle, SlotNo, cobid, type);
        }

        public ushort PDOEventTimer(ushort cobid, ushort timer)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.PDOEventTimer(SlotNo, cobid, timer);
            return I87123.PDOEventTimer(Port_Handle, SlotNo, cobid, timer);
        }

        public ushort DynamicPDO(byte node, ushort cobid, byte rxtx, byte entry, uint map)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.DynamicPDO(SlotNo, node, cobid, rxtx, entry, map);
            return I87123.DynamicPDO(Port_Handle, SlotNo, node, cobid, rxtx, entry, map);
        }

        public ushort GetPDOMapInfo(ushort cobid, out ushort number, out byte size, out byte type, out ushort timer, out byte count, uint[] map)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.GetPDOMapInfo(SlotNo, cobid, out number, out size, out type, out timer, out count, map);
            return I87123.GetPDOMapInfo(Port_Handle, SlotNo, cobid, out number, out size, out type, out timer, out count, map);
        }

        public ushort PDOWrite(ushort cobid, byte offset, byte length, byte[] data)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.PDOWrite(SlotNo, cobid, offset, length, data);
            return I87123.PDOWrite(Port_Handle, SlotNo, cobid, offset, length, data);
        }

        public ushort PDORemote(ushort cobid, out byte length, byte[] data)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.PDORemote(SlotNo, cobid, out length, data);
            return I87123.PDORemote(Port_Handle, SlotNo, cobid, out length, data);
        }

        public ushort GetPDOLastData(ushort cobid, out byte is_new, out byte length, byte[] data)
        {
            if (Func_Type == (int)FUNCTION.I8123) return I8123W.GetPDOLastData(SlotNo, cobid, out is_new, out length, data);
            return I87123.GetPDOLastData(Port_Handle, SlotNo, cobid, out is_new, out length, data);
        }

        /// <summary>
        /// The module is chosen by the type and slot arguments, not Func_Type and SlotNo, so one
        /// instance can poll every slot; Port_Handle still comes from the instance. event_slot just
        /// echoes slot back with the event.
        /// </summary>
        public ushort PollingNMTEvent(int type, byte slot, out byte event_slot, out byte node, out byte code)
        {
            event_slot = slot;
            if (type == (int)FUNCTION.I8123) return I8123W.PollingNMTEvent(slot, out node, out code);
            return I87123.PollingNMTEvent(Port_Handle, slot, out node, out code);
        }

        /// <summary>
        /// Routed like PollingNMTEvent; data receives the emergency message bytes.
        /// </summary>
        public ushort PollingEMCYEvent(int type, byte slot, out byte event_slot, out byte node, byte[] data)
        {
            event_slot = slot;
            if (type == (int)FUNCTION.I8123) return I8123W.PollingEMCYEvent(slot, out node, data);
            return I87123.PollingEMCYEvent(Port_Handle, slot, out node, data);
        }

        /// <summary>
        /// Timer 0 stops the cyclic SYNC of that COB-ID; any other start is dated now.
        /// </summary>
        public ushort SendSYNCMsg(ushort cobid, ushort timer, uint times)
        {
            ushort status;
            if (Func_Type == (int)FUNCTION.I8123) status = I8123W.SendSYNCMsg(SlotNo, cobid, timer, times);
            else status = I87123.SendSYNCMsg(Port_Handle, SlotNo, cobid, timer, times);
            // Dates change only when the driver accepts the call, so a refused start or stop keeps
            // the old entry. Removing before assigning means a stop leaves no date and a renewed
            // SYNC gets a fresh one.
            if (status == 0)
            {
                SYNCStart[SlotNo].Remove(cobid);
                // Local time as year/month/day hour:minute:second text.
                if (timer != 0) SYNCStart[SlotNo][cobid] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            }
            return status;
        }

        /// <summary>
        /// cobid, timer and times must each hold at least 5 entries, because the loop below reads
        /// cobid[0] to cobid[4].
        /// </summary>
        public ushort GetCyclicSYNCInfo(ushort[] cobid, ushort[] timer, uint[] times)
        {
            ushort status;
            string date;
            if (Func_Type == (int)FUNCTION.I8123) status = I8123W.GetCyclicSYNCInfo(SlotNo, cobid, timer, times);
            else status = I87123.GetCyclicSYNCInfo(Port_Handle, SlotNo, cobid, timer, times);
            // Runs only after success and rewrites all 5 columns of the slot's row, in the order
            // the driver listed the SYNCs. A COB-ID with no recorded start, such as one started
            // outside this class, gets null, since TryGetValue sets date to null on a miss.
            for (int i = 0; status == 0 && i < 5; i++)
            {
                SYNCStart[SlotNo].TryGetValue(cobid[i], out date);
                SYNCDate[SlotNo, i] = date;
            }
            return status;
        }
    }
}
