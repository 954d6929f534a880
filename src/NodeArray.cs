/*
 * Keeps one entry per slot, node and communication object. The constructor builds only the one
 * user-interface page that fits CommNo and, for PDOs, CobId, and it sets that page's control
 * positions; all other page fields stay null. The handlers it attaches to the NMT map combos and
 * the SDO list parse the selected text. They copy the pieces into text boxes on the main form held
 * in MForm, which is assigned before any handler is attached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinPacLib;

namespace CPMUtility
{
    public class NodeArray 
    {        
        public byte SlotNo; // Slot number of CPM
        public byte NodeNo; // Node number in CPM
        public byte CommNo; // Communication object number of NMT/SYNC/EMCY/SDO/RxPDO/TxPDO
        /// <summary>
        /// For communication 4 or 5, zero builds the PDO list page and any other value builds the
        /// PDO parameter page.
        /// </summary>
        public UInt16 CobId;
        public NMTStruct NMTPage; // User Interface of NMT
        public SYNCStruct SYNCPage; // User Interface of SYNC
        public EMCYStruct EMCYPage; // User Interface of EMCY
        public SDOStruct SDOPage; // User Interface of SDO
        public PDOStruct RxPDOPage; // User Interface of RxPDO
        public PDOStruct TxPDOPage; // User Interface of TxPDO
        public PDOParaStruct RxPDOParaPage; // User Interface of RxPDO Para
        public PDOParaStruct TxPDOParaPage; // User Interface of TxPDO Para
        /// <summary>
        /// The main form whose text boxes the selection handlers fill; it is set only by the
        /// constructor.
        /// </summary>
        private CPMUtility MForm;

        /// <summary>
        /// The page is chosen from the communication number: 0 (with a nonzero node) gives NMT, 1
        /// SYNC, 2 EMCY, 3 SDO, 4 RxPDO and 5 TxPDO. Any other value, or node 0 with communication
        /// 0, leaves every page null.
        /// </summary>
        public NodeArray(CPMUtility main_form, byte slot, byte node, byte communication, UInt16 cobid)
        {
            MForm = main_form;
            SlotNo = slot;
            NodeNo = node;
            CommNo = communication;
            CobId = cobid;
            // Node 0 never gets an NMT page, so its map-combo handlers are never attached.
            if ((node != 0) && (communication == 0))
            {
                NMTPage = new NMTStruct();
                NMTPage.nmtevent.Location = new Point(9, 215);
                NMTPage.nmtevent.Size = new Size(400, 114);
                // The Rx and Tx map combos get the same location and size.
                NMTPage.rxmapcombo.Location = new Point(9, 114);
                NMTPage.rxmapcombo.Size = new Size(121, 23);
                NMTPage.txmapcombo.Location = new Point(9, 114);
                NMTPage.txmapcombo.Size = new Size(121, 23);
                // These handlers read NMTPage, which is built only in this branch, so they are
                // attached only here.
                NMTPage.rxmapcombo.SelectedIndexChanged += new EventHandler(this.rxmapcombo_SelectedIndexChanged);
                NMTPage.txmapcombo.SelectedIndexChanged += new EventHandler(this.txmapcombo_SelectedIndexChanged);
            }
            if (communication == 1) SYNCPage = new SYNCStruct();
            if (communication == 2)
            {
                EMCYPage = new EMCYStruct();
                EMCYPage.emcyevent.Location = new Point(9, 56);
                EMCYPage.emcyevent.Size = new Size(400, 274);
            }
            if (communication == 3)
            {
                SDOPage = new SDOStruct();
                // The handler is attached before the list is positioned; it reads the control
                // through sender rather than through SDOPage.
                SDOPage.sdolist.SelectedIndexChanged += new EventHandler(this.sdolist_SelectedIndexChanged);
                SDOPage.sdolist.Location = new Point(9, 114);
                SDOPage.sdolist.Size = new Size(400, 210);
            }
            if (communication == 4)
            {
                // A zero CobId gives one large list. Any other value gives three lists: data
                // across the bottom, and the map and parameter lists stacked on the right.
                if (cobid == 0)
                {
                    RxPDOPage = new PDOStruct();
                    RxPDOPage.pdolist.Location = new Point(9, 104);							// RxPDO list
                    RxPDOPage.pdolist.Size = new Size(400, 226);
                }
                else
                {
                    RxPDOParaPage = new PDOParaStruct();
                    RxPDOParaPage.pdodatalist.Location = new Point(9, 236);						// RxPDO data list
                    RxPDOParaPage.pdodatalist.Size = new Size(400, 98);
                    RxPDOParaPage.pdomaplist.Location = new Point(260, 100);						// RxPDO map list
                    RxPDOParaPage.pdomaplist.Size = new Size(149, 130);
                    RxPDOParaPage.pdoparalist.Location = new Point(260, 24);						// RxPDO para list
                    RxPDOParaPage.pdoparalist.Size = new Size(149, 50);
                }
            }
            // Same layout as the RxPDO branch, built into the Tx fields instead.
            if (communication == 5)
            {
                if (cobid == 0)
                {
                    TxPDOPage = new PDOStruct();
                    TxPDOPage.pdolist.Location = new Point(9, 104);							// TxPDO list
                    TxPDOPage.pdolist.Size = new Size(400, 226);
                }
                else
                {
                    TxPDOParaPage = new PDOParaStruct();
                    TxPDOParaPage.pdodatalist.Location = new Point(9, 236);						// TxPDO data list
                    TxPDOParaPage.pdodatalist.Size = new Size(400, 98);
                    TxPDOParaPage.pdomaplist.Location = new Point(260, 100);						// TxPDO map list
                    TxPDOParaPage.pdomaplist.Size = new Size(149, 130);
                    TxPDOParaPage.pdoparalist.Location = new Point(260, 24);						// TxPDO para list
                    TxPDOParaPage.pdoparalist.Size = new Size(149, 50);
                }
            }
        }
        
        /// <summary>
        /// The selected item splits on '-' and ':' into index, subindex and length, e.g. "6000-1:8"
        /// gives 6000, 1 and 8. A cleared selection leaves the entry fields as they are.
        /// </summary>
        private void rxmapcombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (NMTPage.rxmapcombo.SelectedIndex == -1) return;
            char[] split = new char[] { '-', ':' };
            string[] words = NMTPage.rxmapcombo.Text.Split(split);
            MForm.Text_RxIndex.Text = words[0];
            MForm.Text_RxSubindex.Text = words[1];
            MForm.Text_RxLength.Text = words[2];
        }

        /// <summary>
        /// Same parsing as the Rx handler, e.g. "6000-1:8" gives 6000, 1 and 8, but the results go
        /// to the Tx index, subindex and length boxes.
        /// </summary>
        private void txmapcombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (NMTPage.txmapcombo.SelectedIndex == -1) return;
            char[] split = new char[] { '-', ':' };
            string[] words = NMTPage.txmapcombo.Text.Split(split);
            MForm.Text_TxIndex.Text = words[0];
            MForm.Text_TxSubindex.Text = words[1];
            MForm.Text_TxLength.Text = words[2];
        }

        /// <summary>
        /// Splitting on space, '-' and ':' makes words[0] the leading tag, words[1] the index and
        /// words[2] the subindex. For example, "W 1017-0: 1000" splits into "W", "1017", "0", "",
        /// "1000".
        /// </summary>
        private void sdolist_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (((ListBox)sender).SelectedIndex != -1)
            {
                char[] split = new char[] { ' ', '-', ':' };
                string sdobuf = ((ListBox)sender).Text;
                string[] words = sdobuf.Split(split);
                MForm.Text_Index.Text = words[1];
                MForm.Text_Subindex.Text = words[2];
                // Only entries starting with "W" copy a data value; for others the SDO data box
                // keeps its previous text.
                if (sdobuf.Substring(0, 1) == "W")
                {
                    // The text is split again on ':' alone, so the data is the whole piece after
                    // the first ':' up to any second ':'. It may hold spaces or '-' and is then
                    // trimmed; in the example, " 1000" becomes "1000".
                    string[] words1 = sdobuf.Split(':');
                    MForm.Text_SDOData.Text = words1[1].Trim();
                }
            }
        }

    }  
}
