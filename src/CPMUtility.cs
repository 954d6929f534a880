/*
 * Main window of a CANopen master utility. A tree holds modules by slot, nodes under each module,
 * one child per communication object (SYNC, EMCY, SDO, RxPDO, TxPDO) and PDO entries below the two
 * PDO groups. Each tree node carries a NodeArray tag with that object's address and its own list
 * controls. Selecting a tree node saves and detaches the previous object's fields and lists,
 * copies the new address into the shared API object and attaches the new object's lists to the tab
 * pages. Button handlers call APIClass with that address and log results into the tag's lists,
 * while a timer polls NMT, EMCY and TxPDO events.
 */
namespace CPMUtility {
   using System;
   using System.Drawing;
   using System.ComponentModel;
   using System.Windows.Forms;

   /// <summary>
   /// The Main Form.
   /// </summary>
   public class CPMUtility : System.Windows.Forms.Form {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Define the Menu call from Main Form.
      /// </summary>
      private System.Windows.Forms.MainMenu FileMenu;
      /// <summary>
      /// One APIClass instance shared by every handler. Its SlotNo, NodeNo, CobID, Communication
      /// and Func_Type fields hold the address of the current tree selection; AllTree_AfterSelect
      /// rewrites them on each selection, and the close handler sets SlotNo and Func_Type itself
      /// before each ShutdownMaster call, which takes no slot argument.
      /// </summary>
      public APIClass API = new APIClass();
      /// <summary>
      /// Define the version and dll version of this utility.
      /// </summary>
      public const string UtilityVer= "V2.21";             
      /// <summary>
      /// Define the IsMasterInital of a module.
      /// </summary>
      public bool[] IsMasterInital = new bool[8];
      /// <summary>
      /// Define the MasterBaud of a module.
      /// </summary>
      public byte[] MasterBaud = new byte[8]{8, 8, 8, 8, 8, 8, 8, 8};
      /// <summary>
      /// Define the ModuleType of a module.
      /// </summary>
      public int[] ModuleType = new int[8];
      /// <summary>
      /// Define the IfEDS of each node in a module.
      /// </summary>
      public bool[,] IfEDS = new bool[8,128];
      /// <summary>
      /// The main menu item "Module".
      /// </summary>
      public System.Windows.Forms.MenuItem Module_Main =
         new System.Windows.Forms.MenuItem();
      /// <summary>
      /// The main menu item "Add Node".
      /// </summary>
      public System.Windows.Forms.MenuItem Node_Main =
         new System.Windows.Forms.MenuItem();
      /// <summary>
      /// The main menu item "Load EDS".
      /// </summary>
      public System.Windows.Forms.MenuItem EDS_Main =
         new System.Windows.Forms.MenuItem();
      /// <summary>
      /// The main menu item "About".
      /// </summary>
      public System.Windows.Forms.MenuItem About_Main =
         new System.Windows.Forms.MenuItem();
      /// <summary>
      /// Define the Tool Bar of this utility.
      /// </summary>
      private System.Windows.Forms.ToolBar toolBar2;
      /// <summary>
      /// Define the All Tree of Module, Node, Object of CANOpen.
      /// </summary>
      public System.Windows.Forms.TreeView AllTree;
      /// <summary>
      /// Define the whole tab for utility.
      /// </summary>
      private System.Windows.Forms.TabControl Com_Tab;
      /// <summary>
      /// Define each tab in the Command tab.
      /// </summary>
      private System.Windows.Forms.TabPage NMT;
      /// <summary>
      /// Tab pages are added to Com_Tab in the order NMT, SYNC, EMCY, SDO, RxPDO, TxPDO, so tab
      /// index equals the communication number 0..5 stored in each tag; AllTree_AfterSelect and
      /// Com_Tab_SelectedIndexChanged both depend on that match.
      /// </summary>
      private System.Windows.Forms.TabPage SYNC;
      private System.Windows.Forms.TabPage EMCY;
      private System.Windows.Forms.TabPage SDO;
      private System.Windows.Forms.TabPage RxPDO;
      private System.Windows.Forms.TabPage TxPDO;     
      /// <summary>
      /// Holds the guarding and heartbeat inputs; the four number boxes inside it accept only
      /// digits through Check_Is_Dec.
      /// </summary>
      private System.Windows.Forms.Panel Pal_NMT_Guard;     
      private System.Windows.Forms.TextBox Text_Heartbeat;
      private System.Windows.Forms.TextBox Text_Consumer;
      private System.Windows.Forms.TextBox Text_LifeFactor;
      private System.Windows.Forms.TextBox Text_GuardTime;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Button Btn_Guard;
      private System.Windows.Forms.Button Btn_Heartbeat;
      private System.Windows.Forms.Label label5;
      /// <summary>
      /// Read-only text describing the active protection; AllTree_AfterSelect saves it into the
      /// node tag as protectstr and restores it when the node is selected again.
      /// </summary>
      private System.Windows.Forms.TextBox Text_ProtectStatus;
      private System.Windows.Forms.Button Btn_NMTClear;
      /// <summary>
      /// Item order is fixed: 0 pre-operational, 1 operational, 2 stop, 3 reset node, 4 reset
      /// communication. Btn_ChangeState_Click turns these indices into command bytes and
      /// AllTree_AfterSelect converts between them and stored state codes.
      /// </summary>
      private System.Windows.Forms.ComboBox Combo_State;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.Button Btn_ChangeState;
      /// <summary>
      /// Read-only display of the node state, rewritten from the stored state code on selection and
      /// from the chosen command after a successful change.
      /// </summary>
      private System.Windows.Forms.TextBox Text_State;
      private System.Windows.Forms.Button Btn_ChangeSYNCID;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.TextBox Text_SYNCID;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.TextBox Text_SYNCTimes;
      private System.Windows.Forms.TextBox Text_SYNCTimer;
      private System.Windows.Forms.Button Btn_SendSYNC;
      /// <summary>
      /// Refilled from GetCyclicSYNCInfo each time a SYNC object is selected or a SYNC message is
      /// sent; it is not kept per node.
      /// </summary>
      private System.Windows.Forms.ListBox SYNC_List;
      private System.Windows.Forms.Button Btn_ChangeEMCYID;
      private System.Windows.Forms.Label label11;
      private System.Windows.Forms.TextBox Text_EMCYID;
      private System.Windows.Forms.Button Btn_EMCYClear;
      private System.Windows.Forms.Button Btn_ReadSDO;
      private System.Windows.Forms.Label label14;
      private System.Windows.Forms.Label label13;
      private System.Windows.Forms.Label label12;
      private System.Windows.Forms.Button Btn_SDOWrite;
      private System.Windows.Forms.Button Btn_SDOClear;
      /// <summary>
      /// Its Tick handler polls one initialised slot per tick for NMT and EMCY events and reads one
      /// TxPDO of the selected node.
      /// </summary>
      public System.Windows.Forms.Timer Timer_CheckEvent;
      /// <summary>
      /// Docked over the whole NMT page; it is shown only while a module (node number 0) is
      /// selected and then covers the NMT controls with version information.
      /// </summary>
      private System.Windows.Forms.Panel Pal_Firm;
      private System.Windows.Forms.TextBox Text_Firmware;
      private System.Windows.Forms.Label Lab_Firm;      
      private System.Windows.Forms.TextBox Text_Dll2;
      private System.Windows.Forms.TextBox Text_Dll1;
      private System.Windows.Forms.Label Lab_Dll2;
      private System.Windows.Forms.Label Lab_Dll1;
      public System.Windows.Forms.TextBox Text_Subindex;
      public System.Windows.Forms.TextBox Text_Index;
      public System.Windows.Forms.TextBox Text_SDOData;
      /// <summary>
      /// The RxPDO page holds two panels filling the same area: this one for the RxPDO group (COB
      /// ID 0) and Pal_RxCOBID for a single RxPDO entry. Both start hidden and AllTree_AfterSelect
      /// shows the one matching the selection.
      /// </summary>
      private System.Windows.Forms.Panel Pal_RxPDO;
      private System.Windows.Forms.Button Btn_NewRxPDO;
      private System.Windows.Forms.Label label16;
      private System.Windows.Forms.Label label15;
      private System.Windows.Forms.TextBox Text_RxPDONo;
      private System.Windows.Forms.TextBox Text_NewRxPDO;
      private System.Windows.Forms.Button Btn_ClearRxPDOList;
      private System.Windows.Forms.Label label17;
      /// <summary>
      /// TxPDO counterpart of Pal_RxPDO, shown when the TxPDO group of a node is selected.
      /// </summary>
      private System.Windows.Forms.Panel Pal_TxPDO;
      private System.Windows.Forms.Button Btn_ClearTxPDOList;
      private System.Windows.Forms.Button Btn_NewTxPDO;
      private System.Windows.Forms.Label label18;
      private System.Windows.Forms.Label label19;
      private System.Windows.Forms.Label label20;
      private System.Windows.Forms.TextBox Text_TxPDONo;
      private System.Windows.Forms.TextBox Text_NewTxPDO;
      /// <summary>
      /// Shown for a single RxPDO entry; the entry's three lists and the node's shared map combo
      /// are added to it on selection and removed again when the selection moves away.
      /// </summary>
      private System.Windows.Forms.Panel Pal_RxCOBID;
      private System.Windows.Forms.Button Btn_ChangeRxPDOID;
      private System.Windows.Forms.Label label21;
      private System.Windows.Forms.TextBox Text_RxCobID;
      /// <summary>
      /// TxPDO counterpart of Pal_RxCOBID, holding the selected TxPDO entry's lists while it is
      /// shown.
      /// </summary>
      private System.Windows.Forms.Panel Pal_TxCOBID;
      private System.Windows.Forms.Label label22;
      private System.Windows.Forms.Button Btn_ClearRxList;
      private System.Windows.Forms.Label label23;
      private System.Windows.Forms.TextBox Text_RxTransmit;
      private System.Windows.Forms.Button Btn_SetRxTransmit;
      private System.Windows.Forms.Label label24;
      private System.Windows.Forms.Label label25;
      private System.Windows.Forms.Label label27;
      private System.Windows.Forms.Button Btn_RxAddMap;
      private System.Windows.Forms.Button Btn_RxDelMap;
      private System.Windows.Forms.Label label29;
      private System.Windows.Forms.Label label30;
      private System.Windows.Forms.Button Btn_TxAddMap;
      private System.Windows.Forms.Button Btn_TxDelMap;
      private System.Windows.Forms.Button Btn_SetTxEventTimer;
      private System.Windows.Forms.Button Btn_SetTxTransmit;
      private System.Windows.Forms.Button Btn_ChangeTxPDOID;
      private System.Windows.Forms.Label label31;
      private System.Windows.Forms.Label label32;
      private System.Windows.Forms.Label label33;
      private System.Windows.Forms.Label label34;
      private System.Windows.Forms.Label label35;
      private System.Windows.Forms.Label label36;
      private System.Windows.Forms.Label label38;
      private System.Windows.Forms.TextBox Text_TxEventTimer;
      private System.Windows.Forms.Label label39;
      private System.Windows.Forms.TextBox Text_TxTransmit;
      private System.Windows.Forms.TextBox Text_TxCobID;
      /// <summary>
      /// Data bytes as hex pairs separated by spaces; at most 23 characters, which fits eight pairs
      /// and seven spaces.
      /// </summary>
      private System.Windows.Forms.TextBox Text_RxData;
      private System.Windows.Forms.Button Btn_RxSend;
      private System.Windows.Forms.Button Btn_TxRemote;
      private System.Windows.Forms.Button Btn_ClearTxList;
      /// <summary>
      /// Index, subindex and length boxes feed the map add, insert and modify handlers; the index
      /// takes up to 4 hex digits, the subindex 2 and the length one decimal digit.
      /// </summary>
      public System.Windows.Forms.TextBox Text_RxIndex;
      public System.Windows.Forms.TextBox Text_RxSubindex;
      public System.Windows.Forms.TextBox Text_RxLength;
      public System.Windows.Forms.TextBox Text_TxIndex;
      public System.Windows.Forms.TextBox Text_TxLength;
      public System.Windows.Forms.TextBox Text_TxSubindex;
      private System.Windows.Forms.Label label28;
      private System.Windows.Forms.Button Btn_RxModifyMap;
      private System.Windows.Forms.Button Btn_RxInsertMap;
      private System.Windows.Forms.Button Btn_TxModifyMap;
      private System.Windows.Forms.Button Btn_TxInsertMap;
      private System.Windows.Forms.Button Btn_RxRemovePDO;
      private System.Windows.Forms.Button Btn_TxRemovePDO;

      /// <summary>
      /// Secondary windows are created on first use from the menu and set back to null by their
      /// Disposed handlers, so a null reference means a new window has to be built.
      /// </summary>
      public MasterInitial MasterConfig;
      /// <summary>
      /// One NodeScan window serves both the Add Node and Load EDS File menus; its title tells
      /// which mode it was built for.
      /// </summary>
      public NodeScan AddNode;
      public About AboutMe;
      public ushort IsComOpen;
      public System.IntPtr ComPort;
      /// <summary>
      /// Set by Remove_TreeNode just before it removes a tree node. AllTree_AfterSelect clears it
      /// and returns at once, so a selection change raised by a removal does not save fields into,
      /// or detach lists from, the object that is being removed.
      /// </summary>
      public bool RemoveTreeControl;
      //Variable of Interrupt of Event
      private byte Timer_Slot;
      /// <summary>
      /// Position among the selected node's TxPDO entries to read on the next tick; the tick
      /// advances it by one each time and wraps it to 0 once it reaches the entry count.
      /// </summary>
      private byte polling_txpdo;

