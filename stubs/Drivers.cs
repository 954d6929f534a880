// Stand-ins for the drivers of the I-8123W (reached by slot), the I-87123 (reached through the
// open serial port and its slot) and the I-8120W DLL: each call goes to the simulated master in
// that slot, which refuses it when the rack holds no such module there.
using System;
using WinPacNet;

namespace CANopenDriver
{
    /// <summary>Driver of the I-8123W, by slot number.</summary>
    public static class I8123W
    {
        /// <summary>
        /// The version is a fixed number in this stub, whereas the real driver reports the version
        /// of the installed library; the tests rely on 102 here and 101 for the I-87123.
        /// </summary>
        public static ushort GetVersion() { return 102; }
        private static Master M(byte slot) { return Master.Find(slot, "I-8123W"); }

        public static ushort InitMaster(byte slot, byte master_node, byte baud) { return M(slot).InitMaster(master_node, baud); }
        public static ushort ShutdownMaster(byte slot) { return M(slot).ShutdownMaster(); }
        public static ushort SetFunctionTimeout(byte slot, ushort timeout) { return M(slot).SetFunctionTimeout(timeout); }
        public static ushort GetFirmwareVersion(byte slot, out ushort version) { return M(slot).GetFirmwareVersion(out version); }
        public static ushort ScanNode(byte slot, out byte count, byte[] nodes) { return M(slot).ScanNode(out count, nodes); }
        public static ushort AddNode(byte slot, byte node) { return M(slot).AddNode(node); }
        public static ushort RemoveNode(byte slot, byte node) { return M(slot).RemoveNode(node); }
        public static ushort NMTChangeState(byte slot, byte node, byte command) { return M(slot).NMTChangeState(node, command); }
        public static ushort NMTGetState(byte slot, byte node, out byte state) { return M(slot).NMTGetState(node, out state); }
        public static ushort NMTGuarding(byte slot, byte node, ushort guardtime, byte lifefactor) { return M(slot).NMTGuarding(node, guardtime, lifefactor); }
        public static ushort NMTHeartbeat(byte slot, byte node, ushort heartbeat, ushort consumer) { return M(slot).NMTHeartbeat(node, heartbeat, consumer); }
        public static ushort ChangeSYNCID(byte slot, byte node, ushort cobid) { return M(slot).ChangeSYNCID(node, cobid); }
        public static ushort ChangeEMCYID(byte slot, byte node, ushort cobid) { return M(slot).ChangeEMCYID(node, cobid); }
        public static ushort SDOReadData(byte slot, byte node, ushort index, byte subindex, out uint length, byte[] data) { return M(slot).SDOReadData(node, index, subindex, out length, data); }
        public static ushort SDOWriteData(byte slot, byte node, ushort index, byte subindex, ushort length, byte[] data, out ushort reply_length, byte[] reply) { return M(slot).SDOWriteData(node, index, subindex, length, data, out reply_length, reply); }
        public static ushort InstallPDO(byte slot, byte node, ushort cobid, byte rxtx, ushort number) { return M(slot).InstallPDO(node, cobid, rxtx, number); }
        public static ushort RemovePDO(byte slot, byte node, ushort cobid, byte entry) { return M(slot).RemovePDO(node, cobid, entry); }
        public static ushort ChangePDOID(byte slot, ushort cobid, ushort new_cobid) { return M(slot).ChangePDOID(cobid, new_cobid); }
        public static ushort PDOTxType(byte slot, ushort cobid, byte type) { return M(slot).PDOTxType(cobid, type); }
        public static ushort PDOEventTimer(byte slot, ushort cobid, ushort timer) { return M(slot).PDOEventTimer(cobid, timer); }
        public static ushort DynamicPDO(byte slot, byte node, ushort cobid, byte rxtx, byte entry, uint map) { return M(slot).DynamicPDO(node, cobid, rxtx, entry, map); }
        public static ushort GetPDOMapInfo(byte slot, ushort cobid, out ushort number, out byte size, out byte type, out ushort timer, out byte count, uint[] map) { return M(slot).GetPDOMapInfo(cobid, out number, out size, out type, out timer, out count, map); }
        public static ushort PDOWrite(byte slot, ushort cobid, byte offset, byte length, byte[] data) { return M(slot).PDOWrite(cobid, offset, length, data); }
        public static ushort PDORemote(byte slot, ushort cobid, out byte length, byte[] data) { return M(slot).PDORemote(cobid, out length, data); }
        public static ushort GetPDOLastData(byte slot, ushort cobid, out byte is_new, out byte length, byte[] data) { return M(slot).GetPDOLastData(cobid, out is_new, out length, data); }
        public static ushort PollingNMTEvent(byte slot, out byte node, out byte code) { return M(slot).PollingNMTEvent(out node, out code); }
        public static ushort PollingEMCYEvent(byte slot, out byte node, byte[] data) { return M(slot).PollingEMCYEvent(out node, data); }
        public static ushort SendSYNCMsg(byte slot, ushort cobid, ushort timer, uint times) { return M(slot).SendSYNCMsg(cobid, timer, times); }
        public static ushort GetCyclicSYNCInfo(byte slot, ushort[] cobid, ushort[] timer, uint[] times) { return M(slot).GetCyclicSYNCInfo(cobid, timer, times); }
    }

