/*
 * Tests the Module dialog (MasterInitial) and the master side of the main window, working only
 * through App and the dialog's own controls. Each successful InitMaster adds a row to Config_List
 * and a top-level entry to AllTree. Deleting rows removes both and, once none are left, disables
 * the Add Node and Load EDS menus and the event timer. Several tests place modules in
 * WinPacNet.WinPAC.Rack and check that adding or removing another module keeps API.SlotNo on the
 * selected node's slot. Every test wraps App in using, and the last one checks master state after
 * Dispose.
 */
using System.Linq;
using System.Windows.Forms;
using CANopenDriver;
using Xunit;

namespace CPMUtility.Tests
{
    public class MasterTests
    {
        [Fact]
        public void Initial_Master_adds_and_removes_masters_with_its_buttons()
        {
            using (App app = new App())
            {
                // The second argument selects the baud rate. The assertions in this file pair 3
                // with "125 k bps", 5 with "500 k bps" and 7 with "1000 k bps".
                MasterInitial dialog = app.InitMaster("Slot 0: I-8123W", 3);
                ListBox config = App.Get<ListBox>(dialog, "Config_List");
                Assert.Equal(new object[] { "Slot 0: I-8123W:   125 k bps" }, config.Items.Cast<object>());
                Assert.Equal("Slot 0: I-8123W:   125 k bps", app.Main.AllTree.Nodes[0].Text);
                // One initialised master is enough to turn on the node and EDS menus and the
                // polling timer.
                Assert.True(app.Main.Node_Main.Enabled && app.Main.EDS_Main.Enabled && app.Main.Timer_CheckEvent.Enabled);

                app.InitMaster("Slot 1: I-87123", 7);
                // Only two rows are expected after three calls, so this Slot 2 call must leave
                // Config_List, the tree and IsComOpen unchanged.
                app.InitMaster("Slot 2: Old I-87123", 7);
                Assert.Equal(2, config.Items.Count);
                Assert.Equal(1, app.Main.IsComOpen);
                Assert.Equal("Slot 1: I-87123: 1000 k bps", app.Main.AllTree.Nodes[1].Text);

                // The loop always deletes index 0, because each delete moves the remaining row up.
                // Two passes therefore clear both rows.
                for (int i = 0; i < 2; i++)
                {
                    config.SelectedIndex = 0;
                    App.Click(dialog, "Btn_Del");
                }
                Assert.Empty(config.Items);
                Assert.Empty(app.Main.AllTree.Nodes);
                Assert.False(app.Main.Node_Main.Enabled || app.Main.EDS_Main.Enabled || app.Main.Timer_CheckEvent.Enabled);
                // After the deletions Master_List holds all three slots in slot order, including
                // the one that was never initialised.
                Assert.Equal(new object[] { "Slot 0: I-8123W", "Slot 1: I-87123", "Slot 2: Old I-87123" },
                    App.Get<ListBox>(dialog, "Master_List").Items.Cast<object>());
            }
        }

