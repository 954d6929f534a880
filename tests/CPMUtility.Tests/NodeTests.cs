/*
 * Tests adding, removing, scanning, EDS loading and resetting of nodes through the Add Node dialog
 * and the node pages. Each added node becomes a child of its master's tree entry, and the children
 * are sorted by node id whatever order they were added in. Every node gets five object children
 * tagged with CommNo 1 to 5. Scan_List offers only node ids that are on the bus and not yet added,
 * and a deleted node returns to it. A reset rebuilds the node's branch and page with default ids
 * and moves the selection onto the new branch.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CANopenDriver;
using Xunit;

namespace CPMUtility.Tests
{
    public class NodeTests
    {
        [Fact]
        public void Add_Node_adds_nodes_with_their_objects_and_removes_one()
        {
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                // Node 3 is added before node 1 to show that the tree lists nodes by id, not by
                // insertion order.
                app.AddNode(3);
                app.AddNode(1);
                TreeNodeCollection nodes = app.Main.AllTree.Nodes[0].Nodes;
                Assert.Equal(new[] { "Node 001: IO Node", "Node 003: IO Node" }, nodes.Cast<TreeNode>().Select(n => n.Text));
                // nodes[1] is Node 003. Its EMCY id is 0x83, while node 1 in the reset test shows
                // 0x81.
                Assert.Equal(new[] { "SYNC: 0x80", "EMCY: 0x83", "SDO", "RxPDO", "TxPDO" },
                    nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The CommNo values 1 to 5 follow the children in order SYNC, EMCY, SDO, RxPDO,
                // TxPDO. Other tests use this order to tell which object is selected.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, nodes[1].Nodes.Cast<TreeNode>().Select(n => app.Tag(n).CommNo));
                Assert.Equal(127, app.Tag(nodes[0]).NMTPage.nmtstate);
                // Nodes 1 and 3 are already added, so only node 2 of the simulated bus is left to
                // offer.
                Assert.Equal(new object[] { "Node 002" }, App.Get<ListBox>(app.Main.AddNode, "Scan_List").Items.Cast<object>());

                App.Get<ListBox>(app.Main.AddNode, "Node_List").SelectedItem = "Node 001";
                App.Click(app.Main.AddNode, "Btn_Del");
                Assert.Equal(new[] { "Node 003: IO Node" }, nodes.Cast<TreeNode>().Select(n => n.Text));
                byte state;
                // NodeTimeout from the driver shows the node was removed from the master as well
                // as from the tree.
                Assert.Equal(Master.NodeTimeout, I8123W.NMTGetState(0, 1, out state));
                // The deleted node goes back into Scan_List in id order, ahead of node 2.
                Assert.Equal(new object[] { "Node 001", "Node 002" }, App.Get<ListBox>(app.Main.AddNode, "Scan_List").Items.Cast<object>());
            }
        }

        [Fact]
        public void After_removing_an_unselected_node_the_next_selection_loads_its_page()
        {
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                app.AddNode(1);
                app.AddNode(2);
                // The module entry is selected, not node 2, so this is the deletion of an
                // unselected node.
                app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[0];
                App.Get<ListBox>(app.Main.AddNode, "Node_List").SelectedItem = "Node 002";
                App.Click(app.Main.AddNode, "Btn_Del");
                app.Select(0, 0);
                Assert.True(app.Get<TabControl>("Com_Tab").Enabled);
                // Loading node 1's page must still set Com_Tab enabled and API.NodeNo to 1.
                Assert.Equal(1, app.Main.API.NodeNo);
            }
        }

        [Fact]
        public void Removing_the_selected_node_leaves_its_page_and_the_module_page_loads()
        {
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                app.AddNode(1);
                // Node 1's NMT event list is kept so that, after the delete, the test can check it
                // has been taken off the first Com_Tab page.
                ListBox events = app.Tag(app.Select(0, 0)).NMTPage.nmtevent;
                App.Get<ListBox>(app.Main.AddNode, "Node_List").SelectedItem = "Node 001";
                App.Click(app.Main.AddNode, "Btn_Del");
                app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[0];
                Assert.True(app.Get<Panel>("Pal_Firm").Visible);
                Assert.False(app.Get<TabControl>("Com_Tab").TabPages[0].Controls.Contains(events));
            }
        }

        [Fact]
        public void A_node_off_the_bus_is_not_listed()
        {
            using (App app = new App())
            {
                // The bus is changed before InitMaster, so the scan for slot 1 never sees node 2.
                Master.Slots[1].Bus[2].OnBus = false;
                app.InitMaster("Slot 1: I-87123", 3);
                app.Main.Node_Main.PerformClick();
                Assert.Equal(new object[] { "Node 001", "Node 003" }, App.Get<ListBox>(app.Main.AddNode, "Scan_List").Items.Cast<object>());
            }
        }

        [Fact]
        public void Loaded_EDS_fills_the_map_combos_and_a_picked_entry_lands_in_the_map()
        {
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                app.AddNode(2);
                app.Main.EDS_Main.PerformClick();
                // Slave.eds is read from the test output folder. The first argument is the node id
                // the EDS is loaded for.
                app.Main.AddNode.Load_EDS(2, Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Slave.eds"));
                NodeArray node = app.Tag(app.Main.AllTree.Nodes[0].Nodes[0]);
                // IfEDS is indexed here by slot 0 and node id 2.
                Assert.True(app.Main.IfEDS[0, 2]);
                Assert.Equal(new object[] { "Node 002: EDS" }, App.Get<ListBox>(app.Main.AddNode, "Scan_List").Items.Cast<object>());
                // The combo entries use the form index-subindex:length. The EDS objects are split
                // into those offered for RxPDO mapping and those offered for TxPDO mapping.
                Assert.Equal(new object[] { "6200-01:1", "6200-02:1", "6411-01:2" }, node.NMTPage.rxmapcombo.Items.Cast<object>());
                Assert.Equal(new object[] { "6000-01:08", "6000-02:08", "6200-01:08", "6200-02:08", "6401-01:10", "6411-01:10" },
                    node.NMTPage.txmapcombo.Items.Cast<object>());

                // After the EDS load, node 2 is the only node under the master, so index 0
                // addresses it. Group 3 is its RxPDO entry.
                app.Select(0, 0, 3);
                app.Type("Text_NewRxPDO", "202");
                app.Type("Text_RxPDONo", "1");
                app.Click("Btn_NewRxPDO");
                TreeNode pdo = app.Select(0, 0, 3).Nodes[0];
                app.Main.AllTree.SelectedNode = pdo;
                // Index 2 is "6411-01:2". In the map list it appears as "6411-01:10", the same
                // form a typed Rx length of 2 produces.
                node.NMTPage.rxmapcombo.SelectedIndex = 2;
                app.Click("Btn_RxAddMap");
                app.Select(0, 0, 4);
                app.Type("Text_NewTxPDO", "182");
                app.Type("Text_TxPDONo", "1");
                app.Click("Btn_NewTxPDO");
                TreeNode txpdo = app.Main.AllTree.SelectedNode.Nodes[0];
                app.Main.AllTree.SelectedNode = txpdo;
                // Index 4 of the Tx combo is "6401-01:10", which lands in the TxPDO map unchanged.
                node.NMTPage.txmapcombo.SelectedIndex = 4;
                app.Click("Btn_TxAddMap");
                Assert.Equal(new object[] { "6411-01:10" }, app.Tag(pdo).RxPDOParaPage.pdomaplist.Items.Cast<object>());
                Assert.Equal(new object[] { "6401-01:10" }, app.Tag(txpdo).TxPDOParaPage.pdomaplist.Items.Cast<object>());
                // Clearing both combo selections must not clear the text boxes that picking an
                // entry filled, so Text_TxIndex keeps 6401.
                node.NMTPage.rxmapcombo.SelectedIndex = -1;
                node.NMTPage.txmapcombo.SelectedIndex = -1;
                Assert.Equal("6401", app.Get<TextBox>("Text_TxIndex").Text);
            }
        }

        [Fact]
        public void Reset_Node_rebuilds_the_node_with_its_defaults()
        {
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                app.AddNode(1);
                app.Select(0, 0, 0);
                // The SYNC id is changed to 0x90 first, so the reset can be seen restoring the
                // default 0x80.
                app.Type("Text_SYNCID", "90");
                app.Click("Btn_ChangeSYNCID");
                Assert.Equal("SYNC: 0x90", app.Main.AllTree.SelectedNode.Text);
                // Combo_State index 4 is expected to log Reset Communication and index 3 Reset
                // Node, as the message check below shows.
                foreach (int command in new[] { 4, 3 })
                {
                    // The old event list is taken before each reset. Afterwards it must be gone
                    // from the tab and the new node's list must be there.
                    ListBox events = app.Tag(app.Select(0, 0)).NMTPage.nmtevent;
                    App.Get<ComboBox>(app.Main, "Combo_State").SelectedIndex = command;
                    app.Click("Btn_ChangeState");
                    TreeNode node = app.Main.AllTree.Nodes[0].Nodes[0];
                    Assert.Equal("Node 001: IO Node", node.Text);
                    Assert.Equal(new[] { "SYNC: 0x80", "EMCY: 0x81", "SDO", "RxPDO", "TxPDO" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    // After the rebuild, the selection is expected on the new tree node, not left
                    // on the removed one.
                    Assert.Same(node, app.Main.AllTree.SelectedNode);
                    Control.ControlCollection tab = app.Get<TabControl>("Com_Tab").TabPages[0].Controls;
                    Assert.Equal("True False", tab.Contains(app.Tag(node).NMTPage.nmtevent) + " " + tab.Contains(events));
                    Assert.Equal(command == 3 ? " Change State to Reset Node OK" : " Change State to Reset Communication OK",
                        app.Tag(node).NMTPage.nmtevent.Items.Cast<object>().Last());
                }
            }
        }
    }
}
