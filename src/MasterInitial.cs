/*
 * Lets the user start and stop master modules in the host's slots, keeping the main form's
 * per-slot records and tree view in step. On load it reads the slot count and detects each slot's
 * module, either directly or by a serial query. It then lists each detected master under either
 * "Total Module" (not started) or "Config Status" (started, with its baud rate). The two arrow
 * buttons move an entry between those lists by starting or shutting down the master through the
 * main form's API object. The main form's IsComOpen acts as a use count on the one serial port
 * shared by I-87123 masters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CPMUtility
{
    /// <summary>
    /// Dialog that initializes and shuts down the master modules.
    /// </summary>
    public class MasterInitial : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox Master_List;
		private System.Windows.Forms.ListBox Baud_List;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Btn_Add;
		private System.Windows.Forms.ListBox Config_List;
		private System.Windows.Forms.Button Btn_Del;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Main form whose ModuleType, IsMasterInital, MasterBaud, IsComOpen, ComPort and API
		/// members every handler below reads and writes.
		/// </summary>
		private CPMUtility MForm;
	
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The order of Baud_List's items matters: the selected index 0 to 7 is the baud code
		/// passed to InitMaster and stored in MasterBaud.
		/// </summary>
		private void InitializeComponent()
		{
		    this.Master_List = new System.Windows.Forms.ListBox();
		    this.Baud_List = new System.Windows.Forms.ListBox();
		    this.label1 = new System.Windows.Forms.Label();
		    this.label2 = new System.Windows.Forms.Label();
		    this.Btn_Add = new System.Windows.Forms.Button();
		    this.Config_List = new System.Windows.Forms.ListBox();
		    this.Btn_Del = new System.Windows.Forms.Button();
		    this.label3 = new System.Windows.Forms.Label();
		    this.SuspendLayout();
		    // 
		    // Master_List
		    // 
		    this.Master_List.Location = new System.Drawing.Point(3, 30);
		    this.Master_List.Name = "Master_List";
		    this.Master_List.Size = new System.Drawing.Size(106, 130);
		    this.Master_List.TabIndex = 0;
		    // 
		    // Baud_List
		    // 
		    this.Baud_List.Items.Add("    10 k bps");
		    this.Baud_List.Items.Add("    20 k bps");
		    this.Baud_List.Items.Add("    50 k bps");
		    this.Baud_List.Items.Add("  125 k bps");
		    this.Baud_List.Items.Add("  250 k bps");
		    this.Baud_List.Items.Add("  500 k bps");
		    this.Baud_List.Items.Add("  800 k bps");
		    this.Baud_List.Items.Add("1000 k bps");
		    this.Baud_List.Location = new System.Drawing.Point(115, 30);
		    this.Baud_List.Name = "Baud_List";
		    this.Baud_List.Size = new System.Drawing.Size(77, 130);
		    this.Baud_List.TabIndex = 0;
		    // 
		    // label1
		    // 
		    this.label1.Location = new System.Drawing.Point(16, 9);
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size(89, 18);
		    this.label1.Text = "Total Module";
		    // 
		    // label2
		    // 
		    this.label2.Location = new System.Drawing.Point(123, 9);
		    this.label2.Name = "label2";
		    this.label2.Size = new System.Drawing.Size(69, 18);
		    this.label2.Text = "Baud rate";
		    // 
		    // Btn_Add
		    // 
		    this.Btn_Add.Location = new System.Drawing.Point(198, 48);
		    this.Btn_Add.Name = "Btn_Add";
		    this.Btn_Add.Size = new System.Drawing.Size(44, 37);
		    this.Btn_Add.TabIndex = 3;
		    this.Btn_Add.Text = ">";
		    this.Btn_Add.Click += new System.EventHandler(this.Btn_Add_Click);
		    // 
		    // Config_List
		    // 
		    this.Config_List.Location = new System.Drawing.Point(248, 30);
		    this.Config_List.Name = "Config_List";
		    this.Config_List.Size = new System.Drawing.Size(166, 130);
		    this.Config_List.TabIndex = 0;
		    // 
		    // Btn_Del
		    // 
		    this.Btn_Del.Location = new System.Drawing.Point(198, 103);
		    this.Btn_Del.Name = "Btn_Del";
		    this.Btn_Del.Size = new System.Drawing.Size(44, 37);
		    this.Btn_Del.TabIndex = 3;
		    this.Btn_Del.Text = "<";
		    this.Btn_Del.Click += new System.EventHandler(this.Btn_Del_Click);
		    // 
		    // label3
		    // 
		    this.label3.Location = new System.Drawing.Point(289, 9);
		    this.label3.Name = "label3";
		    this.label3.Size = new System.Drawing.Size(92, 18);
		    this.label3.Text = "Config Status";
		    // 
		    // MasterInitial
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.AutoScroll = true;
		    this.ClientSize = new System.Drawing.Size(417, 171);
		    this.Controls.Add(this.Btn_Del);
		    this.Controls.Add(this.Btn_Add);
		    this.Controls.Add(this.label3);
		    this.Controls.Add(this.label2);
		    this.Controls.Add(this.label1);
		    this.Controls.Add(this.Baud_List);
		    this.Controls.Add(this.Config_List);
		    this.Controls.Add(this.Master_List);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.Location = new System.Drawing.Point(100, 100);
		    this.Name = "MasterInitial";
		    this.Text = "Initial Master";
		    this.Load += new System.EventHandler(this.MasterInitial_Load);
		    this.ResumeLayout(false);
		}

		public MasterInitial()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
       
        /// <summary>
        /// The constructor the handlers rely on, since it sets MForm.
        /// </summary>
        public MasterInitial(CPMUtility main_Form)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MForm = main_Form;
        }

        private void MasterInitial_Load(object sender, System.EventArgs e)
        {
            int Module_Type;
            UInt16 i;
            UInt16 Slot_Count;
            string ComModule_Name = "";
            IntPtr port_handle;
            bool IsComOpen = false;

            // The count is narrowed to a byte and accepted only from 1 to 8, so every slot index
            // fits one digit.
            Slot_Count = (byte)PAC.pac_GetSlotCount();
            if (Slot_Count == 0 || Slot_Count > 8)
            {
                MessageBox.Show("Host error.");
                this.Close();
                return;
            }
            // An already open shared port is borrowed; otherwise a port is opened for the
            // detection pass alone. If that open fails, only I-87123 detection is skipped.
            if (MForm.IsComOpen != 0)
            {
                port_handle = MForm.ComPort;
                IsComOpen = true;
            }
            else
            {
                port_handle = PAC.uart_Open("");
                if ((int)port_handle == -1)
                {
                    MessageBox.Show("Serial port open fail, I-87k serial module will not be used.");
                }
                else
                {
                    IsComOpen = true;
                }
            }
            // Each slot is sorted into a list. A started master is rebuilt from MasterBaud so that
            // it survives closing and reopening this dialog.
            for (i = 0; i < Slot_Count; i++)
            {
                Module_Type = PAC.pac_GetModuleName((byte)i, ref ComModule_Name);
                // Code 123 is a master sitting directly in the slot.
                if (Module_Type == 123)
                {
                    MForm.ModuleType[i] = (int)FUNCTION.I8123;
                    if (MForm.IsMasterInital[i])
                    {
                        string baud_rate = "";
                        // Codes 0 to 7 map to Baud_List's labels, so the entry matches what
                        // Btn_Add_Click builds. Example: slot 2 at code 4 gives "Slot 2: I-8123W:
                        // 250 k bps". Any other code leaves the suffix empty.
                        switch (MForm.MasterBaud[i])
                        {
                            case 0:
                                baud_rate = ":     10 k bps";
                                break;
                            case 1:
                                baud_rate = ":     20 k bps";
                                break;
                            case 2:
                                baud_rate = ":     50 k bps";
                                break;
                            case 3:
                                baud_rate = ":   125 k bps";
                                break;
                            case 4:
                                baud_rate = ":   250 k bps";
                                break;
                            case 5:
                                baud_rate = ":   500 k bps";
                                break;
                            case 6:
                                baud_rate = ":   800 k bps";
                                break;
                            case 7:
                                baud_rate = ": 1000 k bps";
                                break;
                        }
                        Config_List.Items.Add("Slot " + i.ToString("D") + ": I-8123W" + baud_rate);
                    }
                    else
                    {
                        Master_List.Items.Add("Slot " + i.ToString("D") + ": I-8123W");
                    }
                }
                else if (Module_Type == 255)
                {
                    if (IsComOpen)
                    {
                        byte[] Send, Rece;
                        Send = new byte[10];
                        Rece = new byte[10];
                        Send[0] = (byte)'$';
                        Send[1] = (byte)'0';
                        Send[2] = (byte)'0';
                        Send[3] = (byte)'M';
                        Send[4] = 0;
                        if (PAC.uart_SendCmd(port_handle, Send, Rece) == true)
                        {
                            if (Rece[0] == (byte)'!' && Rece[1] == (byte)'0' && Rece[2] == (byte)'0' &&
                                Rece[3] == (byte)'8' && Rece[4] == (byte)'7' && Rece[5] == (byte)'1' &&
                                Rece[6] == (byte)'2' && Rece[7] == (byte)'3')
                            {
                                // Only a reply whose ninth byte is 'W' is registered as a usable
                                // I-87123.
                                if (Rece[8] == (byte)'W')
                                {
                                    MForm.ModuleType[i] = (int)FUNCTION.I87123;
                                    if (MForm.IsMasterInital[i])
                                    {
                                        string baud_rate = "";
                                        // Same code-to-label mapping as for the I-8123W above.
                                        switch (MForm.MasterBaud[i])
                                        {
                                            case 0:
                                                baud_rate = ":     10 k bps";
                                                break;
                                            case 1:
                                                baud_rate = ":     20 k bps";
                                                break;
                                            case 2:
                                                baud_rate = ":     50 k bps";
                                                break;
                                            case 3:
                                                baud_rate = ":   125 k bps";
                                                break;
                                            case 4:
                                                baud_rate = ":   250 k bps";
                                                break;
                                            case 5:
                                                baud_rate = ":   500 k bps";
                                                break;
                                            case 6:
                                                baud_rate = ":   800 k bps";
                                                break;
                                            case 7:
                                                baud_rate = ": 1000 k bps";
                                                break;
                                        }
                                        Config_List.Items.Add("Slot " + i.ToString("D") + ": I-87123" + baud_rate);
                                    }
                                    else
                                    {
                                        Master_List.Items.Add("Slot " + i.ToString("D") + ": I-87123");
                                    }
                                }
                                else
                                {
                                    // Listed for the user but given type 0, which Btn_Add_Click
                                    // skips, so it can never be started.
                                    Master_List.Items.Add("Slot " + i.ToString("D") + ": Old I-87123");
                                    MForm.ModuleType[i] = 0;
                                }
                            }
                        }
                    }
                }
            }
            // Only a port this method opened is closed; a borrowed port stays open for its running
            // masters.
            if (MForm.IsComOpen == 0)
            {
                if (IsComOpen)
                {
                    PAC.uart_Close(port_handle);
                }
            }
        }
        /// <summary>
        /// Starts the master chosen in Master_List at the chosen baud. It runs only when both lists
        /// have a selection, and it moves the entry to Config_List and adds a root tree node for
        /// the slot.
        /// </summary>
        private void Btn_Add_Click(object sender, System.EventArgs e)
        {
            if (Master_List.SelectedIndex != -1 && Baud_List.SelectedIndex != -1)
            {
                UInt16 Status;
                byte Slot;
                IntPtr port_handle;

                // The selection's slot, which the API fields name again after InitMaster.
                byte SelSlot = MForm.API.SlotNo;

                // The slot number is parsed from the entry text, such as "Slot 3: I-87123".
                Slot = MForm.API.GetSlot(Master_List.Text);
                // Type 0 marks an old I-87123, and nothing is done for it.
                if (MForm.ModuleType[Slot] != 0)
                {
                    if (MForm.ModuleType[Slot] == (int)FUNCTION.I87123)
                    {
                        // The first I-87123 master opens the shared port and later ones only raise
                        // the count. A failed open returns before the count changes.
                        if (MForm.IsComOpen == 0)
                        {
                            port_handle = PAC.uart_Open("");
                            if ((int)port_handle == -1)
                            {
                                MessageBox.Show("Serial port open fail.");
                                return;
                            }
                            else
                            {
                                MForm.IsComOpen++;
                                MForm.ComPort = port_handle;
                            }
                        }
                        else
                        {
                            MForm.IsComOpen++;
                        }
                        MForm.API.Port_Handle = MForm.ComPort;
                    }
                    MForm.API.Func_Type = MForm.ModuleType[Slot];
                    MForm.API.SlotNo = Slot;
                    // Slower rates get longer timeouts: index 0 (10 k bps) gives (7-0)*500+1000 =
                    // 4500, and index 7 (1000 k bps) gives 1000.
                    MForm.API.Fun_Timeout = (UInt16)((7 - (byte)Baud_List.SelectedIndex) * 500 + 1000);

                    MForm.API.SetFunctionTimeout(MForm.API.Fun_Timeout);
                    Status = MForm.API.InitMaster(0, (byte)Baud_List.SelectedIndex);
                    // With a node or object selected, its page buttons keep working on its own slot.
                    if (MForm.API.NodeNo != 0)
                    {
                        MForm.API.Func_Type = MForm.ModuleType[SelSlot];
                        MForm.API.SlotNo = SelSlot;
                    }
                    if (Status != 0)
                    {
                        // A refused I-87123 master gives up its use of the port, closing it if last.
                        if (MForm.ModuleType[Slot] == (int)FUNCTION.I87123 && --MForm.IsComOpen == 0)
                        {
                            PAC.uart_Close(MForm.ComPort);
                        }
                        MessageBox.Show("Initialize Master Error = " + Status.ToString("D"));
                        return;
                    }
                    // Recorded only after a zero status, so a failed start leaves the slot
                    // unstarted in both lists.
                    MForm.IsMasterInital[Slot] = true;
                    MForm.MasterBaud[Slot] = (byte)Baud_List.SelectedIndex;
                    // The entry is added before RemoveAt because both texts are read from the
                    // current selections.
                    Config_List.Items.Add(Master_List.Text + ": " + Baud_List.Text);
                    Master_List.Items.RemoveAt(Master_List.SelectedIndex);

                    TreeNode MainNode = new TreeNode();
                    // Selecting the new last item makes Config_List.Text return its text for the
                    // node label.
                    Config_List.SelectedIndex = Config_List.Items.Count - 1;
                    MainNode.Text = Config_List.Text;
                    // The tag holds the slot with zero node and object, which marks this as a
                    // module-level node.
                    NodeArray MyNode = new NodeArray(MForm, Slot, 0, 0, 0);
                    MainNode.Tag = MyNode;
                    MForm.RemoveTreeControl = false;
                    MForm.Insert_TreeNode(MForm.AllTree.Nodes, MainNode, 0);
                }
            }

            // The sort and the menu and timer enabling run on every click, even when nothing was
            // started.
            MForm.Sort_ListBox(ref Config_List, 5, 1);
            if (Config_List.Items.Count != 0)
            {
                // At least one started master enables node and EDS work and the event-polling
                // timer.
                MForm.Node_Main.Enabled = true;
                MForm.EDS_Main.Enabled = true;
                MForm.Timer_CheckEvent.Enabled = true;
            }
        }

        /// <summary>
        /// Shuts down the master selected in Config_List and undoes Btn_Add_Click. It moves the
        /// entry back, clears IsMasterInital, releases its share of the port and removes the slot's
        /// tree node.
        /// </summary>
        private void Btn_Del_Click(object sender, System.EventArgs e)
        {
            if (Config_List.SelectedIndex != -1)
            {
                byte Slot;
                // The selection's slot, which the API fields name again after the shutdown.
                byte SelSlot = MForm.API.SlotNo;

                Slot = MForm.API.GetSlot(Config_List.Text);
                // A node or object of the removed module is left for the module first, so that its
                // page is saved and taken off the tabs while it is still in the tree.
                if (Slot == SelSlot && MForm.API.NodeNo != 0)
                {
                    byte slot_idx, node_idx;
                    // Finds the tree index of the module's root node (node 0) for this slot.
                    MForm.Search_TreeNodeIndex(Slot, 0, out slot_idx, out node_idx);
                    MForm.AllTree.SelectedNode = MForm.AllTree.Nodes[slot_idx];
                }
                // The API fields must name the removed slot while ShutdownMaster runs, and are
                // then pointed back at the selection's slot.
                MForm.API.Func_Type = MForm.ModuleType[Slot];
                MForm.API.SlotNo = Slot;
                MForm.API.ShutdownMaster();
                // The last I-87123 master using the shared port closes it.
                if (MForm.ModuleType[Slot] == (int)FUNCTION.I87123 && --MForm.IsComOpen == 0)
                {
                    PAC.uart_Close(MForm.ComPort);
                }
                MForm.API.Func_Type = MForm.ModuleType[SelSlot];
                MForm.API.SlotNo = SelSlot;
                MForm.IsMasterInital[Slot] = false;
                // The first 15 characters hold the slot and model without the rate. For example,
                // "Slot 1: I-87123:   500 k bps" becomes "Slot 1: I-87123", which works because
                // slot numbers are one digit.
                Master_List.Items.Add(Config_List.Text.Substring(0,15));
                Config_List.Items.RemoveAt(Config_List.SelectedIndex);
                // The node is removed after the list update, and only nodes of this slot at node 0
                // are matched.
                MForm.Remove_TreeNode(MForm.AllTree.Nodes, Slot, 0);
                MForm.RemoveTreeControl = false;
            }

            // Any open AddNode window is closed on every click, whether or not a master was
            // removed.
            if (MForm.AddNode != null)
            {
                MForm.AddNode.Close();
            }

            MForm.Sort_ListBox(ref Master_List, 5, 1);
            // Once no master is started, the features enabled in Btn_Add_Click are turned off
            // again.
            if (Config_List.Items.Count == 0)
            {
                MForm.Node_Main.Enabled = false;
                MForm.EDS_Main.Enabled = false;
                MForm.Timer_CheckEvent.Enabled = false;
            }
        }
    }
}