        [Fact]
        public void Two_I87123_masters_share_the_serial_port()
        {
            using (App app = new App())
            {
                // Slot 3 gets an I-87123W so that this test has two I-87123 masters. IsComOpen is
                // then expected to count both on the one serial port.
                WinPacNet.WinPAC.Rack[3] = "I-87123W";
                app.InitMaster("Slot 1: I-87123", 3);
                app.InitMaster("Slot 3: I-87123", 3);
                Assert.Equal(2, app.Main.IsComOpen);
                Assert.Equal(new[] { "Slot 1: I-87123:   125 k bps", "Slot 3: I-87123:   125 k bps" },
                    app.Main.AllTree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                ushort version;
                // Slot 3 answering its firmware query with OK shows that the second master on the
                // shared port was really initialised.
                Assert.Equal(Master.OK, Master.Slots[3].GetFirmwareVersion(out version));
            }
        }

        /// <summary>
        /// The selected node disappears with its module. A later tick and a click on the module
        /// entry must work without reaching that node.
        /// </summary>
        [Fact]
        public void Removing_the_module_of_the_selected_node_leaves_no_node_to_poll()
        {
            using (App app = new App())
            {
                MasterInitial dialog = app.InitMaster("Slot 0: I-8123W", 3);
                app.AddNode(1);
                app.Select(0, 0);
                App.Get<ListBox>(dialog, "Config_List").SelectedIndex = 0;
                App.Click(dialog, "Btn_Del");
                app.InitMaster("Slot 0: I-8123W", 3);
                // The tick runs after the module is set up again, when the timer is enabled once
                // more but the old node no longer exists.
                app.Tick();
                app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[0];
                Assert.True(app.Get<Panel>("Pal_Firm").Visible);
            }
        }

        [Fact]
        public void Removing_another_module_leaves_the_selection_on_its_own_slot()
        {
            using (App app = new App())
            {
                WinPacNet.WinPAC.Rack[1] = "I-8123W";
                WinPacNet.WinPAC.Rack[2] = "I-87123W";
                MasterInitial dialog = app.InitMaster("Slot 0: I-8123W", 3);
                app.InitMaster("Slot 1: I-8123W", 3);
                app.InitMaster("Slot 2: I-87123", 3);
                app.AddNode(1);
                app.Select(2, 0);
                // Row 1 is Slot 1, the module between the other two. The selected node belongs to
                // Slot 2.
                App.Get<ListBox>(dialog, "Config_List").SelectedIndex = 1;
                App.Click(dialog, "Btn_Del");
                Assert.Equal(2, app.Main.API.SlotNo);
                app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[0];
                Assert.True(app.Get<Panel>("Pal_Firm").Visible);
                // After the deletion Slot 2 has moved up to tree index 1, so Select(1, 0) reaches
                // the same node and SlotNo stays 2.
                app.Select(1, 0);
                Assert.Equal(2, app.Main.API.SlotNo);
            }
        }

        [Fact]
        public void Setting_up_a_module_leaves_the_selection_on_its_own_slot()
        {
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                app.AddNode(1);
                app.Select(0, 0);
                // Setting up a second module must not move API.SlotNo away from the node selected
                // under Slot 0.
                app.InitMaster("Slot 1: I-87123", 3);
                Assert.Equal(0, app.Main.API.SlotNo);
                app.Main.AllTree.SelectedNode = app.Main.AllTree.Nodes[0];
                Assert.True(app.Get<Panel>("Pal_Firm").Visible);
            }
        }

        [Fact]
        public void Reopened_dialog_lists_the_initialised_master_with_its_baud_rate()
        {
            using (App app = new App())
            {
                // Closing the dialog and reopening it from the Module menu must rebuild
                // Config_List from masters that are already initialised.
                app.InitMaster("Slot 1: I-87123", 5).Close();
                // This lets the close be processed before the menu click opens the dialog again.
                Application.DoEvents();
                app.Main.Module_Main.PerformClick();
                Assert.Equal(new object[] { "Slot 1: I-87123:   500 k bps" },
                    App.Get<ListBox>(app.Main.MasterConfig, "Config_List").Items.Cast<object>());
            }
        }

        [Fact]
        public void A_refused_InitMaster_is_reported_and_changes_nothing()
        {
            using (App app = new App())
            {
                app.Main.Module_Main.PerformClick();
                MasterInitial dialog = app.Main.MasterConfig;
                ListBox masters = App.Get<ListBox>(dialog, "Master_List");
                // With an empty rack entry for slot 0, InitMaster is refused. App.Answer returns
                // the text of the message that reports it.
                WinPacNet.WinPAC.Rack[0] = "";
                Assert.Equal("Initialize Master Error = 1", App.Answer(() => app.InitMaster("Slot 0: I-8123W", 3)));
                Assert.Empty(app.Main.AllTree.Nodes);
                // The refused slot stays offered in Master_List, so it can be tried again.
                Assert.Contains("Slot 0: I-8123W", masters.Items.Cast<object>());
            }
        }

        [Fact]
        public void Closing_the_main_window_shuts_every_master_down()
        {
            ushort version;
            using (App app = new App())
            {
                app.InitMaster("Slot 0: I-8123W", 3);
                app.InitMaster("Slot 1: I-87123", 3);
                // I8123W is queried with the slot as its first argument, while the I-87123 in slot
                // 1 is queried through its Master.Slots instance.
                Assert.Equal(Master.OK, I8123W.GetFirmwareVersion(0, out version));
            }
            // Here App has been disposed by the using block. Both slots must now report
            // NotInitialised.
            Assert.Equal(Master.NotInitialised, I8123W.GetFirmwareVersion(0, out version));
            Assert.Equal(Master.NotInitialised, Master.Slots[1].GetFirmwareVersion(out version));
        }
    }
}
