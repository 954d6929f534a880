/*
 * Checks the main window as it first loads: its title, the top menu with Add Node and Load EDS
 * disabled until a master exists, the About dialog, and the error shown when the rack reports no
 * slots.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CPMUtility.Tests
{
    public class StartTests
    {
        [Fact]
        public void Load_builds_the_menus_with_Add_Node_and_Load_EDS_greyed()
        {
            using (App app = new App())
            {
                Assert.Equal("CANopen Master Utility", app.Main.Text);
                Assert.Equal(new[] { "Module", "Add Node", "Load EDS", "About" },
                    app.Main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.False(app.Main.Node_Main.Enabled);
                Assert.False(app.Main.EDS_Main.Enabled);
            }
        }

        [Fact]
        public void About_shows_the_version_and_the_placeholder_picture()
        {
            using (App app = new App())
            {
                app.Main.About_Main.PerformClick();
                // The About dialog reports the program version in Lab_About and shows an image in
                // its picture box.
                Assert.Contains("CPMUtility Version V2.21", App.Get<Label>(app.Main.AboutMe, "Lab_About").Text);
                Assert.NotNull(App.Get<PictureBox>(app.Main.AboutMe, "Pic_LANNOTRA").Image);
            }
        }

        [Fact]
        public void Host_error_when_the_rack_has_no_slot()
        {
            using (App app = new App())
            {
                // With an empty rack array, the Module menu reports "Host error." and does not
                // create the MasterConfig dialog.
                WinPacNet.WinPAC.Rack = new string[0];
                Assert.Equal("Host error.", App.Answer(() => app.Main.Module_Main.PerformClick()));
                Assert.Null(app.Main.MasterConfig);
            }
        }
    }
}