    /// <summary>Driver of the I-87123, by the open serial port and its slot.</summary>
    public static class I87123
    {
        public static ushort GetVersion() { return 101; }
        /// <summary>
        /// With the port not open, the stub looks in slot 255, which holds no module, so every call
        /// is refused.
        /// </summary>
        private static Master M(IntPtr port, byte slot) { return Master.Find(WinPAC.IsOpen(port) ? slot : (byte)255, "I-87123W"); }

        public static ushort InitMaster(IntPtr port, byte slot, byte master_node, byte baud) { return M(port, slot).InitMaster(master_node, baud); }
        public static ushort ShutdownMaster(IntPtr port, byte slot) { return M(port, slot).ShutdownMaster(); }
        public static ushort SetFunctionTimeout(IntPtr port, byte slot, ushort timeout) { return M(port, slot).SetFunctionTimeout(timeout); }
        public static ushort GetFirmwareVersion(IntPtr port, byte slot, out ushort version) { return M(port, slot).GetFirmwareVersion(out version); }
        public static ushort ScanNode(IntPtr port, byte slot, out byte count, byte[] nodes) { return M(port, slot).ScanNode(out count, nodes); }
        public static ushort AddNode(IntPtr port, byte slot, byte node) { return M(port, slot).AddNode(node); }
        public static ushort RemoveNode(IntPtr port, byte slot, byte node) { return M(port, slot).RemoveNode(node); }
        public static ushort NMTChangeState(IntPtr port, byte slot, byte node, byte command) { return M(port, slot).NMTChangeState(node, command); }
        public static ushort NMTGetState(IntPtr port, byte slot, byte node, out byte state) { return M(port, slot).NMTGetState(node, out state); }
        public static ushort NMTGuarding(IntPtr port, byte slot, byte node, ushort guardtime, byte lifefactor) { return M(port, slot).NMTGuarding(node, guardtime, lifefactor); }
        public static ushort NMTHeartbeat(IntPtr port, byte slot, byte node, ushort heartbeat, ushort consumer) { return M(port, slot).NMTHeartbeat(node, heartbeat, consumer); }
        public static ushort ChangeSYNCID(IntPtr port, byte slot, byte node, ushort cobid) { return M(port, slot).ChangeSYNCID(node, cobid); }
        public static ushort ChangeEMCYID(IntPtr port, byte slot, byte node, ushort cobid) { return M(port, slot).ChangeEMCYID(node, cobid); }
        public static ushort SDOReadData(IntPtr port, byte slot, byte node, ushort index, byte subindex, out uint length, byte[] data) { return M(port, slot).SDOReadData(node, index, subindex, out length, data); }
        public static ushort SDOWriteData(IntPtr port, byte slot, byte node, ushort index, byte subindex, ushort length, byte[] data, out ushort reply_length, byte[] reply) { return M(port, slot).SDOWriteData(node, index, subindex, length, data, out reply_length, reply); }
        public static ushort InstallPDO(IntPtr port, byte slot, byte node, ushort cobid, byte rxtx, ushort number) { return M(port, slot).InstallPDO(node, cobid, rxtx, number); }
        public static ushort RemovePDO(IntPtr port, byte slot, byte node, ushort cobid, byte entry) { return M(port, slot).RemovePDO(node, cobid, entry); }
        public static ushort ChangePDOID(IntPtr port, byte slot, ushort cobid, ushort new_cobid) { return M(port, slot).ChangePDOID(cobid, new_cobid); }
        public static ushort PDOTxType(IntPtr port, byte slot, ushort cobid, byte type) { return M(port, slot).PDOTxType(cobid, type); }
        public static ushort PDOEventTimer(IntPtr port, byte slot, ushort cobid, ushort timer) { return M(port, slot).PDOEventTimer(cobid, timer); }
        public static ushort DynamicPDO(IntPtr port, byte slot, byte node, ushort cobid, byte rxtx, byte entry, uint map) { return M(port, slot).DynamicPDO(node, cobid, rxtx, entry, map); }
        public static ushort GetPDOMapInfo(IntPtr port, byte slot, ushort cobid, out ushort number, out byte size, out byte type, out ushort timer, out byte count, uint[] map) { return M(port, slot).GetPDOMapInfo(cobid, out number, out size, out type, out timer, out count, map); }
        public static ushort PDOWrite(IntPtr port, byte slot, ushort cobid, byte offset, byte length, byte[] data) { return M(port, slot).PDOWrite(cobid, offset, length, data); }
        public static ushort PDORemote(IntPtr port, byte slot, ushort cobid, out byte length, byte[] data) { return M(port, slot).PDORemote(cobid, out length, data); }
        public static ushort GetPDOLastData(IntPtr port, byte slot, ushort cobid, out byte is_new, out byte length, byte[] data) { return M(port, slot).GetPDOLastData(cobid, out is_new, out length, data); }
        public static ushort PollingNMTEvent(IntPtr port, byte slot, out byte node, out byte code) { return M(port, slot).PollingNMTEvent(out node, out code); }
        public static ushort PollingEMCYEvent(IntPtr port, byte slot, out byte node, byte[] data) { return M(port, slot).PollingEMCYEvent(out node, data); }
        public static ushort SendSYNCMsg(IntPtr port, byte slot, ushort cobid, ushort timer, uint times) { return M(port, slot).SendSYNCMsg(cobid, timer, times); }
        public static ushort GetCyclicSYNCInfo(IntPtr port, byte slot, ushort[] cobid, ushort[] timer, uint[] times) { return M(port, slot).GetCyclicSYNCInfo(cobid, timer, times); }
    }

    public static class I8120W
    {
        public static ushort GetDllVersion() { return 104; }
    }
}
