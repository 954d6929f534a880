// Stand-in for the CANopen master modules in the PAC's slots and the slave nodes on their buses:
// one simulated master a slot, each with its own settable bus, answering from its own state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WinPacNet;

namespace CANopenDriver
{
    /// <summary>
    /// A slave node with its object dictionary, keyed by index * 256 + subindex. Its digital and
    /// analog outputs (0x6200, 0x6411) are wired back to its inputs (0x6000, 0x6401).
    /// </summary>
    public class Slave
    {
        public readonly byte Node;
        public bool OnBus = true;
        public byte State = 127;
        internal SortedDictionary<uint, byte[]> Objects = new SortedDictionary<uint, byte[]>();
        internal HashSet<uint> Writable = new HashSet<uint>();

        public Slave(byte node)
        {
            Node = node;
            Reset(false);
        }

        internal void Reset(bool communication_only)
        {
            Slave d = new Slave();
            d.Put(0x1000, 0, false, BitConverter.GetBytes(0x000F0191u));
            d.Put(0x1001, 0, false, new byte[] { 0 });
            d.Put(0x1005, 0, true, BitConverter.GetBytes(0x80u));
            d.Put(0x1008, 0, false, Encoding.ASCII.GetBytes("IO Node"));
            d.Put(0x100C, 0, true, new byte[2]);
            d.Put(0x100D, 0, true, new byte[1]);
            d.Put(0x1014, 0, true, BitConverter.GetBytes(0x80u + Node));
            d.Put(0x1017, 0, true, new byte[2]);
            d.Put(0x6000, 0, false, new byte[] { 2 });
            d.Put(0x6000, 1, false, new byte[1]);
            d.Put(0x6000, 2, false, new byte[1]);
            d.Put(0x6200, 0, false, new byte[] { 2 });
            d.Put(0x6200, 1, true, new byte[1]);
            d.Put(0x6200, 2, true, new byte[1]);
            d.Put(0x6401, 0, false, new byte[] { 1 });
            d.Put(0x6401, 1, false, new byte[2]);
            d.Put(0x6411, 0, false, new byte[] { 1 });
            d.Put(0x6411, 1, true, new byte[2]);
            foreach (uint key in d.Objects.Keys)
            {
                if (!communication_only || key < 0x200000)
                {
                    Objects[key] = d.Objects[key];
                    if (d.Writable.Contains(key)) Writable.Add(key); else Writable.Remove(key);
                }
            }
        }

        private Slave() { }

        private void Put(ushort index, byte subindex, bool writable, byte[] value)
        {
            Objects[(uint)(index << 8 | subindex)] = value;
            if (writable) Writable.Add((uint)(index << 8 | subindex));
        }

        internal void Store(uint key, byte[] value)
        {
            Objects[key] = value;
            if ((key >> 8) == 0x6200) Objects[0x600000 | (key & 0xFF)] = value;
            if ((key >> 8) == 0x6411) Objects[0x640100 | (key & 0xFF)] = value;
        }

        internal uint Value(ushort index)
        {
            byte[] v = new byte[4];
            Array.Copy(Objects[(uint)index << 8], v, Objects[(uint)index << 8].Length);
            return BitConverter.ToUInt32(v, 0);
        }
    }

    internal class Pdo
    {
        public byte Node, RxTx, Type = 255;
        public ushort Number, Timer;
        public List<uint> Map = new List<uint>();
        public byte[] Last = new byte[0];
    }

    internal class Sync
    {
        public ushort CobId, Timer;
        public uint Times;
        public DateTime Start;
    }

    /// <summary>
    /// One master module. Every call answers a status: 0 success, 25 an SDO abort, else an error.
    /// </summary>
    public class Master
    {
        public const ushort OK = 0, NoModule = 1, NotInitialised = 2, BadParameter = 3, NodeTimeout = 4,
            NoPDO = 5, BadMapEntry = 6, NoEvent = 7, SYNCFull = 8, SDOAbort = 25;

