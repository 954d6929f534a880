/*
 * Drives each object page of a node (NMT, SYNC, EMCY, SDO, RxPDO and TxPDO) by typing into its
 * text boxes and clicking its buttons. It then checks the page lists, the tree and the simulated
 * driver. xUnit creates a new ObjectTests, and so a new App with an I-8123W master in Slot 0 and
 * nodes 1 and 2, for every test, and calls Dispose afterwards. NewPDO creates a PDO and leaves it
 * selected in the tree. Map relies on that selection to fill in and apply one map entry.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CANopenDriver;
using Xunit;

namespace CPMUtility.Tests
{
    /// <summary>The jobs on a node's objects, through the main window's own buttons.</summary>
    public class ObjectTests : IDisposable
    {
        /// <summary>
        /// A new instance for each test means no tree, driver or window state carries over between
        /// tests.
        /// </summary>
        private readonly App app = new App();

        public ObjectTests()
        {
            app.InitMaster("Slot 0: I-8123W", 3);
            app.AddNode(1);
            app.AddNode(2);
        }

        public void Dispose() { app.Dispose(); }

        /// <summary>
        /// Keeps each entry only up to its first '-', so the changing tail of log lines stays out
        /// of comparisons. For example, "Write 6200-..." becomes "Write 6200".
        /// </summary>
        private object[] Lines(ListBox list) { return list.Items.Cast<object>().Select(i => (object)i.ToString().Split('-')[0]).ToArray(); }

        /// <summary>
        /// node is the child index under the first master. Group 3 is the RxPDO entry, and any
        /// other group takes the TxPDO controls. The PDO is looked up by its "0x" + cobid text
        /// because a group can hold several PDOs.
        /// </summary>
        private TreeNode NewPDO(int node, int group, string cobid)
        {
            app.Select(0, node, group);
            app.Type(group == 3 ? "Text_NewRxPDO" : "Text_NewTxPDO", cobid);
            app.Type(group == 3 ? "Text_RxPDONo" : "Text_TxPDONo", "1");
            app.Click(group == 3 ? "Btn_NewRxPDO" : "Btn_NewTxPDO");
            TreeNode pdo = app.Main.AllTree.SelectedNode.Nodes.Cast<TreeNode>().First(n => n.Text == "0x" + cobid);
            app.Main.AllTree.SelectedNode = pdo;
            return pdo;
        }

        /// <summary>
        /// The control names are built from the tab prefix "Rx" or "Tx". The button defaults to
        /// AddMap, and InsertMap and ModifyMap are passed where needed. Each call applies one entry
        /// to the selected PDO.
        /// </summary>
        private void Map(string tab, string index, string subindex, string length, string button = "AddMap")
        {
            app.Type("Text_" + tab + "Index", index);
            app.Type("Text_" + tab + "Subindex", subindex);
            app.Type("Text_" + tab + "Length", length);
            app.Click("Btn_" + tab + button);
        }

        [Fact]
        public void Module_info_shows_firmware_and_dll_versions()
        {
            app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[0];
            // These are the versions the simulated I-8123W in Slot 0 reports, read from the module
            // page.
            Assert.Equal(new[] { "103", "102", "104" }, new[] { "Text_Firmware", "Text_Dll1", "Text_Dll2" }.Select(b => app.Get<TextBox>(b).Text));
            app.InitMaster("Slot 1: I-87123", 3);
            app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[1];
            Assert.Equal("101", app.Get<TextBox>("Text_Dll1").Text);
            // An I-87123 module shows its own Dll1 version and renames the firmware label.
            Assert.Equal("I-87123 Firmware Version:", app.Get<Label>("Lab_Firm").Text);
        }

        [Fact]
        public void NMT_changes_state_sets_guarding_and_heartbeat_and_clears()
        {
            // Select(0, 1) is node 2, which the driver check below reads with node id 2.
            NodeArray node = app.Tag(app.Select(0, 1));
            byte state;
            // Index 2 of Combo_State is the Stop command, as the state text and the event line
            // confirm.
            App.Get<ComboBox>(app.Main, "Combo_State").SelectedIndex = 2;
            app.Click("Btn_ChangeState");
            Assert.Equal(" Node Stop", app.Get<TextBox>("Text_State").Text);
            I8123W.NMTGetState(0, 2, out state);
            Assert.Equal(4, state);
            app.Type("Text_GuardTime", "100");
            app.Type("Text_LifeFactor", "3");
            app.Click("Btn_Guard");
            Assert.Equal(" Guarding Protect: 100, 3", app.Get<TextBox>("Text_ProtectStatus").Text);
            // A heartbeat time of 0 turns protection off, logged as "Stop Protect".
            app.Type("Text_Heartbeat", "0");
            app.Click("Btn_Heartbeat");
            Assert.Equal(" None protect", app.Get<TextBox>("Text_ProtectStatus").Text);
            Assert.Equal(new object[] { " Change State to Stop OK", "Start Guarding Protect ", "Stop Protect " }, Lines(node.NMTPage.nmtevent));
            app.Click("Btn_NMTClear");
            Assert.Empty(node.NMTPage.nmtevent.Items);
        }

        [Fact]
        public void SYNC_changes_its_id_and_lists_the_cyclic_SYNCs_with_their_start()
        {
            app.Select(0, 0, 0);
            Assert.Equal("80", app.Get<TextBox>("Text_SYNCID").Text);
            app.Type("Text_SYNCTimer", "100");
            // Times 0 is listed as Continuous in the SYNC list.
            app.Type("Text_SYNCTimes", "0");
            app.Click("Btn_SendSYNC");
            // The id changes after the first send, so the first list line keeps Cob ID 80 and only
            // the second shows 81.
            app.Type("Text_SYNCID", "81");
            app.Click("Btn_ChangeSYNCID");
            Assert.Equal("SYNC: 0x81", app.Main.AllTree.SelectedNode.Text);
            app.Type("Text_SYNCTimes", "50");
            app.Click("Btn_SendSYNC");
            string[] lines = app.Items("SYNC_List").Cast<string>().ToArray();
            // The part after "--" starts with today's date in yyyy/MM/dd form.
            Assert.StartsWith("Cob ID = 80 , Timer = 100 , Times = Continuous --" + DateTime.Now.ToString("yyyy/MM/dd"), lines[0]);
            Assert.StartsWith("Cob ID = 81 , Timer = 100 , Times = 50 --", lines[1]);
        }

        [Fact]
        public void EMCY_changes_its_id_lists_a_message_and_clears()
        {
            app.Select(0, 0, 1);
            app.Type("Text_EMCYID", "85");
            app.Click("Btn_ChangeEMCYID");
            Assert.Equal("EMCY: 0x85", app.Main.AllTree.SelectedNode.Text);
            // An EMCY entry is expected after sending 01 to object 6411 of node 1 and one timer
            // tick. The message bytes are compared below.
            NewPDO(0, 3, "201");
            Map("Rx", "6411", "01", "2");
            app.Type("Text_RxData", "01");
            app.Click("Btn_RxSend");
            app.Tick();
            NodeArray emcy = app.Tag(app.Main.AllTree.SelectedNode);
            // CommNo 2 is the EMCY object in the child order checked in NodeTests. This shows the
            // tick moved the selection to an EMCY entry.
            Assert.Equal(2, emcy.CommNo);
            Assert.StartsWith("EMCY: 10 82 11 00 00 00 00 00", emcy.EMCYPage.emcyevent.Items[0].ToString());
            app.Click("Btn_EMCYClear");
            Assert.Empty(emcy.EMCYPage.emcyevent.Items);
        }

        [Fact]
        public void SDO_writes_reads_back_reports_an_abort_and_refills_from_a_line()
        {
            ListBox list = app.Tag(app.Select(0, 0, 2)).SDOPage.sdolist;
            app.Type("Text_Index", "6200");
            app.Type("Text_Subindex", "01");
            app.Type("Text_SDOData", "5A");
            app.Click("Btn_SDOWrite");
            app.Click("Btn_ReadSDO");
            app.Type("Text_Index", "2000");
            // The subindex 01 and data from the previous steps are reused. Only the index changes,
            // and this read is expected to end in the abort shown below.
            app.Click("Btn_ReadSDO");
            app.Type("Text_Index", "1000");
            app.Type("Text_Subindex", "00");
            // A write to 1000:00 is expected to be answered with an abort, not OK.
            app.Click("Btn_SDOWrite");
            Assert.Equal(new object[] { "Write 6200", "Read 6200", "Read 2000", "Write 1000" }, Lines(list));
            Assert.Contains(": OK: 5A ", list.Items[1].ToString());
            Assert.Contains(": Abort: 00 00 02 06 ", list.Items[2].ToString());
            Assert.Contains(": Abort: 02 00 01 06 ", list.Items[3].ToString());
            // Selecting a logged line copies its index, subindex and data back into the text
            // boxes.
            list.SelectedIndex = 0;
            Assert.Equal(new[] { "6200", "01", "5A" }, new[] { "Text_Index", "Text_Subindex", "Text_SDOData" }.Select(b => app.Get<TextBox>(b).Text));
        }

        [Fact]
        public void RxPDO_maps_sends_and_changes_its_parameters()
        {
            // A second PDO is made so that removing 0x301 later leaves 0x401 behind.
            NewPDO(0, 3, "301");
            TreeNode pdo = NewPDO(0, 3, "201");
            ListBox map = app.Tag(pdo).RxPDOParaPage.pdomaplist;
            Assert.Equal("Object Index is empty!", App.Answer(() => Map("Rx", "", "01", "1")));
            Map("Rx", "6200", "01", "1");
            Map("Rx", "6200", "02", "1");
            map.SelectedIndex = 0;
            // InsertMap puts the entry before the selected row 0. Typed Rx lengths show as bits in
            // two hex digits: 1 becomes 08 and 2 becomes 10.
            Map("Rx", "6411", "01", "2", "InsertMap");
            Assert.Equal(new object[] { "6411-01:10", "6200-01:08", "6200-02:08" }, map.Items.Cast<object>());
            map.SelectedIndex = 2;
            // ModifyMap replaces row 2 (6200-02) with 6200-01. Deleting row 1 then leaves 6411-01
            // and one 6200-01.
            Map("Rx", "6200", "01", "1", "ModifyMap");
            map.SelectedIndex = 1;
            app.Click("Btn_RxDelMap");
            Assert.Equal(new object[] { "6411-01:10", "6200-01:08" }, map.Items.Cast<object>());
            // Three bytes are sent against a 16-bit and an 8-bit entry. So 6411-01 receives 11 22,
            // which reads back little-endian as 0x2211.
            app.Type("Text_RxData", "11 22 33");
            app.Click("Btn_RxSend");
            Assert.StartsWith("Write 201: 11 22 33: OK", app.Tag(pdo).RxPDOParaPage.pdodatalist.Items[0].ToString());
            // The write is logged both on the PDO's own page and on its RxPDO group page.
            Assert.StartsWith("Write 201: 11 22 33: OK", app.Tag(pdo.Parent).RxPDOPage.pdolist.Items[0].ToString());
            byte[] data = new byte[8];
            uint length;
            Master.Slots[0].SDOReadData(1, 0x6411, 1, out length, data);
            Assert.Equal(0x2211, BitConverter.ToUInt16(data, 0));

            app.Type("Text_RxTransmit", "1");
            app.Click("Btn_SetRxTransmit");
            Assert.Equal("Transmission Type: 1", app.Tag(pdo).RxPDOParaPage.pdoparalist.Items[1]);
            app.Type("Text_RxCobID", "401");
            app.Click("Btn_ChangeRxPDOID");
            // The first master, first node and child 3 make up the RxPDO group. Changing the COB
            // ID renames the PDO's tree entry from 0x201 to 0x401.
            Assert.Equal(new[] { "0x301", "0x401" }, app.Main.AllTree.Nodes[0].Nodes[0].Nodes[3].Nodes.Cast<TreeNode>().Select(n => n.Text));
            app.Select(0, 0, 3);
            // A PDO is removed from the group page by typing its COB ID, not by selecting it.
            app.Type("Text_NewRxPDO", "301");
            app.Click("Btn_RxRemovePDO");
            Assert.Equal(new[] { "0x401" }, app.Main.AllTree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void A_ninth_map_entry_is_refused()
        {
            NewPDO(0, 3, "201");
            for (int i = 0; i < 8; i++) Map("Rx", "6200", "01", "1");
            // The limit is eight entries. The refused ninth one leaves the list at eight.
            Assert.Equal("Each PDO Supports Max 8 Entries!", App.Answer(() => Map("Rx", "6200", "01", "1")));
            Assert.Equal(8, app.Tag(app.Main.AllTree.SelectedNode).RxPDOParaPage.pdomaplist.Items.Count);
        }

        [Fact]
        public void TxPDO_maps_sets_its_timer_and_answers_a_remote_request()
        {
            // Node index 1 is node 2. Tx lengths are typed as 8 and 10 and appear unchanged as :08
            // and :10.
            TreeNode pdo = NewPDO(1, 4, "182");
            Map("Tx", "6000", "01", "8");
            Map("Tx", "6401", "01", "10");
            Assert.Equal(new object[] { "6000-01:08", "6401-01:10" }, app.Tag(pdo).TxPDOParaPage.pdomaplist.Items.Cast<object>());
            app.Type("Text_TxEventTimer", "500");
            app.Click("Btn_SetTxEventTimer");
            app.Type("Text_TxTransmit", "254");
            app.Click("Btn_SetTxTransmit");
            // Parameter lines appear in the order number, transmission type, event timer,
            // whichever was set first.
            Assert.Equal(new object[] { "TxPDO No: 1", "Transmission Type: 254", "Event Timer: 500" }, app.Tag(pdo).TxPDOParaPage.pdoparalist.Items.Cast<object>());
            app.Click("Btn_TxRemote");
            Assert.StartsWith("Remote 182: OK: 00 00 00 ", app.Tag(pdo).TxPDOParaPage.pdodatalist.Items[0].ToString());
            app.Click("Btn_ClearTxList");
            Assert.Empty(app.Tag(pdo).TxPDOParaPage.pdodatalist.Items);
        }

        /// <summary>
        /// The first part checks TxPDO data on the selected node. The second part checks that
        /// guarding and heartbeat failures are logged for nodes of both masters.
        /// </summary>
        [Fact]
        public void Event_timer_lists_failures_of_every_master_and_new_TxPDO_data_of_the_selected_node()
        {
            NewPDO(1, 4, "182");
            Map("Tx", "6000", "01", "8");
            app.Select(0, 1, 2);
            app.Type("Text_Index", "6200");
            app.Type("Text_Subindex", "01");
            app.Type("Text_SDOData", "07");
            // The value 07 written to 6200-01 of node 2 is expected back as the automatic data of
            // TxPDO 0x182.
            app.Click("Btn_SDOWrite");
            TreeNode pdo = app.Select(0, 1, 4).Nodes[0];
            app.Main.AllTree.SelectedNode = pdo;
            app.Tick();
            // Two ticks but only one entry, so unchanged TxPDO data is not listed again.
            app.Tick();
            Assert.Single(app.Tag(pdo).TxPDOParaPage.pdodatalist.Items);
            Assert.StartsWith("Auto 182: 07", app.Tag(pdo).TxPDOParaPage.pdodatalist.Items[0].ToString());

            app.Select(0, 0);
            app.Type("Text_GuardTime", "100");
            app.Type("Text_LifeFactor", "3");
            app.Click("Btn_Guard");
            // Node 1 of slot 0 is guarded and then taken off the bus, so its guarding must fail.
            Master.Slots[0].Bus[1].OnBus = false;
            app.InitMaster("Slot 1: I-87123", 3);
            app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[1];
            app.AddNode(3);
            app.Select(1, 0);
            app.Type("Text_Heartbeat", "1000");
            app.Type("Text_Consumer", "500");
            // Heartbeat is set on node 3 under the second master. The failure must be logged
            // there, even though slot 0 also has an event logged.
            app.Click("Btn_Heartbeat");
            app.Tick();
            app.Tick();
            Assert.StartsWith("Node Guarding Fail", app.Tag(app.Main.AllTree.Nodes[0].Nodes[0]).NMTPage.nmtevent.Items.Cast<object>().Last().ToString());
            Assert.StartsWith("Heartbeat Fail", app.Tag(app.Main.AllTree.Nodes[1].Nodes[0]).NMTPage.nmtevent.Items.Cast<object>().Last().ToString());
        }

        [Fact]
        public void Clicking_a_tab_selects_that_object_of_the_node()
        {
            TreeNode node = app.Select(0, 1);
            TabControl tabs = app.Get<TabControl>("Com_Tab");
            // The tab control gets focus first, as a click would give it. Tab 3 is expected to
            // select the node's third child, the SDO object.
            tabs.Focus();
            tabs.SelectedIndex = 3;
            Assert.Same(node.Nodes[2], app.Main.AllTree.SelectedNode);
        }

        [Fact]
        public void Selecting_a_PDO_from_a_button_of_another_page_keeps_the_PDO_selected()
        {
            TreeNode pdo = NewPDO(0, 3, "201");
            app.Select(0, 0, 2);
            // Focus sits on a button of the SDO page. Selecting the PDO must not let that page's
            // focus pull the selection back.
            app.Get<Button>("Btn_ReadSDO").Focus();
            app.Main.AllTree.SelectedNode = pdo;
            Assert.Same(pdo, app.Main.AllTree.SelectedNode);
        }
    }
}
