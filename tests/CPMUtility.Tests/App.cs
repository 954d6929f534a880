using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CANopenDriver;
using WinPacNet;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CPMUtility.Tests
{
    /// <summary>
    /// The main window on the default rack and fresh buses, driven through its own controls.
    /// Disposing it closes every form, which shuts the initialised masters down.
    /// </summary>
    public class App : IDisposable
    {
        public readonly CPMUtility Main;

        public App()
        {
            WinPAC.Rack = new[] { "I-8123W", "I-87123W", "I-87123", "" };
            foreach (Master m in Master.Slots)
                m.Bus = new SortedDictionary<byte, Slave> { { 1, new Slave(1) }, { 2, new Slave(2) }, { 3, new Slave(3) } };
            Main = new CPMUtility();
            Main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Main.Timer_CheckEvent.Enabled = false;
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList()) f.Close();
            Application.DoEvents();
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        public T Get<T>(string name) { return Get<T>(Main, name); }

        public static void Click(object form, string button) { Get<Button>(form, button).PerformClick(); }

        public void Click(string button) { Click(Main, button); }

        public void Type(string box, string text) { Get<TextBox>(box).Text = text; }

        public ListBox.ObjectCollection Items(string list) { return Get<ListBox>(list).Items; }

        /// <summary>Runs the program's own event timer once.</summary>
        public void Tick()
        {
            typeof(CPMUtility).GetMethod("Timer_CheckEvent_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Main, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Initial Master: selects a module and a baud rate and presses ">".</summary>
        public MasterInitial InitMaster(string module, int baud)
        {
            Main.Module_Main.PerformClick();
            MasterInitial dialog = Main.MasterConfig;
            Get<ListBox>(dialog, "Master_List").SelectedItem = module;
            Get<ListBox>(dialog, "Baud_List").SelectedIndex = baud;
            Click(dialog, "Btn_Add");
            return dialog;
        }

        /// <summary>Add Node on the last module touched: selects the node and presses ">".</summary>
        public void AddNode(byte node)
        {
            Main.Node_Main.PerformClick();
            Get<ListBox>(Main.AddNode, "Scan_List").SelectedItem = "Node " + node.ToString("D3");
            Click(Main.AddNode, "Btn_Add");
        }

        /// <summary>Selects object child (-1: the node itself) of node n of module m in the tree.</summary>
        public TreeNode Select(int m, int n, int child = -1)
        {
            TreeNode t = Main.AllTree.Nodes[m].Nodes[n];
            Main.AllTree.SelectedNode = child < 0 ? t : t.Nodes[child];
            Application.DoEvents();
            return Main.AllTree.SelectedNode;
        }

        public NodeArray Tag(TreeNode t) { return (NodeArray)t.Tag; }

        /// <summary>Runs the action and closes the message box it opens; gives its text, or null.</summary>
        public static string Answer(Action action)
        {
            string text = null;
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    text = Get<string>(f, "msgbox_text");
                    f.Close();
                }
            };
            t.Start();
            action();
            t.Dispose();
            return text;
        }
    }
}