        public static readonly Master[] Slots = Enumerable.Range(0, 8).Select(i => new Master()).ToArray();
        private static readonly Master Absent = new Master();

        /// <summary>Slave nodes on this master's bus, nodes 1 to 3 at first.</summary>
        public SortedDictionary<byte, Slave> Bus = new SortedDictionary<byte, Slave>();
        private bool Initialised;
        private readonly SortedSet<byte> Nodes = new SortedSet<byte>();
        private readonly Dictionary<byte, ushort> Consumer = new Dictionary<byte, ushort>();
        private readonly Dictionary<byte, byte> Reported = new Dictionary<byte, byte>();
        private readonly Dictionary<ushort, Pdo> Pdos = new Dictionary<ushort, Pdo>();
        private readonly List<Sync> Syncs = new List<Sync>();
        private readonly Queue<byte[]> Emcy = new Queue<byte[]>();

        private Master()
        {
            for (byte n = 1; n <= 3; n++) Bus[n] = new Slave(n);
        }

        /// <summary>The master in that slot when the rack holds that module there.</summary>
        internal static Master Find(byte slot, string module)
        {
            return slot < Slots.Length && slot < WinPAC.Rack.Length && WinPAC.Rack[slot] == module ? Slots[slot] : Absent;
        }

        public ushort InitMaster(byte master_node, byte baud)
        {
            if (this == Absent) return NoModule;
            if (Initialised) return NotInitialised;
            if (baud > 7) return BadParameter;
            Clear();
            Initialised = true;
            return OK;
        }

        public ushort ShutdownMaster()
        {
            if (!Initialised) return NotInitialised;
            Clear();
            Initialised = false;
            return OK;
        }

        private void Clear()
        {
            Nodes.Clear(); Consumer.Clear(); Reported.Clear(); Pdos.Clear(); Syncs.Clear(); Emcy.Clear();
        }

        public ushort SetFunctionTimeout(ushort timeout)
        {
            return this == Absent ? NoModule : OK;
        }

        public ushort GetFirmwareVersion(out ushort version)
        {
            // In this stub the version is always 103, whatever the module, whereas a real module
            // reports the firmware it runs.
            version = 103;
            return Initialised ? OK : NotInitialised;
        }

        public ushort ScanNode(out byte count, byte[] nodes)
        {
            count = 0;
            if (!Initialised) return NotInitialised;
            foreach (Slave s in Bus.Values.Where(s => s.OnBus)) nodes[count++] = s.Node;
            return OK;
        }

        public ushort AddNode(byte node)
        {
            if (!Initialised) return NotInitialised;
            if (!Bus.ContainsKey(node) || !Bus[node].OnBus) return NodeTimeout;
            Nodes.Add(node);
            return OK;
        }

        public ushort RemoveNode(byte node)
        {
            if (!Initialised) return NotInitialised;
            if (!Nodes.Remove(node)) return NodeTimeout;
            foreach (ushort cobid in Pdos.Keys.Where(c => Pdos[c].Node == node).ToList()) Pdos.Remove(cobid);
            Consumer.Remove(node);
            Reported.Remove(node);
            return OK;
        }

        /// <summary>The slave of an added node that answers, with the status for none.</summary>
        private ushort Check(byte node, out Slave s)
        {
            s = null;
            if (!Initialised) return NotInitialised;
            if (!Nodes.Contains(node) || !Bus.ContainsKey(node) || !Bus[node].OnBus) return NodeTimeout;
            s = Bus[node];
            return OK;
        }

        public ushort NMTChangeState(byte node, byte command)
        {
            Slave s;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            switch (command)
            {
                case 0x01: s.State = 5; break;
                case 0x02: s.State = 4; break;
                case 0x80: s.State = 127; break;
                case 0x81: s.Reset(false); s.State = 127; break;
                case 0x82: s.Reset(true); s.State = 127; break;
                default: return BadParameter;
            }
            return OK;
        }

