/*
 * Dialog that edits the current module's configured nodes, or attaches EDS mapping data to one of
 * them, working entirely through the main window. It uses the main window's tree (the module whose
 * NodeArray.SlotNo equals MForm.API.SlotNo), its IfEDS flags and its API. Show_Nodes rebuilds both
 * lists after every change, from the tree and, in Add Node mode, a live bus scan. Adding and
 * removing ask the driver first and change the tree only on success. List items carry the node
 * number as three digits at offset 5, which both buttons parse back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WinPacLib;

namespace CPMUtility
{
    /// <summary>
    /// Dialog that adds and removes the slave nodes of a module, or loads a node's EDS file. Its
    /// Text, set after construction, chooses the mode: "Add Node" or "Load EDS File".
    /// </summary>
    public class NodeScan : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Items read "Node NNN", optionally followed by ": EDS", and Btn_Add_Click reads the
		/// number back with Substring(5, 3).
		/// </summary>
		private System.Windows.Forms.ListBox Scan_List;
		/// <summary>
		/// In Load EDS File mode this holds the RxPDO and TxPDO entries of the last loaded file
		/// instead of nodes, and Btn_Del is hidden.
		/// </summary>
		private System.Windows.Forms.ListBox Node_List;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Btn_Add;
		private System.Windows.Forms.Button Btn_Del;
		private System.Windows.Forms.OpenFileDialog EDS_Dialog;
		/// <summary>
		/// This is the main window. The dialog works on the module in MForm.API.SlotNo.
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

		private void InitializeComponent()
		{
		    this.Scan_List = new System.Windows.Forms.ListBox();
		    this.Node_List = new System.Windows.Forms.ListBox();
		    this.label1 = new System.Windows.Forms.Label();
		    this.label2 = new System.Windows.Forms.Label();
		    this.Btn_Add = new System.Windows.Forms.Button();
		    this.Btn_Del = new System.Windows.Forms.Button();
		    this.EDS_Dialog = new System.Windows.Forms.OpenFileDialog();
		    this.SuspendLayout();
		    // 
		    // Scan_List
		    // 
		    this.Scan_List.Location = new System.Drawing.Point(3, 30);
		    this.Scan_List.Name = "Scan_List";
		    this.Scan_List.Size = new System.Drawing.Size(130, 130);
		    this.Scan_List.TabIndex = 0;
		    // 
		    // Node_List
		    // 
		    this.Node_List.Location = new System.Drawing.Point(189, 30);
		    this.Node_List.Name = "Node_List";
		    this.Node_List.Size = new System.Drawing.Size(130, 130);
		    this.Node_List.TabIndex = 0;
		    // 
		    // label1
		    // 
		    this.label1.Location = new System.Drawing.Point(16, 9);
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size(110, 18);
		    this.label1.Text = "Bus Node";
		    // 
		    // label2
		    // 
		    this.label2.Location = new System.Drawing.Point(202, 9);
		    this.label2.Name = "label2";
		    this.label2.Size = new System.Drawing.Size(110, 18);
		    this.label2.Text = "Config Node";
		    // 
		    // Btn_Add
		    // 
		    this.Btn_Add.Location = new System.Drawing.Point(139, 48);
		    this.Btn_Add.Name = "Btn_Add";
		    this.Btn_Add.Size = new System.Drawing.Size(44, 37);
		    this.Btn_Add.TabIndex = 3;
		    this.Btn_Add.Text = ">";
		    this.Btn_Add.Click += new System.EventHandler(this.Btn_Add_Click);
		    // 
		    // Btn_Del
		    // 
		    this.Btn_Del.Location = new System.Drawing.Point(139, 103);
		    this.Btn_Del.Name = "Btn_Del";
		    this.Btn_Del.Size = new System.Drawing.Size(44, 37);
		    this.Btn_Del.TabIndex = 3;
		    this.Btn_Del.Text = "<";
		    this.Btn_Del.Click += new System.EventHandler(this.Btn_Del_Click);
		    // 
		    // EDS_Dialog
		    // 
		    this.EDS_Dialog.Filter = "EDS files (*.eds)|*.eds|All files (*.*)|*.*";
		    // 
		    // NodeScan
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.AutoScroll = true;
		    this.ClientSize = new System.Drawing.Size(322, 171);
		    this.Controls.Add(this.Btn_Del);
		    this.Controls.Add(this.Btn_Add);
		    this.Controls.Add(this.label2);
		    this.Controls.Add(this.label1);
		    this.Controls.Add(this.Node_List);
		    this.Controls.Add(this.Scan_List);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.Location = new System.Drawing.Point(100, 100);
		    this.Name = "NodeScan";
		    this.Text = "Add Node";
		    this.Load += new System.EventHandler(this.NodeScan_Load);
		    this.ResumeLayout(false);
		}

        public NodeScan(CPMUtility main_Form)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MForm = main_Form;
        }

        private void NodeScan_Load(object sender, System.EventArgs e)
        {
            // The caption must match exactly, so Text has to be set before the form loads; any
            // other caption behaves as Add Node.
            if (this.Text == "Load EDS File")
            {
                label1.Text = "Node";
                label2.Text = "PDO Map Object";
                Btn_Del.Visible = false;
            }
            Show_Nodes();
        }

        /// <summary>
        /// The module's tree node, or null when the module in API.SlotNo is not in the tree.
        /// </summary>
        private TreeNode Module_TreeNode()
        {
            // Every top-level Tag is cast to NodeArray, and the first module with a matching
            // SlotNo is returned.
            foreach (TreeNode Module in MForm.AllTree.Nodes)
            {
                if (((NodeArray)Module.Tag).SlotNo == MForm.API.SlotNo)
                {
                    return Module;
                }
            }
            return null;
        }

        /// <summary>
        /// Add Node: the bus nodes not in the tree on the left, the module's nodes on the right.
        /// Load EDS File: the module's nodes, marked where an EDS is loaded.
        /// </summary>
        private void Show_Nodes()
        {
            TreeNode Module = Module_TreeNode();
            List<byte> InTree = new List<byte>();
            Scan_List.Items.Clear();
            Node_List.Items.Clear();
            if (Module == null)
            {
                return;
            }
            foreach (TreeNode Node in Module.Nodes)
            {
                byte node = ((NodeArray)Node.Tag).NodeNo;
                InTree.Add(node);
                if (this.Text == "Load EDS File")
                {
                    // IfEDS is indexed [slot, node]; node 5 with a loaded file shows "Node 005:
                    // EDS".
                    Scan_List.Items.Add("Node " + node.ToString("D3") + (MForm.IfEDS[MForm.API.SlotNo, node] ? ": EDS" : ""));
                }
                else
                {
                    Node_List.Items.Add("Node " + node.ToString("D3"));
                }
            }
            if (this.Text != "Load EDS File")
            {
                byte count;
                // 128 entries cover every CANopen node ID from 1 to 127.
                byte[] nodes = new byte[128];
                // A failed scan is not reported; the left list then stays empty.
                if (MForm.API.ScanNode(out count, nodes) == 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (!InTree.Contains(nodes[i]))
                        {
                            Scan_List.Items.Add("Node " + nodes[i].ToString("D3"));
                        }
                    }
                }
                MForm.Sort_ListBox(ref Node_List, 5, 3);
            }
            MForm.Sort_ListBox(ref Scan_List, 5, 3);
        }

        private void Btn_Add_Click(object sender, System.EventArgs e)
        {
            TreeNode Module = Module_TreeNode();
            if (Scan_List.SelectedIndex == -1 || Module == null)
            {
                return;
            }
            // The selected item's text: "Node 007" and "Node 007: EDS" both give 7.
            byte node = Convert.ToByte(Scan_List.Text.Substring(5, 3));
            if (this.Text == "Load EDS File")
            {
                if (EDS_Dialog.ShowDialog() == DialogResult.OK)
                {
                    Load_EDS(node, EDS_Dialog.FileName);
                }
                return;
            }

            // The driver is asked first, so a node it refuses never reaches the tree.
            UInt16 Status = MForm.API.AddNode(node);
            if (Status != 0)
            {
                MessageBox.Show("Add Node Error = " + Status.ToString("D"));
                return;
            }
            TreeNode NewNode = new TreeNode();
            NewNode.Text = "Node " + node.ToString("D3") + ":";
            NodeArray MyNode = new NodeArray(MForm, MForm.API.SlotNo, node, 0, 0);
            // Read straight into the new node's NMT page; a failed read shows state 0.
            if (MForm.API.NMTGetState(node, out MyNode.NMTPage.nmtstate) != 0)
            {
                MyNode.NMTPage.nmtstate = 0;
            }
            NewNode.Tag = MyNode;
            // Run before insertion, so the node arrives with its device name and its five object
            // entries.
            SetNodeObjectTree(ref NewNode);
            MForm.Insert_TreeNode(Module.Nodes, NewNode, 1);
            Show_Nodes();
        }

        private void Btn_Del_Click(object sender, System.EventArgs e)
        {
            TreeNode Module = Module_TreeNode();
            if (Node_List.SelectedIndex == -1 || Module == null)
            {
                return;
            }
            byte node = Convert.ToByte(Node_List.Text.Substring(5, 3));
            // As with adding, the tree changes only if the driver removes the node.
            UInt16 Status = MForm.API.RemoveNode(node);
            if (Status != 0)
            {
                MessageBox.Show("Remove Node Error = " + Status.ToString("D"));
                return;
            }
            // A selected node is left for its module first, so that its page is saved and taken
            // off the tabs while the node is still in the tree.
            if (MForm.API.NodeNo == node)
            {
                MForm.AllTree.SelectedNode = Module;
            }
            MForm.Remove_TreeNode(Module.Nodes, node, 1);
            MForm.RemoveTreeControl = false;
            // A node added again later shows no ": EDS" mark until a file is loaded for it anew.
            MForm.IfEDS[MForm.API.SlotNo, node] = false;
            Show_Nodes();
        }

        /// <summary>
        /// Completes the node's text after its first 9 characters with the device name (object
        /// 0x1008) and adds its SYNC, EMCY, SDO, RxPDO and TxPDO objects, in CommNo order.
        /// </summary>
        public void SetNodeObjectTree(ref TreeNode Node)
        {
            NodeArray Tag = (NodeArray)Node.Tag;
            uint length;
            byte[] data = new byte[100];

            // Keeps "Node NNN:" and appends a space and the device name, so "Node 002:" becomes
            // "Node 002: IO Node". A failed read leaves just "Node NNN:".
            Node.Text = Node.Text.Substring(0, 9);
            if (MForm.API.SDOReadData(Tag.NodeNo, 0x1008, 0, out length, data) == 0)
            {
                Node.Text += " " + Encoding.ASCII.GetString(data, 0, (int)length);
            }
            NodeArray Sync = new NodeArray(MForm, Tag.SlotNo, Tag.NodeNo, 1, 0);
            Sync.SYNCPage.syncid = Read_CobId(Tag.NodeNo, 0x1005);
            NodeArray Emcy = new NodeArray(MForm, Tag.SlotNo, Tag.NodeNo, 2, 0);
            Emcy.EMCYPage.emcyid = Read_CobId(Tag.NodeNo, 0x1014);
            Add_Object(Node, "SYNC: 0x" + Sync.SYNCPage.syncid.ToString("X"), Sync);
            Add_Object(Node, "EMCY: 0x" + Emcy.EMCYPage.emcyid.ToString("X"), Emcy);
            Add_Object(Node, "SDO", new NodeArray(MForm, Tag.SlotNo, Tag.NodeNo, 3, 0));
            Add_Object(Node, "RxPDO", new NodeArray(MForm, Tag.SlotNo, Tag.NodeNo, 4, 0));
            Add_Object(Node, "TxPDO", new NodeArray(MForm, Tag.SlotNo, Tag.NodeNo, 5, 0));
        }

        private void Add_Object(TreeNode Node, string text, NodeArray tag)
        {
            TreeNode Object = new TreeNode(text);
            Object.Tag = tag;
            Node.Nodes.Add(Object);
        }

        /// <summary>
        /// The 11-bit COB-ID held in a node's object, or 0 when it cannot be read.
        /// </summary>
        private UInt16 Read_CobId(byte node, UInt16 index)
        {
            uint length;
            byte[] data = new byte[100];
            if (MForm.API.SDOReadData(node, index, 0, out length, data) != 0)
            {
                return 0;
            }
            // data starts zeroed, so a value shorter than 4 bytes reads as zero-padded. Keeping
            // the low 11 bits drops the flag bits above the identifier, so 0x80000080 gives 0x80.
            return (UInt16)(BitConverter.ToUInt32(data, 0) & 0x7FF);
        }

        /// <summary>
        /// Fills the node's map combos with the EDS file's PDO-mappable objects: writable ones for
        /// RxPDO ("6200-01:1", length in bytes), readable ones for TxPDO ("6000-01:08", bits in hex).
        /// </summary>
        public void Load_EDS(byte node, string file)
        {
            // The module and the node must both be in the tree, because Module and Page are used
            // without a null check.
            TreeNode Module = Module_TreeNode();
            NMTStruct Page = null;
            foreach (TreeNode Node in Module.Nodes)
            {
                if (((NodeArray)Node.Tag).NodeNo == node)
                {
                    Page = ((NodeArray)Node.Tag).NMTPage;
                }
            }
            // A minimal INI reader. A line starting with "[" opens a section named by its
            // bracketed text, for example "[6200sub1]" opens "6200sub1". Later "key = value" lines
            // go into that section, with keys compared case-insensitively. Lines starting with ";"
            // and lines before the first section are skipped, and a repeated section or key
            // replaces the earlier one.
            Dictionary<string, Dictionary<string, string>> Sections = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> Keys = null;
            foreach (string line in File.ReadAllLines(file))
            {
                string text = line.Trim();
                if (text.StartsWith("["))
                {
                    Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    Sections[text.Trim('[', ']')] = Keys;
                }
                else if (Keys != null && text.Contains("=") && !text.StartsWith(";"))
                {
                    Keys[text.Substring(0, text.IndexOf('=')).Trim()] = text.Substring(text.IndexOf('=') + 1).Trim();
                }
            }

            // Bit lengths by CANopen data type code: 2 and 5 give 8, 3 and 6 give 16, 4, 7 and 8
            // give 32, and 0x11, 0x15 and 0x1B give 64. Any other type, such as a boolean or a
            // string, is skipped.
            Dictionary<UInt32, int> Bits = new Dictionary<UInt32, int>
                { { 2, 8 }, { 3, 16 }, { 4, 32 }, { 5, 8 }, { 6, 16 }, { 7, 32 }, { 8, 32 }, { 0x11, 64 }, { 0x15, 64 }, { 0x1B, 64 } };
            // Emptied even if no object qualifies, so a new file replaces the earlier mapping
            // choices rather than adding to them.
            Page.rxmapcombo.Items.Clear();
            Page.txmapcombo.Items.Clear();
            // Show_Nodes clears Node_List, so it runs before the loop; otherwise it would wipe the
            // entries added below. The flag is set first so the left list already shows ": EDS".
            MForm.IfEDS[MForm.API.SlotNo, node] = true;
            Show_Nodes();
            foreach (KeyValuePair<string, Dictionary<string, string>> Section in Sections)
            {
                // Accepts "6200" (subindex 0) or "6200sub1" in any case; other sections fail the
                // match and are skipped. For "6200sub1", group 1 is "6200" and group 3 is "1",
                // giving the entry "6200-01:".
                Match Object = Regex.Match(Section.Key, "^([0-9A-F]{4})(sub([0-9A-F]+))?$", RegexOptions.IgnoreCase);
                string mapping, type, access;
                // PDOMapping must parse to 1 and DataType to a listed code. Number throws
                // FormatException on text that is neither decimal nor 0x-prefixed hex.
                if (!Object.Success || !Section.Value.TryGetValue("PDOMapping", out mapping) || Number(mapping) != 1 ||
                    !Section.Value.TryGetValue("DataType", out type) || !Bits.ContainsKey(Number(type)))
                {
                    continue;
                }
                int bits = Bits[Number(type)];
                string entry = Object.Groups[1].Value.ToUpper() + "-" +
                    (Object.Groups[3].Success ? Convert.ToByte(Object.Groups[3].Value, 16) : 0).ToString("X2") + ":";
                Section.Value.TryGetValue("AccessType", out access);
                access = (access ?? "").ToLower();
                if (access.Contains("w"))
                {
                    Page.rxmapcombo.Items.Add(entry + (bits / 8).ToString("D"));
                    Node_List.Items.Add("RxPDO " + entry + (bits / 8).ToString("D"));
                }
                // "ro", "rw" and "rwr" contain "r", but "const" does not, so it is tested on its
                // own. An "rw" object lands in both combos.
                if (access.Contains("r") || access == "const")
                {
                    // Bit count in two hex digits: 8 gives "08", 16 gives "10", 32 gives "20" and
                    // 64 gives "40". RxPDO items above use the decimal byte count instead, so 16
                    // bits give "2".
                    Page.txmapcombo.Items.Add(entry + bits.ToString("X2"));
                    Node_List.Items.Add("TxPDO " + entry + bits.ToString("X2"));
                }
            }
        }

        private static UInt32 Number(string text)
        {
            // A "0x" prefix in either case selects hex, otherwise decimal, so "0x0007" gives 7 and
            // "1" gives 1.
            return text.ToLower().StartsWith("0x") ? Convert.ToUInt32(text, 16) : Convert.ToUInt32(text);
        }
    }
}
