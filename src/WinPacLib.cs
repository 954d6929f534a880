/*
 * Data holders, one per kind of object page, that keep a node object's field values and its list
 * controls between visits. The controls are created here when a holder is made.
 */
using System;
using System.Windows.Forms;

namespace WinPacLib
{
    /// <summary>
    /// Pages of a slave node's objects. NodeArray sets the place and size of their controls.
    /// </summary>
    public class NMTStruct
    {
        public ListBox nmtevent = new ListBox();
        /// <summary>
        /// Load_EDS fills these two combos with "index-sub:" entries, ending in the byte count for
        /// RxPDO and the hex bit count for TxPDO.
        /// </summary>
        public ComboBox rxmapcombo = new ComboBox();
        public ComboBox txmapcombo = new ComboBox();
        /// <summary>
        /// Set by NMTGetState when a node is added, or 0 if that read fails.
        /// </summary>
        public byte nmtstate;
        public UInt16 guardtime;
        public UInt16 lifefactor;
        public UInt16 heartbeat;
        public UInt16 consumer;
        public string protectstr = " None protect";
    }

    public class SYNCStruct
    {
        public UInt16 syncid;
        public UInt16 timer = 1000;
        public UInt32 times;
    }

    public class EMCYStruct
    {
        public UInt16 emcyid;
        public ListBox emcyevent = new ListBox();
    }

    public class SDOStruct
    {
        public UInt16 index = 0x1000;
        public byte subindex;
        public string writedata = "00 00 00 00";
        public ListBox sdolist = new ListBox();
    }

    public class PDOStruct
    {
        public ListBox pdolist = new ListBox();
    }

    public class PDOParaStruct
    {
        public ListBox pdodatalist = new ListBox();
        public ListBox pdomaplist = new ListBox();
        public ListBox pdoparalist = new ListBox();
    }
}