        public ushort NMTGetState(byte node, out byte state)
        {
            Slave s;
            ushort status = Check(node, out s);
            state = status == OK ? s.State : (byte)0;
            return status;
        }

        public ushort NMTGuarding(byte node, ushort guardtime, byte lifefactor)
        {
            Slave s;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            s.Store(0x100C00, BitConverter.GetBytes(guardtime));
            s.Store(0x100D00, new byte[] { lifefactor });
            Reported.Remove(node);
            return OK;
        }

        public ushort NMTHeartbeat(byte node, ushort heartbeat, ushort consumer)
        {
            Slave s;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            s.Store(0x101700, BitConverter.GetBytes(heartbeat));
            Consumer[node] = consumer;
            Reported.Remove(node);
            return OK;
        }

        public ushort ChangeSYNCID(byte node, ushort cobid)
        {
            return Store(node, 0x100500, BitConverter.GetBytes((uint)cobid));
        }

        public ushort ChangeEMCYID(byte node, ushort cobid)
        {
            return Store(node, 0x101400, BitConverter.GetBytes((uint)cobid));
        }

        private ushort Store(byte node, uint key, byte[] value)
        {
            Slave s;
            ushort status = Check(node, out s);
            if (status == OK) s.Store(key, value);
            return status;
        }

        public ushort SDOReadData(byte node, ushort index, byte subindex, out uint length, byte[] data)
        {
            Slave s;
            byte[] value;
            length = 0;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            if (!s.Objects.TryGetValue((uint)(index << 8 | subindex), out value))
                value = BitConverter.GetBytes(0x06020000u);
            value.CopyTo(data, 0);
            length = (uint)value.Length;
            return s.Objects.ContainsKey((uint)(index << 8 | subindex)) ? OK : SDOAbort;
        }

        public ushort SDOWriteData(byte node, ushort index, byte subindex, ushort length, byte[] data,
            out ushort reply_length, byte[] reply)
        {
            Slave s;
            uint key = (uint)(index << 8 | subindex);
            uint abort = 0;
            reply_length = 0;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            if (!s.Objects.ContainsKey(key)) abort = 0x06020000;
            else if (!s.Writable.Contains(key)) abort = 0x06010002;
            else if (s.Objects[key].Length != length) abort = 0x06070010;
            if (abort != 0)
            {
                BitConverter.GetBytes(abort).CopyTo(reply, 0);
                reply_length = 4;
                return SDOAbort;
            }
            s.Store(key, data.Take(length).ToArray());
            return OK;
        }

        public ushort InstallPDO(byte node, ushort cobid, byte rxtx, ushort number)
        {
            Slave s;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            if (cobid == 0 || cobid > 0x7FF || rxtx > 1) return BadParameter;
            if (Pdos.ContainsKey(cobid) && Pdos[cobid].Node != node) return NoPDO;
            Pdos[cobid] = new Pdo { Node = node, RxTx = rxtx, Number = number };
            return OK;
        }

        public ushort RemovePDO(byte node, ushort cobid, byte entry)
        {
            Pdo p = Find(cobid);
            if (!Initialised) return NotInitialised;
            if (p == null || p.Node != node) return NoPDO;
            if (entry == 0) Pdos.Remove(cobid);
            else if (entry > p.Map.Count) return BadMapEntry;
            else p.Map.RemoveAt(entry - 1);
            p.Last = Data(p);
            return OK;
        }

        private Pdo Find(ushort cobid)
        {
            Pdo p;
            return Initialised && Pdos.TryGetValue(cobid, out p) ? p : null;
        }

        public ushort ChangePDOID(ushort cobid, ushort new_cobid)
        {
            Pdo p = Find(cobid);
            if (!Initialised) return NotInitialised;
            if (p == null || Pdos.ContainsKey(new_cobid) || new_cobid == 0 || new_cobid > 0x7FF) return NoPDO;
            Pdos.Remove(cobid);
            Pdos[new_cobid] = p;
            return OK;
        }