      /// <summary>
      /// Initial the whole form.
      /// </summary>
      public CPMUtility() {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         // Values from PAC replace the size and positions set by InitializeComponent, so these
         // assignments must come after it.
         this.Size = PAC.FormSize();
         this.AllTree.Location = PAC.AllTreeLocation();
         this.Com_Tab.Location = PAC.ComTabTreeLocation();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing) {
         // Only a managed dispose releases the designer container; the base call always runs.
         if(disposing) {
            if (components != null) {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      #region "Control setup and initial, All dynamic create  treeview"
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.FileMenu = new System.Windows.Forms.MainMenu();
         this.toolBar2 = new System.Windows.Forms.ToolBar();
         this.AllTree = new System.Windows.Forms.TreeView();
         this.Com_Tab = new System.Windows.Forms.TabControl();
         this.NMT = new System.Windows.Forms.TabPage();
         this.Pal_Firm = new System.Windows.Forms.Panel();
         this.Text_Dll2 = new System.Windows.Forms.TextBox();
         this.Text_Dll1 = new System.Windows.Forms.TextBox();
         this.Lab_Dll2 = new System.Windows.Forms.Label();
         this.Text_Firmware = new System.Windows.Forms.TextBox();
         this.Lab_Dll1 = new System.Windows.Forms.Label();
         this.Lab_Firm = new System.Windows.Forms.Label();
         this.Btn_ChangeState = new System.Windows.Forms.Button();
         this.Combo_State = new System.Windows.Forms.ComboBox();
         this.Btn_NMTClear = new System.Windows.Forms.Button();
         this.Text_State = new System.Windows.Forms.TextBox();
         this.Pal_NMT_Guard = new System.Windows.Forms.Panel();
         this.Btn_Guard = new System.Windows.Forms.Button();
         this.Btn_Heartbeat = new System.Windows.Forms.Button();
         this.Text_Heartbeat = new System.Windows.Forms.TextBox();
         this.Text_Consumer = new System.Windows.Forms.TextBox();
         this.Text_ProtectStatus = new System.Windows.Forms.TextBox();
         this.Text_LifeFactor = new System.Windows.Forms.TextBox();
         this.Text_GuardTime = new System.Windows.Forms.TextBox();
         this.label5 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.label7 = new System.Windows.Forms.Label();
         this.SYNC = new System.Windows.Forms.TabPage();
         this.SYNC_List = new System.Windows.Forms.ListBox();
         this.Btn_SendSYNC = new System.Windows.Forms.Button();
         this.Btn_ChangeSYNCID = new System.Windows.Forms.Button();
         this.label10 = new System.Windows.Forms.Label();
         this.label9 = new System.Windows.Forms.Label();
         this.label8 = new System.Windows.Forms.Label();
         this.Text_SYNCTimes = new System.Windows.Forms.TextBox();
         this.Text_SYNCTimer = new System.Windows.Forms.TextBox();
         this.Text_SYNCID = new System.Windows.Forms.TextBox();
         this.EMCY = new System.Windows.Forms.TabPage();
         this.Btn_EMCYClear = new System.Windows.Forms.Button();
         this.Btn_ChangeEMCYID = new System.Windows.Forms.Button();
         this.label11 = new System.Windows.Forms.Label();
         this.Text_EMCYID = new System.Windows.Forms.TextBox();
         this.SDO = new System.Windows.Forms.TabPage();
         this.Btn_SDOClear = new System.Windows.Forms.Button();
         this.Btn_SDOWrite = new System.Windows.Forms.Button();
         this.Btn_ReadSDO = new System.Windows.Forms.Button();
         this.label14 = new System.Windows.Forms.Label();
         this.label13 = new System.Windows.Forms.Label();
         this.label12 = new System.Windows.Forms.Label();
         this.Text_SDOData = new System.Windows.Forms.TextBox();
         this.Text_Subindex = new System.Windows.Forms.TextBox();
         this.Text_Index = new System.Windows.Forms.TextBox();
         this.RxPDO = new System.Windows.Forms.TabPage();
         this.Pal_RxCOBID = new System.Windows.Forms.Panel();
         this.Text_RxData = new System.Windows.Forms.TextBox();
         this.Text_RxIndex = new System.Windows.Forms.TextBox();
         this.Text_RxLength = new System.Windows.Forms.TextBox();
         this.Text_RxSubindex = new System.Windows.Forms.TextBox();
         this.Btn_RxSend = new System.Windows.Forms.Button();
         this.Btn_ClearRxList = new System.Windows.Forms.Button();
         this.Btn_RxModifyMap = new System.Windows.Forms.Button();
         this.Btn_RxInsertMap = new System.Windows.Forms.Button();
         this.Btn_RxAddMap = new System.Windows.Forms.Button();
         this.Btn_RxDelMap = new System.Windows.Forms.Button();
         this.Btn_SetRxTransmit = new System.Windows.Forms.Button();
         this.Btn_ChangeRxPDOID = new System.Windows.Forms.Button();
         this.label30 = new System.Windows.Forms.Label();
         this.label22 = new System.Windows.Forms.Label();
         this.label23 = new System.Windows.Forms.Label();
         this.label24 = new System.Windows.Forms.Label();
         this.label27 = new System.Windows.Forms.Label();
         this.label29 = new System.Windows.Forms.Label();
         this.label25 = new System.Windows.Forms.Label();
         this.label21 = new System.Windows.Forms.Label();
         this.Text_RxTransmit = new System.Windows.Forms.TextBox();
         this.Text_RxCobID = new System.Windows.Forms.TextBox();
         this.Pal_RxPDO = new System.Windows.Forms.Panel();
         this.Btn_ClearRxPDOList = new System.Windows.Forms.Button();
         this.Btn_RxRemovePDO = new System.Windows.Forms.Button();
         this.Btn_NewRxPDO = new System.Windows.Forms.Button();
         this.label17 = new System.Windows.Forms.Label();
         this.label16 = new System.Windows.Forms.Label();
         this.label15 = new System.Windows.Forms.Label();
         this.Text_RxPDONo = new System.Windows.Forms.TextBox();
         this.Text_NewRxPDO = new System.Windows.Forms.TextBox();
         this.TxPDO = new System.Windows.Forms.TabPage();
         this.Pal_TxCOBID = new System.Windows.Forms.Panel();
         this.Btn_TxModifyMap = new System.Windows.Forms.Button();
         this.Btn_TxInsertMap = new System.Windows.Forms.Button();
         this.Text_TxSubindex = new System.Windows.Forms.TextBox();
         this.label28 = new System.Windows.Forms.Label();
         this.Btn_TxRemote = new System.Windows.Forms.Button();
         this.Btn_ClearTxList = new System.Windows.Forms.Button();
         this.Text_TxIndex = new System.Windows.Forms.TextBox();
         this.Text_TxLength = new System.Windows.Forms.TextBox();
         this.Btn_TxAddMap = new System.Windows.Forms.Button();
         this.Btn_TxDelMap = new System.Windows.Forms.Button();
         this.Btn_SetTxEventTimer = new System.Windows.Forms.Button();
         this.Btn_SetTxTransmit = new System.Windows.Forms.Button();
         this.Btn_ChangeTxPDOID = new System.Windows.Forms.Button();
         this.label31 = new System.Windows.Forms.Label();
         this.label32 = new System.Windows.Forms.Label();
         this.label33 = new System.Windows.Forms.Label();
         this.label34 = new System.Windows.Forms.Label();
         this.label35 = new System.Windows.Forms.Label();
         this.label36 = new System.Windows.Forms.Label();
         this.label38 = new System.Windows.Forms.Label();
         this.Text_TxEventTimer = new System.Windows.Forms.TextBox();
         this.label39 = new System.Windows.Forms.Label();
         this.Text_TxTransmit = new System.Windows.Forms.TextBox();
         this.Text_TxCobID = new System.Windows.Forms.TextBox();
         this.Pal_TxPDO = new System.Windows.Forms.Panel();
         this.Btn_ClearTxPDOList = new System.Windows.Forms.Button();
         this.Btn_TxRemovePDO = new System.Windows.Forms.Button();
         this.Btn_NewTxPDO = new System.Windows.Forms.Button();
         this.label18 = new System.Windows.Forms.Label();
         this.label19 = new System.Windows.Forms.Label();
         this.label20 = new System.Windows.Forms.Label();
         this.Text_TxPDONo = new System.Windows.Forms.TextBox();
         this.Text_NewTxPDO = new System.Windows.Forms.TextBox();
         this.Timer_CheckEvent = new System.Windows.Forms.Timer();
         this.Com_Tab.SuspendLayout();
         this.NMT.SuspendLayout();
         this.Pal_Firm.SuspendLayout();
         this.Pal_NMT_Guard.SuspendLayout();
         this.SYNC.SuspendLayout();
         this.EMCY.SuspendLayout();
         this.SDO.SuspendLayout();
         this.RxPDO.SuspendLayout();
         this.Pal_RxCOBID.SuspendLayout();
         this.Pal_RxPDO.SuspendLayout();
         this.TxPDO.SuspendLayout();
         this.Pal_TxCOBID.SuspendLayout();
         this.Pal_TxPDO.SuspendLayout();
         this.SuspendLayout();
         // 
         // toolBar2
         // 
         this.toolBar2.Name = "toolBar2";
         // 
         // AllTree
         // 
         this.AllTree.Location = new System.Drawing.Point(3, 12);
         this.AllTree.Name = "AllTree";
         this.AllTree.Size = new System.Drawing.Size(200, 395);
         this.AllTree.TabIndex = 0;
         this.AllTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AllTree_AfterSelect);
         // 
         // Com_Tab
         // 
         this.Com_Tab.Controls.Add(this.NMT);
         this.Com_Tab.Controls.Add(this.SYNC);
         this.Com_Tab.Controls.Add(this.EMCY);
         this.Com_Tab.Controls.Add(this.SDO);
         this.Com_Tab.Controls.Add(this.RxPDO);
         this.Com_Tab.Controls.Add(this.TxPDO);
         this.Com_Tab.Enabled = false;
         this.Com_Tab.Location = new System.Drawing.Point(209, 12);
         this.Com_Tab.Name = "Com_Tab";
         this.Com_Tab.SelectedIndex = 0;
         this.Com_Tab.Size = new System.Drawing.Size(426, 395);
         this.Com_Tab.TabIndex = 1;
         this.Com_Tab.SelectedIndexChanged += new System.EventHandler(this.Com_Tab_SelectedIndexChanged);
         // 
         // NMT
         // 
         this.NMT.Controls.Add(this.Pal_Firm);
         this.NMT.Controls.Add(this.Btn_ChangeState);
         this.NMT.Controls.Add(this.Combo_State);
         this.NMT.Controls.Add(this.Btn_NMTClear);
         this.NMT.Controls.Add(this.Text_State);
         this.NMT.Controls.Add(this.Pal_NMT_Guard);
         this.NMT.Controls.Add(this.label6);
         this.NMT.Controls.Add(this.label7);
         this.NMT.Location = new System.Drawing.Point(4, 25);
         this.NMT.Name = "NMT";
         this.NMT.Size = new System.Drawing.Size(418, 366);
         this.NMT.Text = "NMT";
         // 
         // Pal_Firm
         // 
         this.Pal_Firm.Controls.Add(this.Text_Dll2);
         this.Pal_Firm.Controls.Add(this.Text_Dll1);
         this.Pal_Firm.Controls.Add(this.Lab_Dll2);
         this.Pal_Firm.Controls.Add(this.Text_Firmware);
         this.Pal_Firm.Controls.Add(this.Lab_Dll1);
         this.Pal_Firm.Controls.Add(this.Lab_Firm);
         this.Pal_Firm.Dock = System.Windows.Forms.DockStyle.Fill;
         this.Pal_Firm.Location = new System.Drawing.Point(0, 0);
         this.Pal_Firm.Name = "Pal_Firm";
         this.Pal_Firm.Size = new System.Drawing.Size(418, 366);
         // 
         // Text_Dll2
         // 
         this.Text_Dll2.Location = new System.Drawing.Point(95, 173);
         this.Text_Dll2.Name = "Text_Dll2";
         this.Text_Dll2.Size = new System.Drawing.Size(100, 23);
         this.Text_Dll2.TabIndex = 1;
         this.Text_Dll2.Visible = false;
         // 
         // Text_Dll1
         // 
         this.Text_Dll1.Location = new System.Drawing.Point(95, 114);
         this.Text_Dll1.Name = "Text_Dll1";
         this.Text_Dll1.Size = new System.Drawing.Size(100, 23);
         this.Text_Dll1.TabIndex = 1;
         this.Text_Dll1.Visible = false;
         // 
         // Lab_Dll2
         // 
         this.Lab_Dll2.Location = new System.Drawing.Point(17, 152);
         this.Lab_Dll2.Name = "Lab_Dll2";
         this.Lab_Dll2.Size = new System.Drawing.Size(178, 21);
         // 
         // Text_Firmware
         // 
         this.Text_Firmware.Location = new System.Drawing.Point(95, 55);
         this.Text_Firmware.Name = "Text_Firmware";
         this.Text_Firmware.Size = new System.Drawing.Size(100, 23);
         this.Text_Firmware.TabIndex = 1;
         this.Text_Firmware.Visible = false;
         // 
         // Lab_Dll1
         // 
         this.Lab_Dll1.Location = new System.Drawing.Point(17, 93);
         this.Lab_Dll1.Name = "Lab_Dll1";
         this.Lab_Dll1.Size = new System.Drawing.Size(178, 21);
         // 
         // Lab_Firm
         // 
         this.Lab_Firm.Location = new System.Drawing.Point(17, 34);
         this.Lab_Firm.Name = "Lab_Firm";
         this.Lab_Firm.Size = new System.Drawing.Size(178, 21);
         // 
         // Btn_ChangeState
         // 
         this.Btn_ChangeState.Location = new System.Drawing.Point(217, 33);
         this.Btn_ChangeState.Name = "Btn_ChangeState";
         this.Btn_ChangeState.Size = new System.Drawing.Size(99, 23);
         this.Btn_ChangeState.TabIndex = 2;
         this.Btn_ChangeState.Text = "Change State";
         this.Btn_ChangeState.Click += new System.EventHandler(this.Btn_ChangeState_Click);
         // 
         // Combo_State
         // 
         this.Combo_State.Items.Add(" Pre-operational State");
         this.Combo_State.Items.Add(" Operational State");
         this.Combo_State.Items.Add(" Stop State");
         this.Combo_State.Items.Add(" Reset Node");
         this.Combo_State.Items.Add(" Reset Communication");
         this.Combo_State.Location = new System.Drawing.Point(17, 33);
         this.Combo_State.Name = "Combo_State";
         this.Combo_State.Size = new System.Drawing.Size(178, 23);
         this.Combo_State.TabIndex = 6;
         // 
         // Btn_NMTClear
         // 
         this.Btn_NMTClear.Location = new System.Drawing.Point(323, 336);
         this.Btn_NMTClear.Name = "Btn_NMTClear";
         this.Btn_NMTClear.Size = new System.Drawing.Size(85, 27);
         this.Btn_NMTClear.TabIndex = 2;
         this.Btn_NMTClear.Text = "Clear List";
         this.Btn_NMTClear.Click += new System.EventHandler(this.Btn_NMTClear_Click);
         // 
         // Text_State
         // 
         this.Text_State.Location = new System.Drawing.Point(87, 4);
         this.Text_State.Name = "Text_State";
         this.Text_State.ReadOnly = true;
         this.Text_State.Size = new System.Drawing.Size(108, 23);
         this.Text_State.TabIndex = 1;
         this.Text_State.Text = " Pre-operational";
         // 
         // Pal_NMT_Guard
         // 
         this.Pal_NMT_Guard.Controls.Add(this.Btn_Guard);
         this.Pal_NMT_Guard.Controls.Add(this.Btn_Heartbeat);
         this.Pal_NMT_Guard.Controls.Add(this.Text_Heartbeat);
         this.Pal_NMT_Guard.Controls.Add(this.Text_Consumer);
         this.Pal_NMT_Guard.Controls.Add(this.Text_ProtectStatus);
         this.Pal_NMT_Guard.Controls.Add(this.Text_LifeFactor);
         this.Pal_NMT_Guard.Controls.Add(this.Text_GuardTime);
         this.Pal_NMT_Guard.Controls.Add(this.label5);
         this.Pal_NMT_Guard.Controls.Add(this.label4);
         this.Pal_NMT_Guard.Controls.Add(this.label3);
         this.Pal_NMT_Guard.Controls.Add(this.label2);
         this.Pal_NMT_Guard.Controls.Add(this.label1);
         this.Pal_NMT_Guard.Location = new System.Drawing.Point(9, 55);
         this.Pal_NMT_Guard.Name = "Pal_NMT_Guard";
         this.Pal_NMT_Guard.Size = new System.Drawing.Size(400, 132);
         // 
         // Btn_Guard
         // 
         this.Btn_Guard.Location = new System.Drawing.Point(8, 67);
         this.Btn_Guard.Name = "Btn_Guard";
         this.Btn_Guard.Size = new System.Drawing.Size(170, 27);
         this.Btn_Guard.TabIndex = 2;
         this.Btn_Guard.Text = "Set Guarding Protect";
         this.Btn_Guard.Click += new System.EventHandler(this.Btn_Guard_Click);
         // 
         // Btn_Heartbeat
         // 
         this.Btn_Heartbeat.Location = new System.Drawing.Point(220, 67);
         this.Btn_Heartbeat.Name = "Btn_Heartbeat";
         this.Btn_Heartbeat.Size = new System.Drawing.Size(170, 27);
         this.Btn_Heartbeat.TabIndex = 2;
         this.Btn_Heartbeat.Text = "Set Heartbeat Protect";
         this.Btn_Heartbeat.Click += new System.EventHandler(this.Btn_Heartbeat_Click);
         // 
         // Text_Heartbeat
         // 
         this.Text_Heartbeat.Location = new System.Drawing.Point(326, 10);
         this.Text_Heartbeat.MaxLength = 5;
         this.Text_Heartbeat.Name = "Text_Heartbeat";
         this.Text_Heartbeat.Size = new System.Drawing.Size(64, 23);
         this.Text_Heartbeat.TabIndex = 1;
         this.Text_Heartbeat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_Consumer
         // 
         this.Text_Consumer.Location = new System.Drawing.Point(326, 38);
         this.Text_Consumer.MaxLength = 5;
         this.Text_Consumer.Name = "Text_Consumer";
         this.Text_Consumer.Size = new System.Drawing.Size(64, 23);
         this.Text_Consumer.TabIndex = 1;
         this.Text_Consumer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_ProtectStatus
         // 
         this.Text_ProtectStatus.Location = new System.Drawing.Point(114, 106);
         this.Text_ProtectStatus.Name = "Text_ProtectStatus";
         this.Text_ProtectStatus.ReadOnly = true;
         this.Text_ProtectStatus.Size = new System.Drawing.Size(276, 23);
         this.Text_ProtectStatus.TabIndex = 1;
         // 
         // Text_LifeFactor
         // 
         this.Text_LifeFactor.Location = new System.Drawing.Point(114, 38);
         this.Text_LifeFactor.MaxLength = 3;
         this.Text_LifeFactor.Name = "Text_LifeFactor";
         this.Text_LifeFactor.Size = new System.Drawing.Size(64, 23);
         this.Text_LifeFactor.TabIndex = 1;
         this.Text_LifeFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_GuardTime
         // 
         this.Text_GuardTime.Location = new System.Drawing.Point(114, 9);
         this.Text_GuardTime.MaxLength = 5;
         this.Text_GuardTime.Name = "Text_GuardTime";
         this.Text_GuardTime.Size = new System.Drawing.Size(64, 23);
         this.Text_GuardTime.TabIndex = 1;
         this.Text_GuardTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // label5
         // 
         this.label5.Location = new System.Drawing.Point(8, 110);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(90, 19);
         this.label5.Text = "Protect Status";
         // 
         // label4
         // 
         this.label4.Location = new System.Drawing.Point(220, 39);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(100, 22);
         this.label4.Text = "Consumer Time";
         // 
         // label3
         // 
         this.label3.Location = new System.Drawing.Point(220, 11);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(100, 22);
         this.label3.Text = "Heartbeat Time";
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(8, 39);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(73, 22);
         this.label2.Text = "Life Factor";
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(8, 10);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(81, 22);
         this.label1.Text = "Guard Time";
         // 
         // label6
         // 
         this.label6.Location = new System.Drawing.Point(17, 193);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(142, 17);
         this.label6.Text = "NMT protect event list";
         // 
         // label7
         // 
         this.label7.Location = new System.Drawing.Point(17, 5);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(73, 22);
         this.label7.Text = "Slave State";
         // 
         // SYNC
         // 
         this.SYNC.Controls.Add(this.SYNC_List);
         this.SYNC.Controls.Add(this.Btn_SendSYNC);
         this.SYNC.Controls.Add(this.Btn_ChangeSYNCID);
         this.SYNC.Controls.Add(this.label10);
         this.SYNC.Controls.Add(this.label9);
         this.SYNC.Controls.Add(this.label8);
         this.SYNC.Controls.Add(this.Text_SYNCTimes);
         this.SYNC.Controls.Add(this.Text_SYNCTimer);
         this.SYNC.Controls.Add(this.Text_SYNCID);
         this.SYNC.Location = new System.Drawing.Point(4, 25);
         this.SYNC.Name = "SYNC";
         this.SYNC.Size = new System.Drawing.Size(418, 366);
         this.SYNC.Text = "SYNC";
         // 
         // SYNC_List
         // 
         this.SYNC_List.Location = new System.Drawing.Point(9, 141);
         this.SYNC_List.Name = "SYNC_List";
         this.SYNC_List.Size = new System.Drawing.Size(400, 210);
         this.SYNC_List.TabIndex = 9;
         // 
         // Btn_SendSYNC
         // 
         this.Btn_SendSYNC.Location = new System.Drawing.Point(174, 95);
         this.Btn_SendSYNC.Name = "Btn_SendSYNC";
         this.Btn_SendSYNC.Size = new System.Drawing.Size(132, 23);
         this.Btn_SendSYNC.TabIndex = 5;
         this.Btn_SendSYNC.Text = "Send SYNC Message";
         this.Btn_SendSYNC.Click += new System.EventHandler(this.Btn_SendSYNC_Click);
         // 
         // Btn_ChangeSYNCID
         // 
         this.Btn_ChangeSYNCID.Location = new System.Drawing.Point(174, 17);
         this.Btn_ChangeSYNCID.Name = "Btn_ChangeSYNCID";
         this.Btn_ChangeSYNCID.Size = new System.Drawing.Size(103, 23);
         this.Btn_ChangeSYNCID.TabIndex = 5;
         this.Btn_ChangeSYNCID.Text = "Change New ID";
         this.Btn_ChangeSYNCID.Click += new System.EventHandler(this.Btn_ChangeSYNCID_Click);
         // 
         // label10
         // 
         this.label10.Location = new System.Drawing.Point(13, 95);
         this.label10.Name = "label10";
         this.label10.Size = new System.Drawing.Size(85, 23);
         this.label10.Text = "SYNC Times";
         // 
         // label9
         // 
         this.label9.Location = new System.Drawing.Point(13, 66);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(85, 23);
         this.label9.Text = "SYNC Timer";
         // 
         // label8
         // 
         this.label8.Location = new System.Drawing.Point(13, 17);
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size(85, 23);
         this.label8.Text = "Cob ID (Hex)";
         // 
         // Text_SYNCTimes
         // 
         this.Text_SYNCTimes.Location = new System.Drawing.Point(104, 95);
         this.Text_SYNCTimes.MaxLength = 5;
         this.Text_SYNCTimes.Name = "Text_SYNCTimes";
         this.Text_SYNCTimes.Size = new System.Drawing.Size(64, 23);
         this.Text_SYNCTimes.TabIndex = 2;
         this.Text_SYNCTimes.Text = "0";
         this.Text_SYNCTimes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_SYNCTimer
         // 
         this.Text_SYNCTimer.Location = new System.Drawing.Point(104, 66);
         this.Text_SYNCTimer.MaxLength = 5;
         this.Text_SYNCTimer.Name = "Text_SYNCTimer";
         this.Text_SYNCTimer.Size = new System.Drawing.Size(64, 23);
         this.Text_SYNCTimer.TabIndex = 2;
         this.Text_SYNCTimer.Text = "1000";
         this.Text_SYNCTimer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_SYNCID
         // 
         this.Text_SYNCID.Location = new System.Drawing.Point(104, 17);
         this.Text_SYNCID.MaxLength = 3;
         this.Text_SYNCID.Name = "Text_SYNCID";
         this.Text_SYNCID.Size = new System.Drawing.Size(64, 23);
         this.Text_SYNCID.TabIndex = 2;
         this.Text_SYNCID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // EMCY
         // 
         this.EMCY.Controls.Add(this.Btn_EMCYClear);
         this.EMCY.Controls.Add(this.Btn_ChangeEMCYID);
         this.EMCY.Controls.Add(this.label11);
         this.EMCY.Controls.Add(this.Text_EMCYID);
         this.EMCY.Location = new System.Drawing.Point(4, 25);
         this.EMCY.Name = "EMCY";
         this.EMCY.Size = new System.Drawing.Size(418, 366);
         this.EMCY.Text = "EMCY";
         // 
         // Btn_EMCYClear
         // 
         this.Btn_EMCYClear.Location = new System.Drawing.Point(324, 336);
         this.Btn_EMCYClear.Name = "Btn_EMCYClear";
         this.Btn_EMCYClear.Size = new System.Drawing.Size(85, 27);
         this.Btn_EMCYClear.TabIndex = 10;
         this.Btn_EMCYClear.Text = "Clear List";
         this.Btn_EMCYClear.Click += new System.EventHandler(this.Btn_EMCYClear_Click);
         // 
         // Btn_ChangeEMCYID
         // 
         this.Btn_ChangeEMCYID.Location = new System.Drawing.Point(174, 17);
         this.Btn_ChangeEMCYID.Name = "Btn_ChangeEMCYID";
         this.Btn_ChangeEMCYID.Size = new System.Drawing.Size(103, 23);
         this.Btn_ChangeEMCYID.TabIndex = 8;
         this.Btn_ChangeEMCYID.Text = "Change New ID";
         this.Btn_ChangeEMCYID.Click += new System.EventHandler(this.Btn_ChangeEMCYID_Click);
         // 
         // label11
         // 
         this.label11.Location = new System.Drawing.Point(13, 17);
         this.label11.Name = "label11";
         this.label11.Size = new System.Drawing.Size(85, 23);
         this.label11.Text = "Cob ID (Hex)";
         // 
         // Text_EMCYID
         // 
         this.Text_EMCYID.Location = new System.Drawing.Point(104, 17);
         this.Text_EMCYID.MaxLength = 3;
         this.Text_EMCYID.Name = "Text_EMCYID";
         this.Text_EMCYID.Size = new System.Drawing.Size(64, 23);
         this.Text_EMCYID.TabIndex = 7;
         this.Text_EMCYID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // SDO
         // 
         this.SDO.Controls.Add(this.Btn_SDOClear);
         this.SDO.Controls.Add(this.Btn_SDOWrite);
         this.SDO.Controls.Add(this.Btn_ReadSDO);
         this.SDO.Controls.Add(this.label14);
         this.SDO.Controls.Add(this.label13);
         this.SDO.Controls.Add(this.label12);
         this.SDO.Controls.Add(this.Text_SDOData);
         this.SDO.Controls.Add(this.Text_Subindex);
         this.SDO.Controls.Add(this.Text_Index);
         this.SDO.Location = new System.Drawing.Point(4, 25);
         this.SDO.Name = "SDO";
         this.SDO.Size = new System.Drawing.Size(418, 366);
         this.SDO.Text = "SDO";
         // 
         // Btn_SDOClear
         // 
         this.Btn_SDOClear.Location = new System.Drawing.Point(324, 336);
         this.Btn_SDOClear.Name = "Btn_SDOClear";
         this.Btn_SDOClear.Size = new System.Drawing.Size(85, 27);
         this.Btn_SDOClear.TabIndex = 15;
         this.Btn_SDOClear.Text = "Clear List";
         this.Btn_SDOClear.Click += new System.EventHandler(this.Btn_SDOClear_Click);
         // 
         // Btn_SDOWrite
         // 
         this.Btn_SDOWrite.Location = new System.Drawing.Point(327, 82);
         this.Btn_SDOWrite.Name = "Btn_SDOWrite";
         this.Btn_SDOWrite.Size = new System.Drawing.Size(82, 23);
         this.Btn_SDOWrite.TabIndex = 11;
         this.Btn_SDOWrite.Text = "Write Data";
         this.Btn_SDOWrite.Click += new System.EventHandler(this.Btn_SDOWrite_Click);
         // 
         // Btn_ReadSDO
         // 
         this.Btn_ReadSDO.Location = new System.Drawing.Point(223, 44);
         this.Btn_ReadSDO.Name = "Btn_ReadSDO";
         this.Btn_ReadSDO.Size = new System.Drawing.Size(82, 23);
         this.Btn_ReadSDO.TabIndex = 11;
         this.Btn_ReadSDO.Text = "Read Data";
         this.Btn_ReadSDO.Click += new System.EventHandler(this.Btn_ReadSDO_Click);
         // 
         // label14
         // 
         this.label14.Location = new System.Drawing.Point(20, 82);
         this.label14.Name = "label14";
         this.label14.Size = new System.Drawing.Size(107, 23);
         this.label14.Text = "Write data (Hex)\r\n";
         // 
         // label13
         // 
         this.label13.Location = new System.Drawing.Point(20, 44);
         this.label13.Name = "label13";
         this.label13.Size = new System.Drawing.Size(107, 23);
         this.label13.Text = "Sub-index (Hex)";
         // 
         // label12
         // 
         this.label12.Location = new System.Drawing.Point(20, 15);
         this.label12.Name = "label12";
         this.label12.Size = new System.Drawing.Size(78, 23);
         this.label12.Text = "Index (Hex)";
         // 
         // Text_SDOData
         // 
         this.Text_SDOData.Location = new System.Drawing.Point(133, 82);
         this.Text_SDOData.Name = "Text_SDOData";
         this.Text_SDOData.Size = new System.Drawing.Size(172, 23);
         this.Text_SDOData.TabIndex = 9;
         this.Text_SDOData.Text = "00 00 00 00";
         this.Text_SDOData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_HexAndSpace);
         // 
         // Text_Subindex
         // 
         this.Text_Subindex.Location = new System.Drawing.Point(133, 44);
         this.Text_Subindex.MaxLength = 2;
         this.Text_Subindex.Name = "Text_Subindex";
         this.Text_Subindex.Size = new System.Drawing.Size(64, 23);
         this.Text_Subindex.TabIndex = 9;
         this.Text_Subindex.Text = "00";
         this.Text_Subindex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Text_Index
         // 
         this.Text_Index.Location = new System.Drawing.Point(133, 15);
         this.Text_Index.MaxLength = 4;
         this.Text_Index.Name = "Text_Index";
         this.Text_Index.Size = new System.Drawing.Size(64, 23);
         this.Text_Index.TabIndex = 8;
         this.Text_Index.Text = "1000";
         this.Text_Index.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // RxPDO
         // 
         this.RxPDO.Controls.Add(this.Pal_RxCOBID);
         this.RxPDO.Controls.Add(this.Pal_RxPDO);
         this.RxPDO.Location = new System.Drawing.Point(4, 25);
         this.RxPDO.Name = "RxPDO";
         this.RxPDO.Size = new System.Drawing.Size(418, 366);
         this.RxPDO.Text = "RxPDO";
         // 
         // Pal_RxCOBID
         // 
         this.Pal_RxCOBID.Controls.Add(this.Text_RxData);
         this.Pal_RxCOBID.Controls.Add(this.Text_RxIndex);
         this.Pal_RxCOBID.Controls.Add(this.Text_RxLength);
         this.Pal_RxCOBID.Controls.Add(this.Text_RxSubindex);
         this.Pal_RxCOBID.Controls.Add(this.Btn_RxSend);
         this.Pal_RxCOBID.Controls.Add(this.Btn_ClearRxList);
         this.Pal_RxCOBID.Controls.Add(this.Btn_RxModifyMap);
         this.Pal_RxCOBID.Controls.Add(this.Btn_RxInsertMap);
         this.Pal_RxCOBID.Controls.Add(this.Btn_RxAddMap);
         this.Pal_RxCOBID.Controls.Add(this.Btn_RxDelMap);
         this.Pal_RxCOBID.Controls.Add(this.Btn_SetRxTransmit);
         this.Pal_RxCOBID.Controls.Add(this.Btn_ChangeRxPDOID);
         this.Pal_RxCOBID.Controls.Add(this.label30);
         this.Pal_RxCOBID.Controls.Add(this.label22);
         this.Pal_RxCOBID.Controls.Add(this.label23);
         this.Pal_RxCOBID.Controls.Add(this.label24);
         this.Pal_RxCOBID.Controls.Add(this.label27);
         this.Pal_RxCOBID.Controls.Add(this.label29);
         this.Pal_RxCOBID.Controls.Add(this.label25);
         this.Pal_RxCOBID.Controls.Add(this.label21);
         this.Pal_RxCOBID.Controls.Add(this.Text_RxTransmit);
         this.Pal_RxCOBID.Controls.Add(this.Text_RxCobID);
         this.Pal_RxCOBID.Dock = System.Windows.Forms.DockStyle.Fill;
         this.Pal_RxCOBID.Location = new System.Drawing.Point(0, 0);
         this.Pal_RxCOBID.Name = "Pal_RxCOBID";
         this.Pal_RxCOBID.Size = new System.Drawing.Size(418, 366);
         this.Pal_RxCOBID.Visible = false;
         // 
         // Text_RxData
         // 
         this.Text_RxData.Location = new System.Drawing.Point(100, 206);
         this.Text_RxData.MaxLength = 23;
         this.Text_RxData.Name = "Text_RxData";
         this.Text_RxData.Size = new System.Drawing.Size(152, 23);
         this.Text_RxData.TabIndex = 7;
         this.Text_RxData.Text = "00 00 00 00 00 00 00 00";
         this.Text_RxData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_HexAndSpace);
         // 
         // Text_RxIndex
         // 
         this.Text_RxIndex.Location = new System.Drawing.Point(9, 164);
         this.Text_RxIndex.MaxLength = 4;
         this.Text_RxIndex.Name = "Text_RxIndex";
         this.Text_RxIndex.Size = new System.Drawing.Size(53, 23);
         this.Text_RxIndex.TabIndex = 7;
         this.Text_RxIndex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Text_RxLength
         // 
         this.Text_RxLength.Location = new System.Drawing.Point(134, 164);
         this.Text_RxLength.MaxLength = 1;
         this.Text_RxLength.Name = "Text_RxLength";
         this.Text_RxLength.Size = new System.Drawing.Size(48, 23);
         this.Text_RxLength.TabIndex = 7;
         this.Text_RxLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_RxSubindex
         // 
         this.Text_RxSubindex.Location = new System.Drawing.Point(75, 164);
         this.Text_RxSubindex.MaxLength = 2;
         this.Text_RxSubindex.Name = "Text_RxSubindex";
         this.Text_RxSubindex.Size = new System.Drawing.Size(48, 23);
         this.Text_RxSubindex.TabIndex = 7;
         this.Text_RxSubindex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Btn_RxSend
         // 
         this.Btn_RxSend.Location = new System.Drawing.Point(9, 203);
         this.Btn_RxSend.Name = "Btn_RxSend";
         this.Btn_RxSend.Size = new System.Drawing.Size(85, 27);
         this.Btn_RxSend.TabIndex = 16;
         this.Btn_RxSend.Text = "Send Data";
         this.Btn_RxSend.Click += new System.EventHandler(this.Btn_RxSend_Click);
         // 
         // Btn_ClearRxList
         // 
         this.Btn_ClearRxList.Location = new System.Drawing.Point(324, 336);
         this.Btn_ClearRxList.Name = "Btn_ClearRxList";
         this.Btn_ClearRxList.Size = new System.Drawing.Size(85, 27);
         this.Btn_ClearRxList.TabIndex = 16;
         this.Btn_ClearRxList.Text = "Clear List";
         this.Btn_ClearRxList.Click += new System.EventHandler(this.Btn_ClearRxList_Click);
         // 
         // Btn_RxModifyMap
         // 
         this.Btn_RxModifyMap.Location = new System.Drawing.Point(188, 143);
         this.Btn_RxModifyMap.Name = "Btn_RxModifyMap";
         this.Btn_RxModifyMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_RxModifyMap.TabIndex = 8;
         this.Btn_RxModifyMap.Text = "Modify >";
         this.Btn_RxModifyMap.Click += new System.EventHandler(this.Btn_RxModifyMap_Click);
         // 
         // Btn_RxInsertMap
         // 
         this.Btn_RxInsertMap.Location = new System.Drawing.Point(188, 116);
         this.Btn_RxInsertMap.Name = "Btn_RxInsertMap";
         this.Btn_RxInsertMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_RxInsertMap.TabIndex = 8;
         this.Btn_RxInsertMap.Text = "Insert  >";
         this.Btn_RxInsertMap.Click += new System.EventHandler(this.Btn_RxInsertMap_Click);
         // 
         // Btn_RxAddMap
         // 
         this.Btn_RxAddMap.Location = new System.Drawing.Point(188, 89);
         this.Btn_RxAddMap.Name = "Btn_RxAddMap";
         this.Btn_RxAddMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_RxAddMap.TabIndex = 8;
         this.Btn_RxAddMap.Text = "Add     >";
         this.Btn_RxAddMap.Click += new System.EventHandler(this.Btn_RxAddMap_Click);
         // 
         // Btn_RxDelMap
         // 
         this.Btn_RxDelMap.Location = new System.Drawing.Point(188, 170);
         this.Btn_RxDelMap.Name = "Btn_RxDelMap";
         this.Btn_RxDelMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_RxDelMap.TabIndex = 8;
         this.Btn_RxDelMap.Text = "Del     <";
         this.Btn_RxDelMap.Click += new System.EventHandler(this.Btn_RxDelMap_Click);
         // 
         // Btn_SetRxTransmit
         // 
         this.Btn_SetRxTransmit.Location = new System.Drawing.Point(188, 34);
         this.Btn_SetRxTransmit.Name = "Btn_SetRxTransmit";
         this.Btn_SetRxTransmit.Size = new System.Drawing.Size(64, 23);
         this.Btn_SetRxTransmit.TabIndex = 8;
         this.Btn_SetRxTransmit.Text = "Set";
         this.Btn_SetRxTransmit.Click += new System.EventHandler(this.Btn_SetRxTransmit_Click);
         // 
         // Btn_ChangeRxPDOID
         // 
         this.Btn_ChangeRxPDOID.Location = new System.Drawing.Point(170, 8);
         this.Btn_ChangeRxPDOID.Name = "Btn_ChangeRxPDOID";
         this.Btn_ChangeRxPDOID.Size = new System.Drawing.Size(82, 23);
         this.Btn_ChangeRxPDOID.TabIndex = 8;
         this.Btn_ChangeRxPDOID.Text = "Change ID";
         this.Btn_ChangeRxPDOID.Click += new System.EventHandler(this.Btn_ChangeRxPDOID_Click);
         // 
         // label30
         // 
         this.label30.Location = new System.Drawing.Point(260, 81);
         this.label30.Name = "label30";
         this.label30.Size = new System.Drawing.Size(146, 17);
         this.label30.Text = "PDO Mapping Status";
         // 
         // label22
         // 
         this.label22.Location = new System.Drawing.Point(260, 6);
         this.label22.Name = "label22";
         this.label22.Size = new System.Drawing.Size(146, 15);
         this.label22.Text = "PDO Parameter Status";
         // 
         // label23
         // 
         this.label23.Location = new System.Drawing.Point(9, 34);
         this.label23.Name = "label23";
         this.label23.Size = new System.Drawing.Size(120, 23);
         this.label23.Text = "Transmission Type";
         // 
         // label24
         // 
         this.label24.Location = new System.Drawing.Point(64, 168);
         this.label24.Name = "label24";
         this.label24.Size = new System.Drawing.Size(14, 15);
         this.label24.Text = "-";
         // 
         // label27
         // 
         this.label27.Location = new System.Drawing.Point(9, 95);
         this.label27.Name = "label27";
         this.label27.Size = new System.Drawing.Size(121, 17);
         this.label27.Text = "Map Object  Select";
         // 
         // label29
         // 
         this.label29.Location = new System.Drawing.Point(133, 143);
         this.label29.Name = "label29";
         this.label29.Size = new System.Drawing.Size(60, 23);
         this.label29.Text = "Bit (Hex)";
         // 
         // label25
         // 
         this.label25.Location = new System.Drawing.Point(16, 143);
         this.label25.Name = "label25";
         this.label25.Size = new System.Drawing.Size(115, 23);
         this.label25.Text = "Map Object (Hex)";
         // 
         // label21
         // 
         this.label21.Location = new System.Drawing.Point(9, 8);
         this.label21.Name = "label21";
         this.label21.Size = new System.Drawing.Size(85, 23);
         this.label21.Text = "Cob ID (Hex)";
         // 
         // Text_RxTransmit
         // 
         this.Text_RxTransmit.Location = new System.Drawing.Point(129, 34);
         this.Text_RxTransmit.MaxLength = 3;
         this.Text_RxTransmit.Name = "Text_RxTransmit";
         this.Text_RxTransmit.Size = new System.Drawing.Size(53, 23);
         this.Text_RxTransmit.TabIndex = 7;
         this.Text_RxTransmit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_RxCobID
         // 
         this.Text_RxCobID.Location = new System.Drawing.Point(100, 8);
         this.Text_RxCobID.MaxLength = 3;
         this.Text_RxCobID.Name = "Text_RxCobID";
         this.Text_RxCobID.Size = new System.Drawing.Size(64, 23);
         this.Text_RxCobID.TabIndex = 7;
         this.Text_RxCobID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Pal_RxPDO
         // 
         this.Pal_RxPDO.Controls.Add(this.Btn_ClearRxPDOList);
         this.Pal_RxPDO.Controls.Add(this.Btn_RxRemovePDO);
         this.Pal_RxPDO.Controls.Add(this.Btn_NewRxPDO);
         this.Pal_RxPDO.Controls.Add(this.label17);
         this.Pal_RxPDO.Controls.Add(this.label16);
         this.Pal_RxPDO.Controls.Add(this.label15);
         this.Pal_RxPDO.Controls.Add(this.Text_RxPDONo);
         this.Pal_RxPDO.Controls.Add(this.Text_NewRxPDO);
         this.Pal_RxPDO.Dock = System.Windows.Forms.DockStyle.Fill;
         this.Pal_RxPDO.Location = new System.Drawing.Point(0, 0);
         this.Pal_RxPDO.Name = "Pal_RxPDO";
         this.Pal_RxPDO.Size = new System.Drawing.Size(418, 366);
         this.Pal_RxPDO.Visible = false;
         // 
         // Btn_ClearRxPDOList
         // 
         this.Btn_ClearRxPDOList.Location = new System.Drawing.Point(330, 336);
         this.Btn_ClearRxPDOList.Name = "Btn_ClearRxPDOList";
         this.Btn_ClearRxPDOList.Size = new System.Drawing.Size(85, 27);
         this.Btn_ClearRxPDOList.TabIndex = 16;
         this.Btn_ClearRxPDOList.Text = "Clear List";
         this.Btn_ClearRxPDOList.Click += new System.EventHandler(this.Btn_ClearRxPDOList_Click);
         // 
         // Btn_RxRemovePDO
         // 
         this.Btn_RxRemovePDO.Location = new System.Drawing.Point(289, 42);
         this.Btn_RxRemovePDO.Name = "Btn_RxRemovePDO";
         this.Btn_RxRemovePDO.Size = new System.Drawing.Size(103, 23);
         this.Btn_RxRemovePDO.TabIndex = 11;
         this.Btn_RxRemovePDO.Text = "Remove PDO";
         this.Btn_RxRemovePDO.Click += new System.EventHandler(this.Btn_RxRemovePDO_Click);
         // 
         // Btn_NewRxPDO
         // 
         this.Btn_NewRxPDO.Location = new System.Drawing.Point(170, 42);
         this.Btn_NewRxPDO.Name = "Btn_NewRxPDO";
         this.Btn_NewRxPDO.Size = new System.Drawing.Size(103, 23);
         this.Btn_NewRxPDO.TabIndex = 11;
         this.Btn_NewRxPDO.Text = "New PDO";
         this.Btn_NewRxPDO.Click += new System.EventHandler(this.Btn_NewRxPDO_Click);
         // 
         // label17
         // 
         this.label17.Location = new System.Drawing.Point(9, 81);
         this.label17.Name = "label17";
         this.label17.Size = new System.Drawing.Size(132, 20);
         this.label17.Text = "RxPDO Message List ";
         // 
         // label16
         // 
         this.label16.Location = new System.Drawing.Point(9, 42);
         this.label16.Name = "label16";
         this.label16.Size = new System.Drawing.Size(85, 23);
         this.label16.Text = "RxPDO No. ";
         // 
         // label15
         // 
         this.label15.Location = new System.Drawing.Point(9, 13);
         this.label15.Name = "label15";
         this.label15.Size = new System.Drawing.Size(85, 23);
         this.label15.Text = "Cob ID (Hex)";
         // 
         // Text_RxPDONo
         // 
         this.Text_RxPDONo.Location = new System.Drawing.Point(100, 42);
         this.Text_RxPDONo.MaxLength = 3;
         this.Text_RxPDONo.Name = "Text_RxPDONo";
         this.Text_RxPDONo.Size = new System.Drawing.Size(64, 23);
         this.Text_RxPDONo.TabIndex = 10;
         this.Text_RxPDONo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_NewRxPDO
         // 
         this.Text_NewRxPDO.Location = new System.Drawing.Point(100, 13);
         this.Text_NewRxPDO.MaxLength = 3;
         this.Text_NewRxPDO.Name = "Text_NewRxPDO";
         this.Text_NewRxPDO.Size = new System.Drawing.Size(64, 23);
         this.Text_NewRxPDO.TabIndex = 10;
         this.Text_NewRxPDO.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // TxPDO
         // 
         this.TxPDO.Controls.Add(this.Pal_TxCOBID);
         this.TxPDO.Controls.Add(this.Pal_TxPDO);
         this.TxPDO.Location = new System.Drawing.Point(4, 25);
         this.TxPDO.Name = "TxPDO";
         this.TxPDO.Size = new System.Drawing.Size(418, 366);
         this.TxPDO.Text = "TxPDO";
         // 
         // Pal_TxCOBID
         // 
         this.Pal_TxCOBID.Controls.Add(this.Btn_TxModifyMap);
         this.Pal_TxCOBID.Controls.Add(this.Btn_TxInsertMap);
         this.Pal_TxCOBID.Controls.Add(this.Text_TxSubindex);
         this.Pal_TxCOBID.Controls.Add(this.label28);
         this.Pal_TxCOBID.Controls.Add(this.Btn_TxRemote);
         this.Pal_TxCOBID.Controls.Add(this.Btn_ClearTxList);
         this.Pal_TxCOBID.Controls.Add(this.Text_TxIndex);
         this.Pal_TxCOBID.Controls.Add(this.Text_TxLength);
         this.Pal_TxCOBID.Controls.Add(this.Btn_TxAddMap);
         this.Pal_TxCOBID.Controls.Add(this.Btn_TxDelMap);
         this.Pal_TxCOBID.Controls.Add(this.Btn_SetTxEventTimer);
         this.Pal_TxCOBID.Controls.Add(this.Btn_SetTxTransmit);
         this.Pal_TxCOBID.Controls.Add(this.Btn_ChangeTxPDOID);
         this.Pal_TxCOBID.Controls.Add(this.label31);
         this.Pal_TxCOBID.Controls.Add(this.label32);
         this.Pal_TxCOBID.Controls.Add(this.label33);
         this.Pal_TxCOBID.Controls.Add(this.label34);
         this.Pal_TxCOBID.Controls.Add(this.label35);
         this.Pal_TxCOBID.Controls.Add(this.label36);
         this.Pal_TxCOBID.Controls.Add(this.label38);
         this.Pal_TxCOBID.Controls.Add(this.Text_TxEventTimer);
         this.Pal_TxCOBID.Controls.Add(this.label39);
         this.Pal_TxCOBID.Controls.Add(this.Text_TxTransmit);
         this.Pal_TxCOBID.Controls.Add(this.Text_TxCobID);
         this.Pal_TxCOBID.Dock = System.Windows.Forms.DockStyle.Fill;
         this.Pal_TxCOBID.Location = new System.Drawing.Point(0, 0);
         this.Pal_TxCOBID.Name = "Pal_TxCOBID";
         this.Pal_TxCOBID.Size = new System.Drawing.Size(418, 366);
         this.Pal_TxCOBID.Visible = false;
         // 
         // Btn_TxModifyMap
         // 
         this.Btn_TxModifyMap.Location = new System.Drawing.Point(188, 143);
         this.Btn_TxModifyMap.Name = "Btn_TxModifyMap";
         this.Btn_TxModifyMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_TxModifyMap.TabIndex = 49;
         this.Btn_TxModifyMap.Text = "Modify >";
         this.Btn_TxModifyMap.Click += new System.EventHandler(this.Btn_TxModifyMap_Click);
         // 
         // Btn_TxInsertMap
         // 
         this.Btn_TxInsertMap.Location = new System.Drawing.Point(188, 116);
         this.Btn_TxInsertMap.Name = "Btn_TxInsertMap";
         this.Btn_TxInsertMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_TxInsertMap.TabIndex = 48;
         this.Btn_TxInsertMap.Text = "Insert  >";
         this.Btn_TxInsertMap.Click += new System.EventHandler(this.Btn_TxInsertMap_Click);
         // 
         // Text_TxSubindex
         // 
         this.Text_TxSubindex.Location = new System.Drawing.Point(75, 164);
         this.Text_TxSubindex.MaxLength = 2;
         this.Text_TxSubindex.Name = "Text_TxSubindex";
         this.Text_TxSubindex.Size = new System.Drawing.Size(48, 23);
         this.Text_TxSubindex.TabIndex = 22;
         this.Text_TxSubindex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // label28
         // 
         this.label28.Location = new System.Drawing.Point(64, 168);
         this.label28.Name = "label28";
         this.label28.Size = new System.Drawing.Size(14, 15);
         this.label28.Text = "-";
         // 
         // Btn_TxRemote
         // 
         this.Btn_TxRemote.Location = new System.Drawing.Point(9, 203);
         this.Btn_TxRemote.Name = "Btn_TxRemote";
         this.Btn_TxRemote.Size = new System.Drawing.Size(89, 27);
         this.Btn_TxRemote.TabIndex = 39;
         this.Btn_TxRemote.Text = "Remote Data";
         this.Btn_TxRemote.Click += new System.EventHandler(this.Btn_TxRemote_Click);
         // 
         // Btn_ClearTxList
         // 
         this.Btn_ClearTxList.Location = new System.Drawing.Point(324, 336);
         this.Btn_ClearTxList.Name = "Btn_ClearTxList";
         this.Btn_ClearTxList.Size = new System.Drawing.Size(85, 27);
         this.Btn_ClearTxList.TabIndex = 38;
         this.Btn_ClearTxList.Text = "Clear List";
         this.Btn_ClearTxList.Click += new System.EventHandler(this.Btn_ClearTxList_Click);
         // 
         // Text_TxIndex
         // 
         this.Text_TxIndex.Location = new System.Drawing.Point(9, 164);
         this.Text_TxIndex.MaxLength = 4;
         this.Text_TxIndex.Name = "Text_TxIndex";
         this.Text_TxIndex.Size = new System.Drawing.Size(53, 23);
         this.Text_TxIndex.TabIndex = 21;
         this.Text_TxIndex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Text_TxLength
         // 
         this.Text_TxLength.Location = new System.Drawing.Point(134, 164);
         this.Text_TxLength.MaxLength = 1;
         this.Text_TxLength.Name = "Text_TxLength";
         this.Text_TxLength.Size = new System.Drawing.Size(48, 23);
         this.Text_TxLength.TabIndex = 23;
         this.Text_TxLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Btn_TxAddMap
         // 
         this.Btn_TxAddMap.Location = new System.Drawing.Point(188, 89);
         this.Btn_TxAddMap.Name = "Btn_TxAddMap";
         this.Btn_TxAddMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_TxAddMap.TabIndex = 24;
         this.Btn_TxAddMap.Text = "Add     >";
         this.Btn_TxAddMap.Click += new System.EventHandler(this.Btn_TxAddMap_Click);
         // 
         // Btn_TxDelMap
         // 
         this.Btn_TxDelMap.Location = new System.Drawing.Point(188, 170);
         this.Btn_TxDelMap.Name = "Btn_TxDelMap";
         this.Btn_TxDelMap.Size = new System.Drawing.Size(64, 23);
         this.Btn_TxDelMap.TabIndex = 27;
         this.Btn_TxDelMap.Text = "Del     <";
         this.Btn_TxDelMap.Click += new System.EventHandler(this.Btn_TxDelMap_Click);
         // 
         // Btn_SetTxEventTimer
         // 
         this.Btn_SetTxEventTimer.Location = new System.Drawing.Point(188, 60);
         this.Btn_SetTxEventTimer.Name = "Btn_SetTxEventTimer";
         this.Btn_SetTxEventTimer.Size = new System.Drawing.Size(64, 23);
         this.Btn_SetTxEventTimer.TabIndex = 26;
         this.Btn_SetTxEventTimer.Text = "Set";
         this.Btn_SetTxEventTimer.Click += new System.EventHandler(this.Btn_SetTxEventTimer_Click);
         // 
         // Btn_SetTxTransmit
         // 
         this.Btn_SetTxTransmit.Location = new System.Drawing.Point(188, 34);
         this.Btn_SetTxTransmit.Name = "Btn_SetTxTransmit";
         this.Btn_SetTxTransmit.Size = new System.Drawing.Size(64, 23);
         this.Btn_SetTxTransmit.TabIndex = 28;
         this.Btn_SetTxTransmit.Text = "Set";
         this.Btn_SetTxTransmit.Click += new System.EventHandler(this.Btn_SetTxTransmit_Click);
         // 
         // Btn_ChangeTxPDOID
         // 
         this.Btn_ChangeTxPDOID.Location = new System.Drawing.Point(170, 8);
         this.Btn_ChangeTxPDOID.Name = "Btn_ChangeTxPDOID";
         this.Btn_ChangeTxPDOID.Size = new System.Drawing.Size(82, 23);
         this.Btn_ChangeTxPDOID.TabIndex = 25;
         this.Btn_ChangeTxPDOID.Text = "Change ID";
         this.Btn_ChangeTxPDOID.Click += new System.EventHandler(this.Btn_ChangeTxPDOID_Click);
         // 
         // label31
         // 
         this.label31.Location = new System.Drawing.Point(260, 81);
         this.label31.Name = "label31";
         this.label31.Size = new System.Drawing.Size(146, 17);
         this.label31.Text = "PDO Mapping Status";
         // 
         // label32
         // 
         this.label32.Location = new System.Drawing.Point(260, 6);
         this.label32.Name = "label32";
         this.label32.Size = new System.Drawing.Size(146, 15);
         this.label32.Text = "PDO Parameter Status";
         // 
         // label33
         // 
         this.label33.Location = new System.Drawing.Point(9, 60);
         this.label33.Name = "label33";
         this.label33.Size = new System.Drawing.Size(120, 23);
         this.label33.Text = "Event Timer";
         // 
         // label34
         // 
         this.label34.Location = new System.Drawing.Point(9, 34);
         this.label34.Name = "label34";
         this.label34.Size = new System.Drawing.Size(120, 23);
         this.label34.Text = "Transmission Type";
         // 
         // label35
         // 
         this.label35.Location = new System.Drawing.Point(9, 95);
         this.label35.Name = "label35";
         this.label35.Size = new System.Drawing.Size(121, 17);
         this.label35.Text = "Map Object  Select";
         // 
         // label36
         // 
         this.label36.Location = new System.Drawing.Point(133, 143);
         this.label36.Name = "label36";
         this.label36.Size = new System.Drawing.Size(60, 23);
         this.label36.Text = "Bit (Hex)";
         // 
         // label38
         // 
         this.label38.Location = new System.Drawing.Point(16, 143);
         this.label38.Name = "label38";
         this.label38.Size = new System.Drawing.Size(115, 23);
         this.label38.Text = "Map Object (Hex)";
         // 
         // Text_TxEventTimer
         // 
         this.Text_TxEventTimer.Location = new System.Drawing.Point(129, 60);
         this.Text_TxEventTimer.MaxLength = 5;
         this.Text_TxEventTimer.Name = "Text_TxEventTimer";
         this.Text_TxEventTimer.Size = new System.Drawing.Size(53, 23);
         this.Text_TxEventTimer.TabIndex = 19;
         this.Text_TxEventTimer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // label39
         // 
         this.label39.Location = new System.Drawing.Point(9, 8);
         this.label39.Name = "label39";
         this.label39.Size = new System.Drawing.Size(85, 23);
         this.label39.Text = "Cob ID (Hex)";
         // 
         // Text_TxTransmit
         // 
         this.Text_TxTransmit.Location = new System.Drawing.Point(129, 34);
         this.Text_TxTransmit.MaxLength = 3;
         this.Text_TxTransmit.Name = "Text_TxTransmit";
         this.Text_TxTransmit.Size = new System.Drawing.Size(53, 23);
         this.Text_TxTransmit.TabIndex = 20;
         this.Text_TxTransmit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_TxCobID
         // 
         this.Text_TxCobID.Location = new System.Drawing.Point(100, 8);
         this.Text_TxCobID.MaxLength = 3;
         this.Text_TxCobID.Name = "Text_TxCobID";
         this.Text_TxCobID.Size = new System.Drawing.Size(64, 23);
         this.Text_TxCobID.TabIndex = 18;
         this.Text_TxCobID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Pal_TxPDO
         // 
         this.Pal_TxPDO.Controls.Add(this.Btn_ClearTxPDOList);
         this.Pal_TxPDO.Controls.Add(this.Btn_TxRemovePDO);
         this.Pal_TxPDO.Controls.Add(this.Btn_NewTxPDO);
         this.Pal_TxPDO.Controls.Add(this.label18);
         this.Pal_TxPDO.Controls.Add(this.label19);
         this.Pal_TxPDO.Controls.Add(this.label20);
         this.Pal_TxPDO.Controls.Add(this.Text_TxPDONo);
         this.Pal_TxPDO.Controls.Add(this.Text_NewTxPDO);
         this.Pal_TxPDO.Dock = System.Windows.Forms.DockStyle.Fill;
         this.Pal_TxPDO.Location = new System.Drawing.Point(0, 0);
         this.Pal_TxPDO.Name = "Pal_TxPDO";
         this.Pal_TxPDO.Size = new System.Drawing.Size(418, 366);
         this.Pal_TxPDO.Visible = false;
         // 
         // Btn_ClearTxPDOList
         // 
         this.Btn_ClearTxPDOList.Location = new System.Drawing.Point(330, 336);
         this.Btn_ClearTxPDOList.Name = "Btn_ClearTxPDOList";
         this.Btn_ClearTxPDOList.Size = new System.Drawing.Size(85, 27);
         this.Btn_ClearTxPDOList.TabIndex = 16;
         this.Btn_ClearTxPDOList.Text = "Clear List";
         this.Btn_ClearTxPDOList.Click += new System.EventHandler(this.Btn_ClearTxPDOList_Click);
         // 
         // Btn_TxRemovePDO
         // 
         this.Btn_TxRemovePDO.Location = new System.Drawing.Point(289, 42);
         this.Btn_TxRemovePDO.Name = "Btn_TxRemovePDO";
         this.Btn_TxRemovePDO.Size = new System.Drawing.Size(103, 23);
         this.Btn_TxRemovePDO.TabIndex = 11;
         this.Btn_TxRemovePDO.Text = "Remove PDO";
         this.Btn_TxRemovePDO.Click += new System.EventHandler(this.Btn_TxRemovePDO_Click);
         // 
         // Btn_NewTxPDO
         // 
         this.Btn_NewTxPDO.Location = new System.Drawing.Point(170, 42);
         this.Btn_NewTxPDO.Name = "Btn_NewTxPDO";
         this.Btn_NewTxPDO.Size = new System.Drawing.Size(103, 23);
         this.Btn_NewTxPDO.TabIndex = 11;
         this.Btn_NewTxPDO.Text = "New PDO";
         this.Btn_NewTxPDO.Click += new System.EventHandler(this.Btn_NewTxPDO_Click);
         // 
         // label18
         // 
         this.label18.Location = new System.Drawing.Point(9, 81);
         this.label18.Name = "label18";
         this.label18.Size = new System.Drawing.Size(132, 20);
         this.label18.Text = "TxPDO Message List ";
         // 
         // label19
         // 
         this.label19.Location = new System.Drawing.Point(9, 42);
         this.label19.Name = "label19";
         this.label19.Size = new System.Drawing.Size(85, 23);
         this.label19.Text = "RxPDO No. ";
         // 
         // label20
         // 
         this.label20.Location = new System.Drawing.Point(9, 13);
         this.label20.Name = "label20";
         this.label20.Size = new System.Drawing.Size(85, 23);
         this.label20.Text = "Cob ID (Hex)";
         // 
         // Text_TxPDONo
         // 
         this.Text_TxPDONo.Location = new System.Drawing.Point(100, 42);
         this.Text_TxPDONo.MaxLength = 3;
         this.Text_TxPDONo.Name = "Text_TxPDONo";
         this.Text_TxPDONo.Size = new System.Drawing.Size(64, 23);
         this.Text_TxPDONo.TabIndex = 10;
         this.Text_TxPDONo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Dec);
         // 
         // Text_NewTxPDO
         // 
         this.Text_NewTxPDO.Location = new System.Drawing.Point(100, 13);
         this.Text_NewTxPDO.MaxLength = 3;
         this.Text_NewTxPDO.Name = "Text_NewTxPDO";
         this.Text_NewTxPDO.Size = new System.Drawing.Size(64, 23);
         this.Text_NewTxPDO.TabIndex = 10;
         this.Text_NewTxPDO.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check_Is_Hex);
         // 
         // Timer_CheckEvent
         // 
         this.Timer_CheckEvent.Tick += new System.EventHandler(this.Timer_CheckEvent_Tick);
         // 
         // CPMUtility
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.ClientSize = new System.Drawing.Size(650, 440);
         this.Controls.Add(this.Com_Tab);
         this.Controls.Add(this.AllTree);
         this.Menu = this.FileMenu;
         this.Name = "CPMUtility";
         this.Text = "CANopen Master Utility";
         this.Load += new System.EventHandler(this.CPMUtility_Load);
         this.Closed += new System.EventHandler(this.CPMUtility_Closed);
         this.Com_Tab.ResumeLayout(false);
         this.NMT.ResumeLayout(false);
         this.Pal_Firm.ResumeLayout(false);
         this.Pal_NMT_Guard.ResumeLayout(false);
         this.SYNC.ResumeLayout(false);
         this.EMCY.ResumeLayout(false);
         this.SDO.ResumeLayout(false);
         this.RxPDO.ResumeLayout(false);
         this.Pal_RxCOBID.ResumeLayout(false);
         this.Pal_RxPDO.ResumeLayout(false);
         this.TxPDO.ResumeLayout(false);
         this.Pal_TxCOBID.ResumeLayout(false);
         this.Pal_TxPDO.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      /// <summary>
      /// Trigger the event that make the CPMUtility_Load.
      /// </summary>
      private void CPMUtility_Load(object sender, System.EventArgs e) {
         // Clears the EDS flag of every node (8 slots by 128 nodes), then builds the menu bar at
         // run time.
         ushort i;
         for(i=0;i<8;i++) {
            for(ushort j=0;j<128;j++) {
               IfEDS[i, j]= false;
            }
         }

         //Executive Menu Command
         Module_Main.Text = "Module";
         // Items are added in the order Module, Add Node, Load EDS, About, which is their order on
         // the menu bar.
         FileMenu.MenuItems.Add(Module_Main);
         Module_Main.Click += new System.EventHandler(Module_Main_Click);

         Node_Main.Text = "Add Node";
         FileMenu.MenuItems.Add(Node_Main);
         Node_Main.Click += new System.EventHandler(Node_Main_Click);
         // Add Node and Load EDS start disabled; of the menu items built here, only Module and
         // About can be used at start.
         Node_Main.Enabled = false;

         EDS_Main.Text = "Load EDS";
         FileMenu.MenuItems.Add(EDS_Main);
         EDS_Main.Click += new System.EventHandler(EDS_Main_Click);
         EDS_Main.Enabled = false;

         About_Main.Text = "About";
         FileMenu.MenuItems.Add(About_Main);
         About_Main.Click += new System.EventHandler(About_Main_Click);
      }

      /// <summary>
      /// Operate a command when EDS_Main menu is selected.
      /// </summary>
      private void EDS_Main_Click(object sender, System.EventArgs e) {
         // A NodeScan window built for another title is disposed, and its Disposed handler sets
         // AddNode to null, before a fresh one is created, so one window never serves both modes.
         if(AddNode==null) {
            AddNode = new NodeScan(this);
            // Subscribing here lets AddNode_Disposed clear the reference however the window gets
            // disposed, including when AllTree_AfterSelect disposes it on a slot change.
            AddNode.Disposed += new System.EventHandler(this.AddNode_Disposed);
         }else if(AddNode.Text!="Load EDS File") {
            AddNode.Dispose();
            AddNode = new NodeScan(this);
            AddNode.Disposed += new System.EventHandler(this.AddNode_Disposed);
         }
         // This title is what the next Load EDS or Add Node click compares against to decide
         // whether the window can be reused.
         AddNode.Text="Load EDS File";
         AddNode.Show();
      }

      /// <summary>
      /// Operate a command when About_Main menu is selected.
      /// </summary>
      private void About_Main_Click(object sender, System.EventArgs e) {
         // The About window is reused while it exists and rebuilt after it has been disposed.
         if(AboutMe==null) {
            AboutMe = new About();
            AboutMe.Disposed += new System.EventHandler(this.AboutMe_Disposed);
         }
         AboutMe.Show();
      }

      /// <summary>
      /// Operate a command when Node_Main menu is selected.
      /// </summary>
      private void Node_Main_Click(object sender, System.EventArgs e) {
         // Same reuse rule as EDS_Main_Click, keyed on the title Add Node.
         if(AddNode==null) {
            AddNode = new NodeScan(this);
            AddNode.Disposed += new System.EventHandler(this.AddNode_Disposed);
         }else if(AddNode.Text!="Add Node") {
            AddNode.Dispose();
            AddNode = new NodeScan(this);
            AddNode.Disposed += new System.EventHandler(this.AddNode_Disposed);
         }
         AddNode.Text="Add Node";
         AddNode.Show();
      }

      /// <summary>
      /// Operate a command when Module_Main menu is selected.
      /// </summary>
      private void Module_Main_Click(object sender, System.EventArgs e) {
         // The master configuration window is created once and reshown until it is disposed.
         if(MasterConfig == null) {
            MasterConfig = new MasterInitial(this);
            MasterConfig.Disposed += new System.EventHandler(this.MasterConfig_Disposed);
         }
         MasterConfig.Show();
      }

      /// <summary>
      /// Operate a event about the AboutMe button Disposed.
      /// </summary>
      private void AboutMe_Disposed(object sender, System.EventArgs e) {
         // Clearing the reference lets About_Main_Click build a new window after the old one is
         // closed.
         AboutMe = null;
      }



      /// <summary>
      /// Operate a event about the MasterConfig button Disposed.
      /// </summary>
      private void MasterConfig_Disposed(object sender, System.EventArgs e) {
         // Clearing the reference lets Module_Main_Click build a new configuration window next
         // time.
         MasterConfig = null;
      }



      /// <summary>
      /// Operate a event about the AddNode button Disposed.
      /// </summary>
      private void AddNode_Disposed(object sender, System.EventArgs e) {
         // After this runs, either menu handler builds a new NodeScan window on its next click.
         AddNode = null;
      }

      /// <summary>
      /// This event is triggered when this program is exited.
      /// </summary>
      private void CPMUtility_Closed(object sender, System.EventArgs e) {
         // Counts initialised slots so the loop below shuts down that many modules.
         int MasterSum=0;

         //Shutdown all CAN Port when this utility was exited.
         for(ushort i=0;i<8;i++) {
            if(IsMasterInital[i]) {
               MasterSum++;
            }
         }

         // Shuts down as many modules as are initialised. Each one's slot is taken from the
         // top-level tree node at the same position, so this relies on the tree holding one
         // top-level node per initialised module. API.SlotNo and API.Func_Type are set to each
         // slot before its ShutdownMaster call.
         for(ushort i=0;i<MasterSum;i++) {
            API.SlotNo = ((NodeArray)AllTree.Nodes[i].Tag).SlotNo;
            API.Func_Type = ModuleType[API.SlotNo];
            API.ShutdownMaster();
         }
         // The tree is disposed only after the shutdown loop, because that loop reads slot numbers
         // from the tags of its top-level nodes.
         AllTree.Dispose();
      }

      /// <summary>
      /// Search the tree tag of Treeview.
      /// </summary>
      public void Search_TreeNodeIndex(byte slot, byte node, out byte slot_idx, out byte node_idx) {
         // Both outputs start at 0, so a slot or node number with no match yields the first module
         // or the first node of that module. The tree must hold at least one module, because the
         // second search indexes AllTree.Nodes with the slot position.
         slot_idx=0;
         node_idx=0;
         foreach(TreeNode Module in AllTree.Nodes) {
            if(((NodeArray)Module.Tag).SlotNo==slot) {
               slot_idx=(byte)(Module.Index);
               break;
            }
         }

         // Only the children of the module found above are searched, matching on the NodeNo in
         // their tags.
         foreach(TreeNode Node in AllTree.Nodes[slot_idx].Nodes) {
            if(((NodeArray)Node.Tag).NodeNo==node) {
               node_idx=(byte)(Node.Index);
               break;
            }
         }
      }

      /// <summary>
      /// Insert the tree tag of Treeview.
      /// </summary>
      public int Insert_TreeNode(TreeNodeCollection Nodes,
        TreeNode InsertNode, byte TagLevel) {
         // Keeps Nodes ascending by the key TagLevel selects: 0 SlotNo, 1 NodeNo, 2 CommNo, 3
         // CobId. The new node goes before the first node with a strictly greater key, so an equal
         // key lands after the existing one, and the new node's index is returned. Example: COB
         // IDs 0x181 and 0x281 with 0x201 inserted gives index 1.
         int idx;

         if(Nodes.Count!=0) {
            foreach(TreeNode currentNode in Nodes) {
               switch(TagLevel) {
               case 0:
                  if(((NodeArray)currentNode.Tag).SlotNo
                     > ((NodeArray)InsertNode.Tag).SlotNo) {
                     idx=currentNode.Index;
                     // Returning straight after Insert ends the foreach, so the loop never
                     // continues over the collection it has just changed.
                     Nodes.Insert(currentNode.Index, InsertNode);
                     return(idx);
                  }
                  break;

               case 1:
                  if(((NodeArray)currentNode.Tag).NodeNo
                     > ((NodeArray)InsertNode.Tag).NodeNo) {
                     idx=currentNode.Index;
                     Nodes.Insert(currentNode.Index, InsertNode);
                     // At node level the inserted node is expanded; at idx it is now the inserted
                     // node, because the old one moved to idx+1.
                     Nodes[idx].Expand();
                     return(idx);
                  }
                  break;

               case 2:
                  if(((NodeArray)currentNode.Tag).CommNo
                     > ((NodeArray)InsertNode.Tag).CommNo) {
                     idx=currentNode.Index;
                     Nodes.Insert(currentNode.Index, InsertNode);
                     return(idx);
                  }
                  break;

               case 3:
                  if(((NodeArray)currentNode.Tag).CobId
                     > ((NodeArray)InsertNode.Tag).CobId) {
                     idx=currentNode.Index;
                     Nodes.Insert(currentNode.Index, InsertNode);
                     return(idx);
                  }
                  break;
               }
            }
            // No existing key is greater, so the node is appended and its index is the last one.
            Nodes.Add(InsertNode);
            InsertNode.Expand();
            return(Nodes.Count-1);
         }else {
            // An empty collection takes the node at index 0.
            Nodes.Add(InsertNode);
            InsertNode.Expand();
            return(0);
         }
      }

      /// <summary>
      /// Remove the tree tag of Treeview.
      /// </summary>
      public void Remove_TreeNode(TreeNodeCollection Nodes,
         ushort CheckTag, byte TagLevel) {
         
        // Removes the first node whose key at TagLevel equals CheckTag. Levels 0 to 2 compare
        // against the low byte of CheckTag and level 3 against the whole COB ID; when nothing
        // matches, nothing is removed and the flag stays unchanged.
        foreach(TreeNode currentNode in Nodes) {
            switch(TagLevel) {
            
            case 0:
               if(((NodeArray)currentNode.Tag).SlotNo==(byte)(CheckTag)) {
                  // The flag is raised before the removal, because removing the selected node can
                  // move the selection and raise AfterSelect, which must then skip its save and
                  // detach steps.
                  RemoveTreeControl =true;
                  Nodes.Remove(currentNode);              
                  return;
               }
            break;
            
            
            case 1:
               if(((NodeArray)currentNode.Tag).NodeNo==(byte)(CheckTag)) {
                  RemoveTreeControl =true;
                  Nodes.Remove(currentNode);
                  return;
               }
            break;
            
            
            case 2:
               if(((NodeArray)currentNode.Tag).CommNo==(byte)(CheckTag)) {
                  RemoveTreeControl =true;
                  Nodes.Remove(currentNode);
                  return;
               }
            break;
            
            
            case 3:
               if(((NodeArray)currentNode.Tag).CobId==CheckTag){
                  RemoveTreeControl =true;
                  Nodes.Remove(currentNode);
                  return;
               }
            break;
            }
         }
      }

      /// <summary>
      /// Execute the sorting function to the ListBox.
      /// </summary>
      public void Sort_ListBox(ref ListBox l_box, byte StrIdx, byte NumCnt) {
         // Sorts the items ascending by a decimal number taken from each item's text, NumCnt
         // characters starting at StrIdx. Example: items "N12 a" and "N03 b" with StrIdx 1 and
         // NumCnt 2 give keys 12 and 3 and the order "N03 b", "N12 a". The buffers hold 256 items.
         ushort i;
         ushort j;
         ushort ListSum;
         ushort[] CmpNo=new ushort[256];
         string[] SerialStr=new string[256];
         // Hidden while it is emptied and refilled so the rebuild is not drawn step by step.
         l_box.Hide();
         ListSum=(ushort)(l_box.Items.Count);

         for(i=0;i<ListSum;i++) {
            // Each item's text is read by selecting it and reading Text, so the selection changes
            // during the copy.
            l_box.SelectedIndex=i;
            SerialStr[i]=l_box.Text;                        
            CmpNo[i]=Convert.ToUInt16(
               l_box.Text.Substring(StrIdx,NumCnt));
         }

         l_box.Items.Clear();

         // Bubble sort in which j records the position of the last swap; the next pass only runs
         // up to there, and a pass without swaps leaves j at 0, which ends the loop. Equal keys
         // are never swapped, so their order stays as it was.
         for(i=ListSum;i>0;i=j) {
            j=0;
            for(int k=0;k<i-1;k++) {
               if(CmpNo[k]>CmpNo[k+1]) {
                  ushort temp=CmpNo[k];
                  string TempStr=SerialStr[k];
                  CmpNo[k]=CmpNo[k+1];
                  SerialStr[k]=SerialStr[k+1];
                  CmpNo[k+1]=temp;
                  SerialStr[k+1]=TempStr;
                  j=(ushort)(k+1);
               }
            }
         }

         // Items are added back in sorted order; the earlier selection is not restored.
         for(i=0;i<ListSum;i++) {
            l_box.Items.Add(SerialStr[i]);
         }

         l_box.Show();
      }

      /// <summary>
      /// Trigger the event that the AllTree have been changed.
      /// </summary>
      private void AllTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
         // Runs in two halves. While API still holds the previous selection, the first half saves
         // that object's edits into its tag and detaches its lists from the shared pages. The
         // second half loads the newly selected object's tag into API and the pages.
         byte SlotNo; 
         byte NodeNo; 
         byte CommNo;
         ushort CobId;
         byte slot_idx;
         ushort i;
         
         // Keeps the previous selection's slot before the API fields are overwritten below, for
         // the slot-change check.
         SlotNo = API.SlotNo;
         
         // A selection change caused by Remove_TreeNode skips both halves, leaving API on the old
         // address and the pages unchanged.
         if(RemoveTreeControl) {
            RemoveTreeControl = false;
            return;
         }

         // API.NodeNo still describes the previous selection here; 0 means a module, which has
         // nothing to save.
         if(API.NodeNo!=0) {
            NodeNo=API.NodeNo;
            CommNo=API.Communication;
            byte node_idx;

            CobId = API.CobID;
            // Locates the previous node in the tree; its object children sit at CommNo-1, so SYNC
            // is child 0 and TxPDO is child 4.
            Search_TreeNodeIndex(SlotNo, NodeNo, out slot_idx, out node_idx);
            switch(API.Communication) {
            //NMT Command
            case 0:
               // Combo index to stored state code: -1 gives 0, 0 gives 127, 1 gives 5 and 2 gives
               // 4, the same codes the display switch below turns back into text. Indices 3 and 4
               // (the resets) leave the stored code unchanged.
               switch(Combo_State.SelectedIndex) {
               case -1:
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.nmtstate = 0;
                  break;

               case 0:
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.nmtstate = 127;
                  break;

               case 1:
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.nmtstate = 5;
                  break;

               case 2:
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.nmtstate = 4;
                  break;
               }
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.guardtime = 
                  Convert.ToUInt16(Text_GuardTime.Text);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.lifefactor = 
                  Convert.ToUInt16(Text_LifeFactor.Text);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.heartbeat = 
                  Convert.ToUInt16(Text_Heartbeat.Text);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.consumer = 
                  Convert.ToUInt16(Text_Consumer.Text);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.protectstr = 
                  Text_ProtectStatus.Text;
               // The node's own event list is taken off the NMT page so the next node's list can
               // be added in its place.
               this.Com_Tab.TabPages[0].Controls.Remove(
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.nmtevent);
               break;
               
            //SYNC Command
            case 1:
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).SYNCPage.timer = 
                  Convert.ToUInt16(Text_SYNCTimer.Text);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).SYNCPage.times = 
                  Convert.ToUInt32(Text_SYNCTimes.Text);
               break;

               //EMCY Command
            case 2:
               // The EMCY event list belongs to the node's EMCY child and is detached from the
               // EMCY page.
               this.Com_Tab.TabPages[2].Controls.Remove(
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).EMCYPage.emcyevent);
               break;

            //SDO Command
            case 3:
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).SDOPage.index = 
                  Convert.ToUInt16(Text_Index.Text, 16);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).SDOPage.subindex = 
                  Convert.ToByte(Text_Subindex.Text, 16);
               ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).SDOPage.writedata = 
                  Text_SDOData.Text;
               // Index and subindex are saved as parsed hex, so the boxes must hold valid hex; the
               // node's SDO result list is then detached.
               this.Com_Tab.TabPages[3].Controls.Remove(
                  ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).SDOPage.sdolist);
               break;
               
            //RxPDO Command
            case 4:
               // COB ID 0 marks the RxPDO group itself; any other COB ID is an entry under that
               // group, found among its children by COB ID.
               if(CobId==0) {
                  this.Pal_RxPDO.Controls.Remove(
                     ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).RxPDOPage.pdolist);
                  this.Pal_RxPDO.Visible = false;
               }else {
                  // The COB ID box is cleared so a later entry does not show a stale ID.
                  this.Text_RxCobID.Text="";
                  foreach(TreeNode currentNode in AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Nodes) {
                     if(((NodeArray)currentNode.Tag).CobId == CobId) {
                        this.Pal_RxCOBID.Controls.Remove(
                           ((NodeArray)currentNode.Tag).RxPDOParaPage.pdodatalist);
                        this.Pal_RxCOBID.Controls.Remove(
                           ((NodeArray)currentNode.Tag).RxPDOParaPage.pdomaplist);
                        this.Pal_RxCOBID.Controls.Remove(
                           ((NodeArray)currentNode.Tag).RxPDOParaPage.pdoparalist);
                        // The map combo is stored in the node's NMT page and shared by all of that
                        // node's RxPDO entries, so it is detached together with the entry lists.
                        this.Pal_RxCOBID.Controls.Remove(
                           ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.rxmapcombo);
                        break;
                     }
                  }
                  // Hides the entry panel; AllTree_AfterSelect shows it again only when another
                  // RxPDO entry is selected.
                  this.Pal_RxCOBID.Visible = false;
               }
               break;

            //TxPDO Command
            case 5:
               // Same handling as RxPDO, using the TxPDO group, the TxPDO entry lists and the
               // node's tx map combo.
               if(CobId==0) {
                  this.Pal_TxPDO.Controls.Remove(
                     ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Tag).TxPDOPage.pdolist);
                  this.Pal_TxPDO.Visible = false;
               }else {
                  this.Text_TxCobID.Text="";
                  foreach(TreeNode currentNode in AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[CommNo-1].Nodes) {
                     if(((NodeArray)currentNode.Tag).CobId == CobId) {
                        this.Pal_TxCOBID.Controls.Remove(
                           ((NodeArray)currentNode.Tag).TxPDOParaPage.pdodatalist);
                        this.Pal_TxCOBID.Controls.Remove(
                           ((NodeArray)currentNode.Tag).TxPDOParaPage.pdomaplist);
                        this.Pal_TxCOBID.Controls.Remove(
                           ((NodeArray)currentNode.Tag).TxPDOParaPage.pdoparalist);
                        this.Pal_TxCOBID.Controls.Remove(
                           ((NodeArray)AllTree.Nodes[slot_idx].Nodes[node_idx].Tag).NMTPage.txmapcombo);
                        break;
                     }
                  }
                  this.Pal_TxCOBID.Visible = false;
               }
               break;
            }
         }

         // From here on API describes the new selection, and every later command in this class
         // uses these values.
         API.SlotNo = ((NodeArray)e.Node.Tag).SlotNo;
         API.NodeNo = ((NodeArray)e.Node.Tag).NodeNo;
         API.CobID = ((NodeArray)e.Node.Tag).CobId;
         API.Communication = ((NodeArray)e.Node.Tag).CommNo;
         // The function type comes from the per-slot ModuleType array, which is indexed by slot
         // number.
         API.Func_Type=ModuleType[API.SlotNo];

         // Moving to another slot disposes any open NodeScan window; its Disposed handler then
         // clears AddNode.
         if(API.SlotNo != SlotNo) {
            if(AddNode != null) {
               AddNode.Dispose();
            }
         }

         // Node number 0 marks a module: the tabs are disabled and the version panel covers the
         // NMT page.
         if(API.NodeNo==0) {
            this.Com_Tab.Enabled=false;
            this.Pal_Firm.Visible=true;
            Com_Tab.SelectedIndex = 0;

            //Get firmware value
            ushort wStatus;
            ushort usFwVersion;
            // Status 0 means the firmware version was read; any other status shows a fixed text
            // instead.
            wStatus = API.GetFirmwareVersion(out usFwVersion);
            if(wStatus==0) {
               Text_Firmware.Text=usFwVersion.ToString("D");
            }else {
               Text_Firmware.Text="Unknow Version";
            }

            //Get Dll Utility version value
            Text_Dll1.Text=API.GetVersion().ToString("D");

            //Display by function type.
            if(API.Func_Type==(int)(FUNCTION.I8123)) {
               // For the I8123 function type a second DLL version, from I8120_GetDllVersion, is
               // shown; other types hide the second box and clear its label.
               Text_Firmware.Visible=true;
               Text_Dll1.Visible=true;
               Text_Dll2.Visible=true;
               Text_Dll2.Text=APIClass.I8120_GetDllVersion().ToString("D");
               Lab_Firm.Text="I-8123W Firmware Version:";
               Lab_Dll1.Text="I-8123W Dll Version:";
               Lab_Dll2.Text="I-8120W Dll Version:";
            }else {
               Text_Firmware.Visible=true;
               Text_Dll1.Visible=true;
               Text_Dll2.Visible=false;
               Text_Dll2.Text="";
               Lab_Firm.Text="I-87123 Firmware Version:";
               Lab_Dll1.Text="I-87123 Dll Version:";
               Lab_Dll2.Text="";
            }
         }else {
            // A node or one of its objects is selected, so the tabs are enabled and the version
            // panel is hidden.
            this.Com_Tab.Enabled=true;
            this.Pal_Firm.Visible=false;

         switch(API.Communication) {
            //NMT Command
            case 0:
               // Stored state code to display text and combo index: 0 unknown (-1), 4 stop (2), 5
               // operational (1), 127 pre-operational (0). Any other code leaves both as they
               // were.
               switch(((NodeArray)e.Node.Tag).NMTPage.nmtstate) {
               case 0:
                  this.Text_State.Text = " Unknow State";
                  this.Combo_State.SelectedIndex = -1;
                  break;

               case 4:
                  this.Text_State.Text = " Stop State";
                  this.Combo_State.SelectedIndex = 2;
                  break;

               case 5:
                  this.Text_State.Text = " Operational";
                  this.Combo_State.SelectedIndex = 1;
                  break;

               case 127:
                  this.Text_State.Text = " Pre-operational";
                  this.Combo_State.SelectedIndex = 0;
                  break;
               }
               this.Text_GuardTime.Text = 
                  (((NodeArray)e.Node.Tag).NMTPage.guardtime).ToString("D");
               this.Text_LifeFactor.Text = 
                  (((NodeArray)e.Node.Tag).NMTPage.lifefactor).ToString("D");
               this.Text_Heartbeat.Text = 
                  (((NodeArray)e.Node.Tag).NMTPage.heartbeat).ToString("D");
               this.Text_Consumer.Text = 
                  (((NodeArray)e.Node.Tag).NMTPage.consumer).ToString("D");
               this.Text_ProtectStatus.Text = 
                  ((NodeArray)e.Node.Tag).NMTPage.protectstr;
               // The node's own event list is placed on the NMT page, so the list shown always
               // belongs to the selected node.
               this.Com_Tab.TabPages[0].Controls.Add(
                  ((NodeArray)e.Node.Tag).NMTPage.nmtevent);
               break;

            //SYNC Command
            case 1:
               // SYNC fields come from the tag; the list below shows the module's cyclic SYNC
               // entries.
               ushort wStatus;
               ushort[] SyncCobId = new ushort[5];
               ushort[] timer = new ushort[5];
               uint[] times = new uint[5];
               SYNC_List.Items.Clear();
               Text_SYNCID.Text = 
                  ((NodeArray)e.Node.Tag).SYNCPage.syncid.ToString("X");
               Text_SYNCTimer.Text = 
                  ((NodeArray)e.Node.Tag).SYNCPage.timer.ToString("D");
               Text_SYNCTimes.Text = 
                  ((NodeArray)e.Node.Tag).SYNCPage.times.ToString("D");
               // A stored SYNC ID of 0 disables sending until a new ID is set through
               // Btn_ChangeSYNCID_Click.
               if(((NodeArray)e.Node.Tag).SYNCPage.syncid==0) {
                  Btn_SendSYNC.Enabled=false;
               }else {
                  Btn_SendSYNC.Enabled=true;
               }
               // Up to five entries are read and listing stops at the first zero COB ID. A times
               // value of 0 is shown as Continuous, and each line ends with the text in
               // API.SYNCDate for that slot and entry.
               wStatus = API.GetCyclicSYNCInfo(SyncCobId, timer, times);
               if(wStatus==0) {
                  for(i=0;i<5;i++) {
                     if(SyncCobId[i]==0) {
                        break;
                     }
                     
                     if(times[i]!=0) {
                        SYNC_List.Items.Add(
                           "Cob ID = " + SyncCobId[i].ToString("X") + 
                           " , Timer = " + timer[i].ToString("D") +
                           " , Times = " + times[i].ToString("D") +
                           " --" + API.SYNCDate[API.SlotNo,i]);
                     }else {
                        SYNC_List.Items.Add(
                           "Cob ID = " + SyncCobId[i].ToString("X") + 
                           " , Timer = " + timer[i].ToString("D") +
                           " , Times = " + "Continuous" + 
                           " --" + API.SYNCDate[API.SlotNo,i]);
                     }
                  }
               }
               break;

            //EMCY Command
            case 2:
               Text_EMCYID.Text = 
                  ((NodeArray)e.Node.Tag).EMCYPage.emcyid.ToString("X");
               // The EMCY child's event list is placed on the EMCY page.
               this.Com_Tab.TabPages[2].Controls.Add(
                  ((NodeArray)e.Node.Tag).EMCYPage.emcyevent);
               break;

            //SDO Command
            case 3:
               // X4 and X2 pad with leading zeros, so index 0x1000 shows as 1000 and subindex 0 as
               // 00.
               Text_Index.Text = 
                  ((NodeArray)e.Node.Tag).SDOPage.index.ToString("X4");
               Text_Subindex.Text = 
                  ((NodeArray)e.Node.Tag).SDOPage.subindex.ToString("X2");
               Text_SDOData.Text = 
                  ((NodeArray)e.Node.Tag).SDOPage.writedata;
               this.Com_Tab.TabPages[3].Controls.Add(
                  ((NodeArray)e.Node.Tag).SDOPage.sdolist);
               break;

            //RxPDO Command
            case 4:
               // COB ID 0 selects the RxPDO group and shows its message list; otherwise the
               // entry's lists and the shared map combo are attached.
               if(API.CobID==0) {
                  this.Pal_RxPDO.Controls.Add(
                     ((NodeArray)e.Node.Tag).RxPDOPage.pdolist);
                  this.Pal_RxPDO.Visible = true;
               }else {
                  this.Pal_RxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Tag).RxPDOParaPage.pdodatalist);
                  this.Pal_RxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Tag).RxPDOParaPage.pdomaplist);
                  this.Pal_RxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Tag).RxPDOParaPage.pdoparalist);
                  // The entry's parent is the RxPDO group and the grandparent is the node, whose
                  // NMT page stores the map combo shared by all its RxPDO entries.
                  this.Pal_RxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Parent.Parent.Tag).NMTPage.rxmapcombo);
                  
                  // Selects the first map object when there is one, so the combo never starts
                  // empty while it has items.
                  if(((NodeArray)e.Node.Parent.Parent.Tag).NMTPage.rxmapcombo.Items.Count!=0)
                     ((NodeArray)e.Node.Parent.Parent.Tag).NMTPage.rxmapcombo.SelectedIndex = 0;
                  this.Text_RxCobID.Text = 
                     ((NodeArray)e.Node.Tag).CobId.ToString("X");
                  this.Pal_RxCOBID.Visible = true;
               }
               break;

            //TxPDO Command
            case 5:
               // Same as RxPDO, using the TxPDO panels and the tx map combo.
               if(API.CobID==0) {
                  this.Pal_TxPDO.Controls.Add(
                     ((NodeArray)e.Node.Tag).TxPDOPage.pdolist);
                  this.Pal_TxPDO.Visible = true;
               }else {
                  this.Pal_TxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Tag).TxPDOParaPage.pdodatalist);
                  this.Pal_TxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Tag).TxPDOParaPage.pdomaplist);
                  this.Pal_TxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Tag).TxPDOParaPage.pdoparalist);
                  this.Pal_TxCOBID.Controls.Add(
                     ((NodeArray)e.Node.Parent.Parent.Tag).NMTPage.txmapcombo);

                  if(((NodeArray)e.Node.Parent.Parent.Tag).NMTPage.txmapcombo.Items.Count!=0)
                     ((NodeArray)e.Node.Parent.Parent.Tag).NMTPage.txmapcombo.SelectedIndex = 0;
                  this.Text_TxCobID.Text = 
                     ((NodeArray)e.Node.Tag).CobId.ToString("X");
                  this.Pal_TxCOBID.Visible = true;
               }
               break;
            }
            // Switching to the matching tab raises Com_Tab_SelectedIndexChanged, which returns
            // because the index now equals API.Communication.
            this.Com_Tab.SelectedIndex = API.Communication;
         }
      }
      #endregion

      #region "Command Tab Selecte Change event"
      /// <summary>
      /// Operate a command when Command Tab Index Changed.
      /// </summary>
      private void Com_Tab_SelectedIndexChanged(object sender, System.EventArgs e) {
         // Reacts only while the tab control has focus and the tab does not already show the
         // selected object's page. AllTree_AfterSelect sets SelectedIndex itself, and may leave the
         // focus on the tab control; without this check that change would move the tree selection
         // once more.
         if(!this.Com_Tab.Focused || this.Com_Tab.SelectedIndex==API.Communication) {
            return;
         }

         byte slot_idx;
         byte node_idx;

         // Finds the node of the current selection to navigate from it.
         Search_TreeNodeIndex(API.SlotNo, API.NodeNo, out slot_idx, out node_idx);
         // Tab 0 selects the node itself, because NMT data is kept on the node's tag; tab n
         // selects object child n-1, so tab 1 goes to SYNC at child 0.
         if(this.Com_Tab.SelectedIndex==0) {
            this.AllTree.SelectedNode = AllTree.Nodes[slot_idx].Nodes[node_idx];
         }else {
            this.AllTree.SelectedNode = AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[this.Com_Tab.SelectedIndex-1];
         }
      }
      #endregion
      #region "NMT Tab event function"
      /// <summary>
      /// Change NMT State.
      /// </summary>
      private void Btn_ChangeState_Click(object sender, System.EventArgs e) {
         // Combo index to NMT command byte, the CANopen NMT command specifiers: 0 gives 0x80, 1
         // gives 0x01, 2 gives 0x02, 3 gives 0x81 and 4 gives 0x82. With no selection nothing is
         // sent.
         ushort Errcode;
         byte ChangeType;
         string NodeState;
         string EventStr;

         switch(Combo_State.SelectedIndex) {
         case 0:
            ChangeType=0x80;
            NodeState=" Pre-operational";
            EventStr=" Change State to Pre-operational OK";
            break;

         case 1:
            ChangeType=0x01;
            NodeState=" Operational";
            EventStr=" Change State to Operational OK";
            break;

         case 2:
            ChangeType=0x02;
            NodeState=" Node Stop";
            EventStr=" Change State to Stop OK";
            break;

         case 3:
            ChangeType=0x81;
            NodeState=" Operational";
            EventStr=" Change State to Reset Node OK";
            break;

         case 4:
            ChangeType=0x82;
            NodeState=" Operational";
            EventStr=" Change State to Reset Communication OK";
            break;

         default:
            return;
         }

         // The command goes to API.NodeNo, the node of the current selection.
         Errcode=API.NMTChangeState(API.NodeNo, ChangeType);
         // A failure is logged in the node's event list and the displayed state stays unchanged.
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Change State Error = " + Errcode.ToString("D"));
            return;
         }
         
         byte SlotIdx=0;
         byte SlotNo=API.SlotNo;
         byte NodeNo=API.NodeNo;
         // The node's text is saved before removal; its first nine characters become the text of
         // the rebuilt node, so the text must be at least nine characters long.
         string OriginalName=this.AllTree.SelectedNode.Text;
         // After a reset the node is removed and rebuilt with a fresh tag. Its event list is
         // detached first because it belongs to the tag being discarded.
         if(Combo_State.SelectedIndex==3 || Combo_State.SelectedIndex==4) {
            //Remove the Node and its event list from the tab
            this.Com_Tab.TabPages[0].Controls.Remove(((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent);
            foreach(TreeNode Module in AllTree.Nodes) {
               if(((NodeArray)Module.Tag).SlotNo==SlotNo) {
                  SlotIdx=(byte)(Module.Index);
                  // Remove_TreeNode raises RemoveTreeControl, so any AfterSelect caused by the
                  // removal skips its save and detach steps.
                  Remove_TreeNode(Module.Nodes, NodeNo, 1);
                  break;
               }
            }

            //Rebuild this node
            TreeNode New_TreeNode=new TreeNode();
            int Tree_idx;
            NodeScan RescanNode=new NodeScan(this);
            New_TreeNode.Text=OriginalName.Substring(0,9);
            NodeArray New_TreeTag=new NodeArray(this,SlotNo,NodeNo,0,0);
            // The node state is read back from the device; if the read fails the state is 0, which
            // displays as unknown.
            ushort r_status=API.NMTGetState(NodeNo, out New_TreeTag.NMTPage.nmtstate);
            if(r_status!=0) {
               New_TreeTag.NMTPage.nmtstate=0x00;
            }
            New_TreeNode.Tag=New_TreeTag;
            RescanNode.SetNodeObjectTree(ref New_TreeNode);
            // The rebuilt node goes back in node-number order under the same module, and its new
            // index is used to select it.
            Tree_idx = Insert_TreeNode(AllTree.Nodes[SlotIdx].Nodes, New_TreeNode, 1);
            // Whether or not the removal raised AfterSelect, selecting the rebuilt node loads it.
            RemoveTreeControl = false;
            // Selecting the rebuilt node runs AllTree_AfterSelect, which attaches its new event
            // list; the lines below then write into this new tag through SelectedNode.
            AllTree.SelectedNode = AllTree.Nodes[SlotIdx].Nodes[Tree_idx];
            // The scan window was only needed to build the node's object children and is disposed
            // straight away.
            RescanNode.Dispose();
         }
         
         // The displayed state is set from the command chosen, not read back from the device.
         Text_State.Text=NodeState;
         ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
            EventStr);
      }

      /// <summary>
      /// Set Guarding function.
      /// </summary>
      private void Btn_Guard_Click(object sender, System.EventArgs e) {
         // Both boxes must hold numbers: guard time in 0..65535 and life factor in 0..255.
         ushort Errcode;
         ushort guardtime=Convert.ToUInt16(Text_GuardTime.Text);
         byte lifefactor=Convert.ToByte(Text_LifeFactor.Text);
         
         Errcode=API.NMTGuarding(API.NodeNo, guardtime, lifefactor);
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Set Guarding Protect Error = " + Errcode.ToString("D"));
            return;
         }

         // A guard time or life factor of 0 is reported as protection stopped; any other pair is
         // reported as guarding active.
         if(guardtime==0 || lifefactor==0) {
            this.Text_ProtectStatus.Text=" None protect";
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Stop Protect -- " + DateTime.Now.ToString("HH:mm:ss"));
         }else {
            this.Text_ProtectStatus.Text=" Guarding Protect: " + 
               guardtime.ToString("D") + ", " + lifefactor.ToString("D");
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Start Guarding Protect -- " + DateTime.Now.ToString("HH:mm:ss"));
         }
      }

      /// <summary>
      /// Set Heartbeat function.
      /// </summary>
      private void Btn_Heartbeat_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         // Both boxes must hold numbers in 0..65535.
         ushort heartbeat=Convert.ToUInt16(Text_Heartbeat.Text);
         ushort consumer=Convert.ToUInt16(Text_Consumer.Text);
         
         Errcode=API.NMTHeartbeat(API.NodeNo, heartbeat, consumer);
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Set Heartbeat Protect Error = " + Errcode.ToString("D"));
            return;
         }

         // Only a heartbeat of 0 counts as protection stopped; the consumer time plays no part in
         // that check.
         if(heartbeat==0) {
            this.Text_ProtectStatus.Text=" None protect";
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Stop Protect -- " + DateTime.Now.ToString("HH:mm:ss"));
         }else {
            this.Text_ProtectStatus.Text=" Heartbeat Protect: " + 
               heartbeat.ToString("D") + ", " + consumer.ToString("D");
            ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Add(
               "Start Heartbeat Protect -- " + DateTime.Now.ToString("HH:mm:ss"));
         }
      }

      /// <summary>
      /// Clear NMT event list.
      /// </summary>
      private void Btn_NMTClear_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).NMTPage.nmtevent.Items.Clear();
      }
      #endregion

      #region "SYNC Tab event function"
      /// <summary>
      /// Change SYNC Cob ID.
      /// </summary>
      private void Btn_ChangeSYNCID_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         // The ID is typed as up to three hex digits.
         ushort syncid=Convert.ToUInt16(Text_SYNCID.Text, 16);
         
         Errcode=API.ChangeSYNCID(API.NodeNo, syncid);
         if(Errcode!=0) {
            MessageBox.Show("Change SYNC Cob ID Error = "+Errcode.ToString("D"));
            return;
         }

         // The tree text and the tag are updated only after the device accepts the ID, and the tag
         // value is what Btn_SendSYNC_Click sends with.
         this.AllTree.SelectedNode.Text=
            "SYNC: 0x"+syncid.ToString("X");            

         ((NodeArray)this.AllTree.SelectedNode.Tag).SYNCPage.syncid= syncid;
      }

      /// <summary>
      /// Send SYNC Message.
      /// </summary>
      private void Btn_SendSYNC_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         ushort timer=Convert.ToUInt16(Text_SYNCTimer.Text);
         uint times=Convert.ToUInt32(Text_SYNCTimes.Text);

         // Sends using the COB ID stored in the selected SYNC tag, not the text box, so an ID
         // typed but not applied has no effect.
         Errcode=API.SendSYNCMsg(((NodeArray)this.AllTree.SelectedNode.Tag).SYNCPage.syncid, 
            timer, times);
         if(Errcode!=0) {
            MessageBox.Show("Send SYNC Message Error = "+Errcode.ToString("D"));
            return;
         }

         // On success the cyclic SYNC list is reread and redrawn with the same rules
         // AllTree_AfterSelect uses.
         ushort[] CobId = new ushort[5];
         ushort[] tmr = new ushort[5];
         uint[] tms = new uint[5];
         SYNC_List.Items.Clear();
         Errcode = API.GetCyclicSYNCInfo(CobId, tmr, tms);
         if(Errcode==0) {
            for(ushort i=0;i<5;i++) {
               if(CobId[i]==0) {
                  break;
               }

               if(tms[i]!=0) {
                  SYNC_List.Items.Add(
                      "Cob ID = " + CobId[i].ToString("X") + 
                     " , Timer = " + tmr[i].ToString("D") +
                     " , Times = " + tms[i].ToString("D") +
                     " --" + API.SYNCDate[API.SlotNo,i]);
               }else {
                  SYNC_List.Items.Add(
                      "Cob ID = " + CobId[i].ToString("X") + 
                     " , Timer = " + tmr[i].ToString("D") + 
                     " , Times = " + "Continuous" + 
                     " --" + API.SYNCDate[API.SlotNo,i]);
               }
            }
         }
      }
      #endregion

      #region "EMCY Tab event function"
      /// <summary>
      /// Change EMCY Cob ID.
      /// </summary>
      private void Btn_ChangeEMCYID_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         // The ID is typed as up to three hex digits.
         ushort emcyid=Convert.ToUInt16(Text_EMCYID.Text, 16);
         
         Errcode=API.ChangeEMCYID(API.NodeNo, emcyid);
         if(Errcode!=0) {
            MessageBox.Show("Change EMCY Cob ID Error = "+Errcode.ToString("D"));
            return;
         }
         // Only the tree text is updated here; the tag's emcyid is left unchanged.
         this.AllTree.SelectedNode.Text=
            "EMCY: 0x"+emcyid.ToString("X");
      }

      /// <summary>
      /// Clear EMCY event list.
      /// </summary>
      private void Btn_EMCYClear_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).EMCYPage.emcyevent.Items.Clear();
      }
      #endregion

      #region "SDO Tab event function"
      /// <summary>
      /// Read SDO.
      /// </summary>
      private void Btn_ReadSDO_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         ushort index;
         byte subindex;
         uint rdbytes;
         byte[] rd_value=new byte[100];
         byte i;
         
         index=Convert.ToUInt16(Text_Index.Text, 16);
         subindex=Convert.ToByte(Text_Subindex.Text, 16);

         // Up to 100 bytes may come back in rd_value, and rdbytes says how many of them are valid.
         Errcode=API.SDOReadData(API.NodeNo, index, subindex, out rdbytes, rd_value);
         switch(Errcode) {
         case 0:
         // Status 25 is logged as an abort but still shows the returned bytes; all other nonzero
         // statuses log only the error code.
         case 25:
            string SDOStr="Read "+
               index.ToString("X4")+"-"+
               subindex.ToString("X2")+": ";
            if(Errcode==25)
               SDOStr+="Abort: ";
            else
               SDOStr+="OK: ";
            // Each returned byte is appended as two hex digits followed by a space.
            for(i=0;i<rdbytes;i++) {
               SDOStr=SDOStr+rd_value[i].ToString("X2")+" ";
            }
            ((NodeArray)this.AllTree.SelectedNode.Tag).SDOPage.sdolist.Items.Add(
                SDOStr+DateTime.Now.ToString("-- hh:mm:ss:"));
            break;

         default:
            ((NodeArray)this.AllTree.SelectedNode.Tag).SDOPage.sdolist.Items.Add(
               "Read "+
               index.ToString("X4")+"-"+
               subindex.ToString("X2")+": Error Code = "+
               Errcode.ToString("D") + DateTime.Now.ToString("-- hh:mm:ss"));
            break;
         }
      }

      /// <summary>
      /// Write SDO.
      /// </summary>
      private void Btn_SDOWrite_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         ushort windex;
         byte wsubindex;
         ushort ActWrite;
         ushort RecCnt,i,j;
         byte[] wr_value=new byte[100];
         byte[] rd_value=new byte[100];

         windex=Convert.ToUInt16(Text_Index.Text, 16);
         wsubindex=Convert.ToByte(Text_Subindex.Text, 16);
         // Parsing trims the text and splits it on single spaces; empty pieces from double spaces
         // are skipped, and a piece longer than two digits keeps only its last two. Example: "00
         // 1234 5" gives bytes 00, 34, 05 and j = 3.
         string InputStr=Text_SDOData.Text.Trim();
         string[] Rec=InputStr.Split(' ');
         RecCnt=(ushort)(Rec.Length);

         j=0;
         for(i=0;i<RecCnt;i++) {
            if(Rec[i].Length!=0) {
               if(Rec[i].Length>2) {
                  wr_value[j]=Convert.ToByte(
                     Rec[i].Substring(Rec[i].Length-2), 16);
               }else {
                  wr_value[j]=Convert.ToByte(Rec[i], 16);
               }
               j++;
            }
         }

         // j bytes are written; on success or abort the ActWrite reply bytes in rd_value are
         // appended after the written bytes.
         Errcode=API.SDOWriteData(API.NodeNo, windex, wsubindex, 
            j, wr_value, out ActWrite, rd_value);
         switch(Errcode) {
         case 0:
         case 25:
            string SDOStr="Write "+
               windex.ToString("X4")+"-"+
               wsubindex.ToString("X2")+":";
            for(i=0;i<j;i++) {
               SDOStr=SDOStr+" "+wr_value[i].ToString("X2");
            }
            SDOStr+=": ";            
            if(Errcode==25)
               SDOStr+="Abort: ";
            else
               SDOStr+="OK: ";
            for(i=0;i<ActWrite;i++) {
               SDOStr=SDOStr+rd_value[i].ToString("X2")+" ";
            }
            ((NodeArray)this.AllTree.SelectedNode.Tag).SDOPage.sdolist.Items.Add(
               SDOStr+DateTime.Now.ToString("-- hh:mm:ss"));
            break;

         default:
            ((NodeArray)this.AllTree.SelectedNode.Tag).SDOPage.sdolist.Items.Add(
               "Write "+
               windex.ToString("X4")+"-"+
               wsubindex.ToString("X2")+": Error Code = "+
               Errcode.ToString("D") + DateTime.Now.ToString("-- hh:mm:ss"));
            break;
         }
      }

      /// <summary>
      /// Clear SDO event list.
      /// </summary>
      private void Btn_SDOClear_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).SDOPage.sdolist.Items.Clear();
      }
      #endregion      

      #region "RxPDO Tab event function"
      /// <summary>
      /// Create a new RxPDO.
      /// </summary>
      private void Btn_NewRxPDO_Click(object sender, System.EventArgs e) {
         // Both the COB ID and the PDO number are needed; an empty box does nothing.
         if(Text_NewRxPDO.Text.Length==0) {
            return;
         }
         if(Text_RxPDONo.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort ChgCobId=Convert.ToUInt16(Text_NewRxPDO.Text, 16);
         ushort ChgPDONo=Convert.ToUInt16(Text_RxPDONo.Text);

         // 0x00 selects an RxPDO here, while Btn_NewTxPDO_Click passes 0x01.
         Errcode=API.InstallPDO(API.NodeNo, ChgCobId, 0x00, ChgPDONo);
         if(Errcode!=0) {
            MessageBox.Show("New PDO Error = "+Errcode.ToString("D"));
            return;
         }

         // An existing entry with the same COB ID is removed so the new one replaces it instead of
         // duplicating it.
         foreach(TreeNode currentNode in this.AllTree.SelectedNode.Nodes) {
            if(((NodeArray)currentNode.Tag).CobId == ChgCobId) {
               this.AllTree.SelectedNode.Nodes.RemoveAt(currentNode.Index);
               break;
            }
         }

         TreeNode NewRxPDO=new TreeNode();
         NewRxPDO.Text="0x"+ChgCobId.ToString("X3");
         // Communication number 4 marks the entry as RxPDO, matching the RxPDO tab and case 4 of
         // AllTree_AfterSelect.
         NodeArray New_TreeTag=new NodeArray(this, API.SlotNo,
            API.NodeNo, 0x04, ChgCobId);

         ushort EventTimer;
         byte TransmitionType;
         byte DataSize;
         byte EntryCnt;
         byte[] Info;
         uint[] Mapbuff=new uint[8];

         // The PDO number is read back from the device into ChgPDONo, replacing the typed number
         // in what is shown.
         Errcode=API.GetPDOMapInfo(ChgCobId, out ChgPDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         if(Errcode==0) {
            New_TreeTag.RxPDOParaPage.pdoparalist.Items.Add(
               "RxPDO No: " + ChgPDONo.ToString("D") );
            New_TreeTag.RxPDOParaPage.pdoparalist.Items.Add(
               "Transmission Type: " + TransmitionType.ToString("D"));
            New_TreeTag.RxPDOParaPage.pdoparalist.Items.Add(
               "Event Timer: Not Support");

            // Each map entry is split into bytes, high byte last on a little-endian machine, and
            // shown as index-subindex:length. Example: 0x60000108 shows as 6000-01:08.
            for(int i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);
               New_TreeTag.RxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+
                  Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+
                  Info[0].ToString("X2"));
            }
         }else {
            // If the read fails, three error lines still fill the parameter list, so the
            // positional replacements remain valid.
            New_TreeTag.RxPDOParaPage.pdoparalist.Items.Add(
               "RxPDO No: Error");
            New_TreeTag.RxPDOParaPage.pdoparalist.Items.Add(
               "Transmission Type: Error");
            New_TreeTag.RxPDOParaPage.pdoparalist.Items.Add(
               "Event Timer: Error");
         }
         NewRxPDO.Tag=New_TreeTag;
         // Inserted among the group's children in ascending COB ID order.
         Insert_TreeNode(this.AllTree.SelectedNode.Nodes, NewRxPDO, 3);          
      }

      /// <summary>
      /// Remove the RxPDO.
      /// </summary>
      private void Btn_RxRemovePDO_Click(object sender, System.EventArgs e) {
         // The COB ID box names the PDO to remove.
         if(Text_NewRxPDO.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort ChgCobId=Convert.ToUInt16(Text_NewRxPDO.Text, 16);

         // Passes entry number 0, while Btn_RxDelMap_Click passes a 1-based entry number for a
         // single map entry.
         Errcode=API.RemovePDO(API.NodeNo, ChgCobId, 0x00);
         if(Errcode!=0) {
            MessageBox.Show("Remove PDO Error = "+Errcode.ToString("D"));
            return;
         }
         // The tree entry is removed only after the device call succeeds.
         foreach(TreeNode currentNode in this.AllTree.SelectedNode.Nodes) {
            if(((NodeArray)currentNode.Tag).CobId == ChgCobId) {
               this.AllTree.SelectedNode.Nodes.RemoveAt(currentNode.Index);
               break;
            }
         }
      }

      /// <summary>
      /// Change the RxPDO's Cob ID.
      /// </summary>
      private void Btn_ChangeRxPDOID_Click(object sender, System.EventArgs e) {
         if(Text_RxCobID.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort NewCobId=Convert.ToUInt16(Text_RxCobID.Text, 16);
         byte slot_idx;
         byte node_idx;
         int idx;
         TreeNode NewPDO;

         // The old COB ID comes from the selected entry's tag, the new one from the box.
         Errcode=API.ChangePDOID(((NodeArray)this.AllTree.SelectedNode.Tag).CobId, 
            NewCobId);
         if(Errcode!=0) {
            MessageBox.Show("PDO Cob ID change Error = "+Errcode.ToString("D"));
            return;
         }         

         ((NodeArray)this.AllTree.SelectedNode.Tag).CobId=NewCobId;
         this.AllTree.SelectedNode.Text="0x"+NewCobId.ToString("X");
         Search_TreeNodeIndex(API.SlotNo, API.NodeNo,
            out slot_idx, out node_idx);
         // The entry is cloned, removed and reinserted so it sits in COB ID order under the node's
         // RxPDO group, which is object child 3.
         NewPDO=(TreeNode)this.AllTree.SelectedNode.Clone();
         this.AllTree.SelectedNode.Remove();
         idx=Insert_TreeNode(this.AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[3].Nodes,
            NewPDO, 3);
         // The reinserted clone is selected so the pages show it.
         this.AllTree.SelectedNode=this.AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[3].Nodes[idx];
      }

      /// <summary>
      /// Set RxPDO's Transmit Type.
      /// </summary>
      private void Btn_SetRxTransmit_Click(object sender, System.EventArgs e) {
         if(Text_RxTransmit.Text.Length==0) {
            return;
         }

         ushort Errcode;
         // The type must fit in 0..255.
         byte TransmitType=Convert.ToByte(Text_RxTransmit.Text);
         
         // API.CobID is the selected entry's COB ID, set by AllTree_AfterSelect.
         Errcode=API.PDOTxType(API.CobID, TransmitType);
         if(Errcode!=0) {
            MessageBox.Show("PDO Transmission Type Set Error = "+Errcode.ToString("D"));
            return;
         }
         ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdoparalist.Items.RemoveAt(1);
         ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdoparalist.Items.Insert(1,
            "Transmission Type: " + TransmitType.ToString("D"));
      }

      /// <summary>
      /// Add a parameter to RxPDO at end.
      /// </summary>
      private void Btn_RxAddMap_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         // The new entry number is the current entry count plus one, so at most eight entries are
         // allowed.
         byte ChgDataSize=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Count + 1);

         if(ChgDataSize>8) {
            MessageBox.Show("Each PDO Supports Max 8 Entries!");
            return;
         }

         if(Text_RxIndex.Text.Length==0) {
            MessageBox.Show("Object Index is empty!");
            return;
         }
         if(Text_RxSubindex.Text.Length==0) {
            MessageBox.Show("Object Subindex is empty!");
            return;
         }
         if(Text_RxLength.Text.Length==0) {
            MessageBox.Show("Object Length is empty!");
            return;
         }

         // Index and subindex hex are joined with a 00 byte for the length, then the decimal
         // length times 8 is added as bits. Example: 6000, 01, 1 gives 0x60000100 + 8 =
         // 0x60000108.
         uint ChgPDOMapInfo=Convert.ToUInt32(
               Text_RxIndex.Text+Text_RxSubindex.Text+"00",16);         
         ChgPDOMapInfo+=Convert.ToUInt32(Text_RxLength.Text)*8;

         // Third argument 0 means RxPDO (the Tx handlers pass 1) and the fourth is the 1-based
         // entry number.
         Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 0, ChgDataSize, 
            ChgPDOMapInfo);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Add Error = "+Errcode.ToString("D"));
            return;
         }

         ushort PDONo;
         byte TransmitionType;
         byte DataSize;
         ushort EventTimer;
         byte EntryCnt;
         uint[] Mapbuff=new uint[8];
         // The map list is rebuilt from the device; if that read fails, the typed values are
         // appended as they were entered.
         Errcode=API.GetPDOMapInfo(API.CobID, out PDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Add(
               Text_RxIndex.Text+"-"+
               Text_RxSubindex.Text+":"+
               Text_RxLength.Text);
         }else {
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Clear();
            byte[] Info;
            for(int i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);            
               ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+
                  Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+
                  Info[0].ToString("X2"));
            }
         }
      }

      /// <summary>
      /// Insert a parameter to RxPDO before this index select.
      /// </summary>
      private void Btn_RxInsertMap_Click(object sender, System.EventArgs e) {
         // Needs a selected map entry; the new object is inserted before it.
         if(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex==-1) {
            return;
         }

         ushort i, Errcode;
         ushort MapEntry;
         byte base_idx, idx;
         string[] Rec;
         char[] Split={'-',':'};

         // MapEntry is the current entry count, i the selected position and idx the 1-based number
         // the new object takes.
         MapEntry=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Count);
         i =(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex);
         idx=(byte)(i+1);
         
         if(Text_RxIndex.Text.Length==0) {
            MessageBox.Show("Object Index is empty!");
            return;
         }
         if(Text_RxSubindex.Text.Length==0) {
            MessageBox.Show("Object Subindex is empty!");
            return;
         }
         if(Text_RxLength.Text.Length==0) {
            MessageBox.Show("Object Length is empty!");
            return;
         }

         uint ChgPDOMapInfo=Convert.ToUInt32(
               Text_RxIndex.Text+Text_RxSubindex.Text+"00",16);
         ChgPDOMapInfo+=Convert.ToUInt32(Text_RxLength.Text)*8;

         // The new object is written at position idx; the loop below then rewrites each old entry
         // from position i onward one slot later.
         Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 0, 
            idx, ChgPDOMapInfo);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Insert Error = "+Errcode.ToString("D"));
            return;
         }

         // The list still holds the old entries, so each is read by selecting it and splitting on
         // - and :. Example: 6000-01:08 gives 0x60000100 + 0x08.
         for(base_idx=(byte)i;base_idx<MapEntry;base_idx++) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex =
               base_idx;

            Rec=((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Text.Split(Split);
            idx++;
            ChgPDOMapInfo=Convert.ToUInt32(Rec[0]+Rec[1]+"00",16);
            ChgPDOMapInfo+=Convert.ToUInt32(Rec[2], 16);
            Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 0, idx, 
               ChgPDOMapInfo);
            if(Errcode!=0) {
               MessageBox.Show("PDO Entry Insert Error = "+Errcode.ToString("D"));
               break;
            }
            // Stops once entry 8 has been written, dropping any entries that would move past
            // eight.
            if(idx>=8) {
               break;
            }
         }

         ushort PDONo;
         byte TransmitionType;
         byte DataSize;
         ushort EventTimer;
         byte EntryCnt;
         uint[] Mapbuff=new uint[8];
         Errcode=API.GetPDOMapInfo(API.CobID, out PDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         // The list is rebuilt only when the device read succeeds; otherwise it keeps its old
         // contents, including the selection changes made above.
         if(Errcode==0) {
            byte[] Info;
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Clear();
            for(i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);
               ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+
                  Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+
                  Info[0].ToString("X2"));
            }
         }
      }

      /// <summary>
      /// Modify a parameter to RxPDO at select index.
      /// </summary>
      private void Btn_RxModifyMap_Click(object sender, System.EventArgs e) {
         if(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex==-1) {
            return;
         }
         ushort Errcode;
         // The device entry number is the list position plus one.
         byte MapIdx=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex+1);

         if(Text_RxIndex.Text.Length==0) {
            MessageBox.Show("Object Index is empty!");
            return;
         }
         if(Text_RxSubindex.Text.Length==0) {
            MessageBox.Show("Object Subindex is empty!");
            return;
         }
         if(Text_RxLength.Text.Length==0) {
            MessageBox.Show("Object Length is empty!");
            return;
         }

         uint ChgPDOMapInfo=Convert.ToUInt32(
               Text_RxIndex.Text+Text_RxSubindex.Text+"00",16);
         ChgPDOMapInfo+=Convert.ToUInt32(Text_RxLength.Text)*8;

         Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 0, MapIdx, 
            ChgPDOMapInfo);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Modify Error = "+Errcode.ToString("D"));
            return;
         }         

         ushort PDONo;
         byte DataSize;
         byte TransmitionType;
         ushort EventTimer;
         byte EntryCnt;
         uint[] Mapbuff=new uint[8];
         Errcode=API.GetPDOMapInfo(API.CobID, out PDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         // If the read fails, the typed values replace the list line in place so the list still
         // shows the change.
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.RemoveAt(MapIdx-1);
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Insert(MapIdx-1,
               Text_RxIndex.Text+"-"+
               Text_RxSubindex.Text+":"+
               Text_RxLength.Text);
         }else {
            byte[] Info;
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Clear();
            for(int i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);
               ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+
                  Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+
                  Info[0].ToString("X2"));
            }
         }
      }

      /// <summary>
      /// Delete a parameter of RxPDO at select index.
      /// </summary>
      private void Btn_RxDelMap_Click(object sender, System.EventArgs e) {
         if(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex==-1) {
            return;
         }
         ushort Errcode;
         // The device entry number is the list position plus one.
         byte MapIdx=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.SelectedIndex+1);

         // A nonzero third argument removes just that one map entry.
         Errcode=API.RemovePDO(API.NodeNo, API.CobID, 
            MapIdx);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Delete Error = "+Errcode.ToString("D"));
            return;
         }
         ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdomaplist.Items.RemoveAt(MapIdx-1);
      }

      /// <summary>
      /// Send RxPDO.
      /// </summary>
      private void Btn_RxSend_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         byte dbytes;
         byte i,j;
         byte[] wr_value=new byte[100];
         // Parsed the same way as the SDO write data: empty pieces are skipped and only the last
         // two hex digits of a longer piece are kept.
         string strTemp = Text_RxData.Text.Trim();
         string[] Rec= strTemp.Split(' ');
         j=(byte)(Rec.Length);

         dbytes=0;
         for(i=0;i<j;i++) {
            if(Rec[i].Length!=0) {
               if(Rec[i].Length>2) {
                  wr_value[dbytes]=Convert.ToByte(
                     Rec[i].Substring(Rec[i].Length-2), 16);
               }else {
                  wr_value[dbytes]=Convert.ToByte(Rec[i], 16);
               }
               dbytes++; 
            }
         }         

         // dbytes bytes are sent on the selected RxPDO's COB ID.
         Errcode=API.PDOWrite(API.CobID, 0x00, dbytes, wr_value);
         if(Errcode!=0) {
            // Results are logged both in the entry's data list and in the RxPDO group's list
            // through the entry's parent.
            string str_time=DateTime.Now.ToString("-- hh:mm:ss");
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdodatalist.Items.Add(
               "Write "+API.CobID.ToString("X")+": Error Code = "+
               Errcode.ToString("D")+str_time);
            ((NodeArray)this.AllTree.SelectedNode.Parent.Tag).RxPDOPage.pdolist.Items.Add(
               "Write "+API.CobID.ToString("X")+": Error Code = "+
               Errcode.ToString("D")+str_time);
            
         }else {
            string str="Write "+API.CobID.ToString("X")+":";
            for(i=0;i<dbytes;i++) {
               str=str+" "+wr_value[i].ToString("X2");
            }
            str+=": OK";
            string str_time=DateTime.Now.ToString("-- hh:mm:ss");
            ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdodatalist.Items.Add(
               str+str_time);
            ((NodeArray)this.AllTree.SelectedNode.Parent.Tag).RxPDOPage.pdolist.Items.Add(
               str+str_time);
         }
      }

      /// <summary>
      /// Clear RxPDO event list command.
      /// </summary>
      private void Btn_ClearRxList_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOParaPage.pdodatalist.Items.Clear();
      }

      /// <summary>
      /// Clear RxPDO total event list command.
      /// </summary>
      private void Btn_ClearRxPDOList_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).RxPDOPage.pdolist.Items.Clear();
      }
      #endregion

      #region "TxPDO Tab event function"
      /// <summary>
      /// Create a new TxPDO.
      /// </summary>
      private void Btn_NewTxPDO_Click(object sender, System.EventArgs e) {
         // Same flow as Btn_NewRxPDO_Click, but it installs a TxPDO and shows the event timer.
         if(Text_NewTxPDO.Text.Length==0) {
            return;
         }
         if(Text_TxPDONo.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort ChgCobId=Convert.ToUInt16(Text_NewTxPDO.Text, 16);
         ushort ChgPDONo=Convert.ToUInt16(Text_TxPDONo.Text);

         // 0x01 selects a TxPDO.
         Errcode=API.InstallPDO(API.NodeNo, ChgCobId, 0x01, ChgPDONo);
         if(Errcode!=0) {
            MessageBox.Show("New PDO Error = "+Errcode.ToString("D"));
            return;
         }

         // An existing entry with the same COB ID is removed so the new one replaces it.
         foreach(TreeNode currentNode in this.AllTree.SelectedNode.Nodes) {
            if(((NodeArray)currentNode.Tag).CobId==ChgCobId) {
               this.AllTree.SelectedNode.Nodes.RemoveAt(currentNode.Index);
               break;
            }
         }
         TreeNode NewTxPDO=new TreeNode();
         NewTxPDO.Text="0x"+ChgCobId.ToString("X3");
         // Communication number 5 marks the entry as TxPDO.
         NodeArray New_TreeTag=new NodeArray(this, API.SlotNo,
            API.NodeNo, 0x05, ChgCobId);

         ushort EventTimer;
         byte TransmitionType;
         byte DataSize;
         byte EntryCnt;
         byte[] Info;
         uint[] Mapbuff=new uint[8];
         Errcode=API.GetPDOMapInfo(ChgCobId, out ChgPDONo, 
            out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         if(Errcode==0) {
            New_TreeTag.TxPDOParaPage.pdoparalist.Items.Add(
               "TxPDO No: "+ ChgPDONo.ToString("D"));
            New_TreeTag.TxPDOParaPage.pdoparalist.Items.Add(
               "Transmission Type: "+ TransmitionType.ToString("D"));
            New_TreeTag.TxPDOParaPage.pdoparalist.Items.Add(
               "Event Timer: "+ EventTimer.ToString("D"));
            for(int i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);
               New_TreeTag.TxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+Info[0].ToString("X2"));
            }
         }else {
            New_TreeTag.TxPDOParaPage.pdoparalist.Items.Add(
               "TxPDO No: Error");
            New_TreeTag.TxPDOParaPage.pdoparalist.Items.Add(
               "Transmission Type: Error");
            New_TreeTag.TxPDOParaPage.pdoparalist.Items.Add(
               "Event Timer: Error");
         }
         NewTxPDO.Tag=New_TreeTag;
         // Inserted in ascending COB ID order under the TxPDO group.
         Insert_TreeNode(this.AllTree.SelectedNode.Nodes, NewTxPDO, 3);             
      }

      /// <summary>
      /// Remove the TxPDO.
      /// </summary>
      private void Btn_TxRemovePDO_Click(object sender, System.EventArgs e) {
         if(Text_NewTxPDO.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort ChgCobId=Convert.ToUInt16(Text_NewTxPDO.Text, 16);

         // Passes entry number 0 to remove the PDO itself.
         Errcode=API.RemovePDO(API.NodeNo, ChgCobId, 0x00);
         if(Errcode!=0) {
            MessageBox.Show("Remove PDO Error = "+Errcode.ToString("D"));
            return;
         }

         foreach(TreeNode currentNode in this.AllTree.SelectedNode.Nodes) {
            if(((NodeArray)currentNode.Tag).CobId == ChgCobId) {
               this.AllTree.SelectedNode.Nodes.RemoveAt(currentNode.Index);
               break;
            }
         }
      } 
           
      /// <summary>
      /// Change the TxPDO's Cob ID.
      /// </summary>
      private void Btn_ChangeTxPDOID_Click(object sender, System.EventArgs e) {
         if(Text_TxCobID.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort NewCobId=Convert.ToUInt16(Text_TxCobID.Text, 16);
         byte slot_idx;
         byte node_idx;
         int idx;
         TreeNode NewPDO;
         
         // The old COB ID comes from the tag and the new one from the box.
         Errcode=API.ChangePDOID(((NodeArray)this.AllTree.SelectedNode.Tag).CobId, 
            NewCobId);
         if(Errcode!=0) {
            MessageBox.Show("PDO Cob ID change Error = "+Errcode.ToString("D"));
            return;
         }         

         ((NodeArray)this.AllTree.SelectedNode.Tag).CobId=NewCobId;
         this.AllTree.SelectedNode.Text="0x"+NewCobId.ToString("X");
         Search_TreeNodeIndex(API.SlotNo, API.NodeNo,
            out slot_idx, out node_idx);
         NewPDO=(TreeNode)this.AllTree.SelectedNode.Clone();
         this.AllTree.SelectedNode.Remove();
         // The TxPDO group is object child 4 of the node.
         idx=Insert_TreeNode(this.AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[4].Nodes,
            NewPDO, 3);
         this.AllTree.SelectedNode=this.AllTree.Nodes[slot_idx].Nodes[node_idx].Nodes[4].Nodes[idx];
      }

      /// <summary>
      /// Set TxPDO's Transmit Type.
      /// </summary>
      private void Btn_SetTxTransmit_Click(object sender, System.EventArgs e) {
         if(Text_TxTransmit.Text.Length==0) {
            return;
         }

         ushort Errcode;
         byte TransmitType=Convert.ToByte(Text_TxTransmit.Text);
         
         // API.CobID is the selected TxPDO entry.
         Errcode=API.PDOTxType(API.CobID, TransmitType);
         if(Errcode!=0) {
            MessageBox.Show("PDO Transmission Type Set Error = "+Errcode.ToString("D"));
            return;
         }
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdoparalist.Items.RemoveAt(1);
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdoparalist.Items.Insert(1,
            "Transmission Type: "+TransmitType.ToString("D"));
      }

      /// <summary>
      /// Set TxPDO's Event Timer.
      /// </summary>
      private void Btn_SetTxEventTimer_Click(object sender, System.EventArgs e) {
         // The timer must fit in 0..65535.
         if(Text_TxEventTimer.Text.Length==0) {
            return;
         }

         ushort Errcode;
         ushort EventTimer=Convert.ToUInt16(Text_TxEventTimer.Text);
         
         // On success the parameter list line at position 2 is replaced by the new value.
         Errcode=API.PDOEventTimer(API.CobID, EventTimer);
         if(Errcode!=0) {
            MessageBox.Show("PDO Event Timer Set Error = "+Errcode.ToString("D"));
            return;
         }
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdoparalist.Items.RemoveAt(2);
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdoparalist.Items.Insert(2,
            "Event Timer: "+EventTimer.ToString("D"));
      }

      /// <summary>
      /// Add a parameter to TxPDO at end.
      /// </summary>
      private void Btn_TxAddMap_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         // The new entry number is the count plus one, with at most eight entries.
         byte ChgDataSize=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Count + 1);

         if(ChgDataSize>8) {
            MessageBox.Show("Each PDO Supports Max 8 Entries!");
            return;
         }

         if(Text_TxIndex.Text.Length==0) {
            MessageBox.Show("Object Index is empty!");
            return;
         }
         if(Text_TxSubindex.Text.Length==0) {
            MessageBox.Show("Object Subindex is empty!");
            return;
         }
         if(Text_TxLength.Text.Length==0) {
            MessageBox.Show("Object Length is empty!");
            return;
         }

         uint ChgPDOMapInfo=Convert.ToUInt32(
            Text_TxIndex.Text+Text_TxSubindex.Text+"00",16);
         // Unlike the Rx handlers, the length text is parsed as hex and added without multiplying,
         // so it is taken as a bit count. Example: 6000, 01, 8 gives 0x60000108.
         ChgPDOMapInfo+=Convert.ToUInt32(Text_TxLength.Text, 16);
         
         // Third argument 1 marks a TxPDO.
         Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 1, ChgDataSize, 
            ChgPDOMapInfo);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Add Error = "+Errcode.ToString("D"));
            return;
         }

         ushort PDONo;
         byte DataSize;
         byte TransmitionType;
         ushort EventTimer;
         byte EntryCnt;
         uint[] Mapbuff=new uint[8];
         Errcode=API.GetPDOMapInfo(API.CobID, out PDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         // If the map read fails, the typed values are appended as entered.
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Add(
               Text_TxIndex.Text+"-"+
               Text_TxSubindex.Text+":"+
               Text_TxLength.Text);
         }else {
            byte[] Info;
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Clear();
            for(int i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);            
               ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+Info[0].ToString("X2"));
            }
         }
      }

      /// <summary>
      /// Insert a parameter to TxPDO before this index select.
      /// </summary>
      private void Btn_TxInsertMap_Click(object sender, System.EventArgs e) {
         // Needs a selected map entry; the new object goes before it.
         if(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex==-1) {
            return;
         }

         ushort i, Errcode;
         ushort MapEntry;
         byte base_idx, idx;
         string[] Rec;
         char[] Split={'-',':'};
         
         MapEntry=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Count);
         i =(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex);
         idx=(byte)(i+1);
         if(Text_TxIndex.Text.Length==0) {
            MessageBox.Show("Object Index is empty!");
            return;
         }
         if(Text_TxSubindex.Text.Length==0) {
            MessageBox.Show("Object Subindex is empty!");
            return;
         }
         if(Text_TxLength.Text.Length==0) {
            MessageBox.Show("Object Length is empty!");
            return;
         }

         uint ChgPDOMapInfo=Convert.ToUInt32(
               Text_TxIndex.Text+Text_TxSubindex.Text+"00",16);
         ChgPDOMapInfo+=Convert.ToUInt32(Text_TxLength.Text, 16);

         // The new object is written at idx, then the old entries follow one slot later.
         Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 1, 
            idx, ChgPDOMapInfo);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Insert Error = "+Errcode.ToString("D"));
            return;
         }

         // Old entries are reread from the list and rewritten shifted by one, stopping at an error
         // or at entry 8.
         for(base_idx=(byte)i;base_idx<MapEntry;base_idx++) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex=
               base_idx;

            Rec=((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Text.Split(Split);
            idx++;
            ChgPDOMapInfo=Convert.ToUInt32(Rec[0]+Rec[1]+"00",16);
            ChgPDOMapInfo+=Convert.ToUInt32(Rec[2], 16);
            Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 1, idx, 
               ChgPDOMapInfo);
            if(Errcode!=0) {
               MessageBox.Show("PDO Entry Insert Error = "+Errcode.ToString("D"));
               break;
            }
            if(idx>=8) {
               break;
            }
         }

         ushort PDONo;
         byte TransmitionType;
         byte DataSize;
         ushort EventTimer;
         byte EntryCnt;
         uint[] Mapbuff=new uint[8];
         Errcode=API.GetPDOMapInfo(API.CobID, out PDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         // The list is rebuilt only when the device read succeeds.
         if(Errcode==0) {
            byte[] Info;
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Clear();
            for(i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);
               ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+Info[0].ToString("X2"));
            }
         }
      }

      /// <summary>
      /// Modify a parameter to TxPDO at select index.
      /// </summary>
      private void Btn_TxModifyMap_Click(object sender, System.EventArgs e) {
         if(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex==-1) {
            return;
         }
         ushort Errcode;
         // The device entry number is the list position plus one.
         byte MapIdx=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex+1);

         if(Text_TxIndex.Text.Length==0) {
            MessageBox.Show("Object Index is empty!");
            return;
         }
         if(Text_TxSubindex.Text.Length==0) {
            MessageBox.Show("Object Subindex is empty!");
            return;
         }
         if(Text_TxLength.Text.Length==0) {
            MessageBox.Show("Object Length is empty!");
            return;
         }

         uint ChgPDOMapInfo=Convert.ToUInt32(
            Text_TxIndex.Text+Text_TxSubindex.Text+"00",16);
         ChgPDOMapInfo+=Convert.ToUInt32(Text_TxLength.Text, 16);

         Errcode=API.DynamicPDO(API.NodeNo, API.CobID, 1, MapIdx, 
            ChgPDOMapInfo);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Modify Error = "+Errcode.ToString("D"));
            return;
         }

         ushort PDONo;
         byte DataSize;
         byte TransmitionType;
         ushort EventTimer;
         byte EntryCnt;
         uint[] Mapbuff=new uint[8];
         Errcode=API.GetPDOMapInfo(API.CobID, out PDONo, out DataSize, 
            out TransmitionType, out EventTimer, 
            out EntryCnt, Mapbuff);
         // If the read fails, the typed values replace the list line in place.
         if(Errcode!=0) {
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.RemoveAt(MapIdx-1);
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Insert(MapIdx-1,
               Text_TxIndex.Text+"-"+
               Text_TxSubindex.Text+":"+
               Text_TxLength.Text);
         }else {
            byte[] Info;
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Clear();
            for(int i=0;i<EntryCnt;i++) {
               Info=BitConverter.GetBytes(Mapbuff[i]);
               ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.Add(
                  Info[3].ToString("X2")+Info[2].ToString("X2")+"-"+
                  Info[1].ToString("X2")+":"+Info[0].ToString("X2"));
            }
         }
      }

      /// <summary>
      /// Delete a parameter of TxPDO at select index.
      /// </summary>
      private void Btn_TxDelMap_Click(object sender, System.EventArgs e) {
         if(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex==-1) {
            return;
         }
         ushort Errcode;
         // The device entry number is the list position plus one.
         byte MapIdx=(byte)(((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.SelectedIndex+1);

         Errcode=API.RemovePDO(API.NodeNo, API.CobID, 
            MapIdx);
         if(Errcode!=0) {
            MessageBox.Show("PDO Entry Delete Error = "+Errcode.ToString("D"));
            return;
         }
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdomaplist.Items.RemoveAt(MapIdx-1);
      }

      /// <summary>
      /// Send remote TxPDO.
      /// </summary>
      private void Btn_TxRemote_Click(object sender, System.EventArgs e) {
         ushort Errcode;
         byte rdbytes;
         byte[] rd_value=new byte[8];
         
         // Up to 8 bytes come back, and rdbytes says how many are valid.
         Errcode=API.PDORemote(API.CobID, out rdbytes, rd_value);
         if(Errcode!=0) {
            // Results go to the entry's data list and to the TxPDO group's list through the
            // entry's parent.
            string str_time=DateTime.Now.ToString("-- hh:mm:ss");
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdodatalist.Items.Add(
               "Remote "+API.CobID.ToString("X")+": "+
               "Error Code = "+Errcode.ToString("D")+str_time);
            ((NodeArray)this.AllTree.SelectedNode.Parent.Tag).TxPDOPage.pdolist.Items.Add(
               "Remote "+API.CobID.ToString("X")+": "+
               "Error Code = "+Errcode.ToString("D")+str_time);
            
         }else {
            string str="Remote "+API.CobID.ToString("X")+": OK: ";
            ushort i;
            for(i=0;i<rdbytes;i++) {
               str=str+rd_value[i].ToString("X2")+" ";
            }
            str+=DateTime.Now.ToString("-- hh:mm:ss");
            ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdodatalist.Items.Add(
               str);
            ((NodeArray)this.AllTree.SelectedNode.Parent.Tag).TxPDOPage.pdolist.Items.Add(
               str);
         }
      }

      /// <summary>
      /// Clear TxPDO event list command.
      /// </summary>
      private void Btn_ClearTxList_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOParaPage.pdodatalist.Items.Clear();
      }

      /// <summary>
      /// Clear TxPDO total event list command.
      /// </summary>
      private void Btn_ClearTxPDOList_Click(object sender, System.EventArgs e) {
         ((NodeArray)this.AllTree.SelectedNode.Tag).TxPDOPage.pdolist.Items.Clear();
      }
      #endregion

      #region "Utility Tool Function"
      /// <summary>
      /// Check the key pressing in a textbox of decimal format.
      /// </summary>
      private void Check_Is_Dec(object sender, KeyPressEventArgs e) {
         // Keeps only digits and backspace (character 8); setting Handled drops any other key.
         string keyStr="1234567890";
         if(keyStr.IndexOf(e.KeyChar)==-1 && e.KeyChar != 8) {
            e.Handled=true;
         }
      }

      /// <summary>
      /// Check the key pressing in a textbox of hex-deccimal format.
      /// </summary>
      private void Check_Is_Hex(object sender, KeyPressEventArgs e) {
         // Keeps hex digits in either case and backspace.
         string keyStr="1234567890abcdefABCDEF";
         if(keyStr.IndexOf(e.KeyChar)==-1 && e.KeyChar != 8) {
            e.Handled=true;
         }
      }

      /// <summary>
      /// Check the key pressing in a textbox of hex-deccimal and space format.
      /// </summary>
      private void Check_Is_HexAndSpace(object sender, KeyPressEventArgs e) {
         // Keeps hex digits, space and backspace, for byte lists such as 00 00 00 00.
         string keyStr="1234567890abcdefABCDEF ";
         if(keyStr.IndexOf(e.KeyChar)==-1 && e.KeyChar != 8) {
            e.Handled=true;
         }
      }
      #endregion

      #region "Timer interrupt function"
      /// <summary>
      /// Interrupt event every 200 mili-second.
      /// </summary>
      private void Timer_CheckEvent_Tick(object sender, System.EventArgs e) {
         ushort Errcode;
         byte SlotNo, NodeNo, EventCode;
         byte SlotIdx;
         byte NodeIdx;
         byte[] data=new byte[8];

         // Round robin over slots: step to the next slot, then skip slots not flagged in
         // IsMasterInital, wrapping 8 to 0. Example: with slots 2 and 5 flagged and Timer_Slot at
         // 2, it moves 3, 4, 5. At least one slot must be flagged for this loop to end.
         Timer_Slot=(byte)((Timer_Slot+1)%8);
         while(!IsMasterInital[Timer_Slot]) {
            Timer_Slot++;
            if(Timer_Slot>=8) {
               Timer_Slot=0;
            }
         }

         // Polls one NMT event for this slot; the returned slot and node numbers locate the tree
         // node, and event code 1 means guarding failed while any other code is logged as
         // heartbeat failed.
         Errcode=API.PollingNMTEvent(ModuleType[Timer_Slot], Timer_Slot, 
            out SlotNo, out NodeNo, out EventCode);
         if(Errcode==0) {
            Search_TreeNodeIndex(SlotNo, NodeNo, out SlotIdx, out NodeIdx);
            if(EventCode==1) {
               ((NodeArray)AllTree.Nodes[SlotIdx].Nodes[NodeIdx].Tag).NMTPage.nmtevent.Items.Add(
                  "Node Guarding Fail"+" -- "+DateTime.Now.ToString("HH:mm:ss"));
               // Selecting the node runs AllTree_AfterSelect, which brings the NMT page with its
               // event list to the front.
               AllTree.SelectedNode=AllTree.Nodes[SlotIdx].Nodes[NodeIdx];
            }else {
               ((NodeArray)AllTree.Nodes[SlotIdx].Nodes[NodeIdx].Tag).NMTPage.nmtevent.Items.Add(
                  "Heartbeat Fail"+" -- "+DateTime.Now.ToString("HH:mm:ss"));
               AllTree.SelectedNode=AllTree.Nodes[SlotIdx].Nodes[NodeIdx];
            }
         }

         // Polls one EMCY event; all 8 data bytes are logged in hex in the event list of the
         // node's EMCY child, which is object child 1.
         Errcode=API.PollingEMCYEvent(ModuleType[Timer_Slot], Timer_Slot, 
            out SlotNo, out NodeNo, data);
         if(Errcode==0) {
            Search_TreeNodeIndex(SlotNo, NodeNo, out SlotIdx, out NodeIdx);
            string EMCYData="EMCY: ";
            ushort i;
            for(i=0;i<8;i++) {
               EMCYData=EMCYData+data[i].ToString("X2")+" ";
            }
            ((NodeArray)AllTree.Nodes[SlotIdx].Nodes[NodeIdx].Nodes[1].Tag).EMCYPage.emcyevent.Items.Add(
                 EMCYData + " -- "+DateTime.Now.ToString("HH:mm:ss"));
            // Selecting the EMCY child shows its page with the new entry.
            AllTree.SelectedNode=AllTree.Nodes[SlotIdx].Nodes[NodeIdx].Nodes[1];
         }

         // Reads at most one TxPDO per tick, and only while a node or one of its objects is
         // selected.
         if(AllTree.SelectedNode!=null)
         if(((NodeArray)AllTree.SelectedNode.Tag).NodeNo!=0) {
            byte rdbytes;
            byte[] rd_value=new byte[8];
            string showstr;
            ushort txcobid;
            byte isnew;
            ushort i;

            Search_TreeNodeIndex(((NodeArray)AllTree.SelectedNode.Tag).SlotNo,
               ((NodeArray)AllTree.SelectedNode.Tag).NodeNo, out SlotIdx, out NodeIdx);
            // A node without TxPDO entries ends the tick here and leaves polling_txpdo unchanged.
            if(AllTree.Nodes[SlotIdx].Nodes[NodeIdx].Nodes[4].Nodes.Count==0)
               return;

            // Wraps the position when the entry count has shrunk or the last entry was polled.
            if(polling_txpdo>=AllTree.Nodes[SlotIdx].Nodes[NodeIdx].Nodes[4].Nodes.Count) {
               polling_txpdo=0;
            }
            // The COB ID comes from the TxPDO entry at the polling position, under the selected
            // node's TxPDO group.
            txcobid=((NodeArray)AllTree.Nodes[SlotIdx].
               Nodes[NodeIdx].Nodes[4].Nodes[polling_txpdo].Tag).CobId;            
            // The frame is logged only when it is new.
            Errcode=API.GetPDOLastData(txcobid, out isnew, out rdbytes, rd_value);
            
            if(Errcode==0) {
               // A new frame is logged in the entry's data list and in the TxPDO group's list.
               if(isnew!=0) {
                  showstr="Auto "+txcobid.ToString("X")+": ";
                  for(i=0;i<rdbytes;i++) {
                     showstr=showstr+rd_value[i].ToString("X2")+" ";
                  }
                  showstr+=DateTime.Now.ToString(" -- hh:mm:ss");
                  ((NodeArray)AllTree.Nodes[SlotIdx].Nodes[NodeIdx].
                     Nodes[4].Nodes[polling_txpdo].Tag).TxPDOParaPage.pdodatalist.Items.Add(
                     showstr);
                  ((NodeArray)AllTree.Nodes[SlotIdx].Nodes[NodeIdx].
                     Nodes[4].Tag).TxPDOPage.pdolist.Items.Add(
                     showstr);
               }
            }
            // Advances to the next entry for the following tick, whether or not the read
            // succeeded.
            polling_txpdo++;
         }
      }     
      #endregion      
   }
}