        public ushort PDOTxType(ushort cobid, byte type)
        {
            Pdo p = Find(cobid);
            if (p == null) return Initialised ? NoPDO : NotInitialised;
            p.Type = type;
            return OK;
        }

        public ushort PDOEventTimer(ushort cobid, ushort timer)
        {
            Pdo p = Find(cobid);
            if (p == null || p.RxTx != 1) return Initialised ? NoPDO : NotInitialised;
            p.Timer = timer;
            return OK;
        }

        /// <summary>
        /// Sets map entry 1 to 8 (one past the last appends). The object must be a mappable one
        /// (index 0x6000 and up, subindex above 0), writable for an RxPDO, of the length given in
        /// bits in the low byte; a PDO maps 64 bits at most.
        /// </summary>
        public ushort DynamicPDO(byte node, ushort cobid, byte rxtx, byte entry, uint map)
        {
            Slave s;
            ushort status = Check(node, out s);
            if (status != OK) return status;
            Pdo p = Find(cobid);
            if (p == null || p.Node != node || p.RxTx != rxtx) return NoPDO;
            List<uint> m = new List<uint>(p.Map);
            uint key = map >> 8;
            if (entry < 1 || entry > m.Count + 1 || !s.Objects.ContainsKey(key) || key < 0x600000 ||
                (key & 0xFF) == 0 || (rxtx == 0 && !s.Writable.Contains(key)) || s.Objects[key].Length * 8 != (map & 0xFF))
                return BadMapEntry;
            if (entry > m.Count) m.Add(map); else m[entry - 1] = map;
            if (m.Sum(e => e & 0xFF) > 64) return BadMapEntry;
            p.Map = m;
            p.Last = Data(p);
            return OK;
        }

        public ushort GetPDOMapInfo(ushort cobid, out ushort number, out byte size, out byte type,
            out ushort timer, out byte count, uint[] map)
        {
            Pdo p = Find(cobid);
            number = timer = 0;
            size = type = count = 0;
            if (p == null) return Initialised ? NoPDO : NotInitialised;
            number = p.Number;
            size = (byte)(p.Map.Sum(e => e & 0xFF) / 8);
            type = p.Type;
            timer = p.Timer;
            count = (byte)p.Map.Count;
            p.Map.CopyTo(map);
            return OK;
        }

        /// <summary>The PDO's data: the values of its mapped objects in order.</summary>
        private byte[] Data(Pdo p)
        {
            return p.Map.SelectMany(e => Bus[p.Node].Objects[e >> 8]).ToArray();
        }

        /// <summary>
        /// Sends an RxPDO. Its bytes from offset on go into the mapped objects in order; fewer
        /// bytes than it maps are refused by the node with EMCY 0x8210.
        /// </summary>
        public ushort PDOWrite(ushort cobid, byte offset, byte length, byte[] data)
        {
            Pdo p = Find(cobid);
            if (p == null || p.RxTx != 0) return Initialised ? NoPDO : NotInitialised;
            if (offset + length > 8) return BadParameter;
            Slave s = Bus[p.Node];
            byte[] d = Data(p);
            if (!s.OnBus) return OK;
            if (offset + length < d.Length)
            {
                Emcy.Enqueue(new byte[] { p.Node, 0x10, 0x82, 0x11, 0, 0, 0, 0, 0 });
                return OK;
            }
            Array.Copy(data, 0, d, offset, d.Length - offset);
            int at = 0;
            foreach (uint e in p.Map)
            {
                s.Store(e >> 8, d.Skip(at).Take((int)(e & 0xFF) / 8).ToArray());
                at += (int)(e & 0xFF) / 8;
            }
            return OK;
        }

        public ushort PDORemote(ushort cobid, out byte length, byte[] data)
        {
            Pdo p = Find(cobid);
            length = 0;
            if (p == null || p.RxTx != 1) return Initialised ? NoPDO : NotInitialised;
            if (!Bus[p.Node].OnBus) return NodeTimeout;
            byte[] d = Data(p);
            d.CopyTo(data, 0);
            length = (byte)d.Length;
            return OK;
        }

        /// <summary>A TxPDO's data, new once after any of its mapped objects changed.</summary>
        public ushort GetPDOLastData(ushort cobid, out byte is_new, out byte length, byte[] data)
        {
            Pdo p = Find(cobid);
            is_new = length = 0;
            if (p == null || p.RxTx != 1) return Initialised ? NoPDO : NotInitialised;
            byte[] d = Data(p);
            is_new = (byte)(d.SequenceEqual(p.Last) ? 0 : 1);
            p.Last = d;
            d.CopyTo(data, 0);
            length = (byte)d.Length;
            return OK;
        }

        /// <summary>
        /// Reports once a node's failure: code 1 guarding (guarding on and the node off the bus),
        /// code 2 heartbeat (heartbeat on and the node off the bus or slower than the consumer time).
        /// </summary>
        public ushort PollingNMTEvent(out byte node, out byte code)
        {
            node = code = 0;
            if (!Initialised) return NotInitialised;
            foreach (byte n in Nodes)
            {
                Slave s = Bus[n];
                ushort consumer;
                Consumer.TryGetValue(n, out consumer);
                uint heartbeat = s.Value(0x1017);
                byte fail = 0;
                if (s.Value(0x100C) > 0 && s.Value(0x100D) > 0 && !s.OnBus) fail = 1;
                else if (heartbeat > 0 && (!s.OnBus || (consumer > 0 && consumer < heartbeat))) fail = 2;
                if (fail == 0) Reported.Remove(n);
                else if (code == 0 && !(Reported.ContainsKey(n) && Reported[n] == fail))
                {
                    Reported[n] = fail;
                    node = n;
                    code = fail;
                }
            }
            return code != 0 ? OK : NoEvent;
        }

        public ushort PollingEMCYEvent(out byte node, byte[] data)
        {
            node = 0;
            if (!Initialised) return NotInitialised;
            if (Emcy.Count == 0) return NoEvent;
            byte[] e = Emcy.Dequeue();
            node = e[0];
            Array.Copy(e, 1, data, 0, 8);
            return OK;
        }

        /// <summary>
        /// Starts or renews a cyclic SYNC (at most 5); timer 0 stops the one with that COB-ID; times
        /// 0 runs on, else it ends after timer x times ms.
        /// </summary>
        public ushort SendSYNCMsg(ushort cobid, ushort timer, uint times)
        {
            if (!Initialised) return NotInitialised;
            Purge();
            Sync y = Syncs.FirstOrDefault(c => c.CobId == cobid);
            if (timer == 0)
            {
                Syncs.Remove(y);
                return OK;
            }
            if (y == null)
            {
                if (Syncs.Count == 5) return SYNCFull;
                Syncs.Add(y = new Sync { CobId = cobid });
            }
            y.Timer = timer;
            y.Times = times;
            y.Start = DateTime.Now;
            return OK;
        }

        public ushort GetCyclicSYNCInfo(ushort[] cobid, ushort[] timer, uint[] times)
        {
            if (!Initialised) return NotInitialised;
            Purge();
            for (int i = 0; i < 5; i++)
            {
                cobid[i] = i < Syncs.Count ? Syncs[i].CobId : (ushort)0;
                timer[i] = i < Syncs.Count ? Syncs[i].Timer : (ushort)0;
                times[i] = i < Syncs.Count ? Syncs[i].Times : 0;
            }
            return OK;
        }

        private void Purge()
        {
            Syncs.RemoveAll(c => c.Times != 0 && (DateTime.Now - c.Start).TotalMilliseconds >= (double)c.Timer * c.Times);
        }
    }
}
