/*
 * Runs the launcher form against a throwaway folder and checks what it shows and what it writes to
 * disk. Each test instance creates its own temp folder holding Media/tools/tools.xml with two
 * tools, then switches the process's current directory into it. Dispose switches the directory
 * back and deletes the folder. Tests open the form, find its controls by name, and fake clicks by
 * selecting an item and calling ListView's protected event raisers through reflection. The
 * commentary tests add pack folders under Media/commentary, then check the listed packs, the
 * checked pack, the buttons and the commentary.txt file.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GCLaunch;
using Xunit;

// The tests change the current folder, which the form reads its files from.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GCLaunch.Tests
{
    public class ToolsFormTests : IDisposable
    {
        /// <summary>
        /// Saved before the constructor moves into the temp folder, so that Dispose can restore it.
        /// </summary>
        private readonly string m_OldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, and xUnit makes a new instance for
        /// each test, so no two tests share a folder.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "gclaunch-" + Guid.NewGuid().ToString("N"));
        private readonly string m_Packs;

        public ToolsFormTests()
        {
            string tools = Path.Combine(m_Folder, "Media", "tools");
            m_Packs = Path.Combine(m_Folder, "Media", "commentary");
            Directory.CreateDirectory(tools);
            // The icon is taken from the test's output folder, so Media/tools/commentary.ico must
            // be deployed beside the test assembly; both tools point at this one file.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Media", "tools", "commentary.ico"), Path.Combine(tools, "commentary.ico"));
            File.WriteAllText(Path.Combine(tools, "tools.xml"),
                "<Tools><Tool Catagory=\"Commentary\" CatagoryInfo=\"Commentary packs\" Exec=\"\" IconPath=\"Media/tools/commentary.ico\"/>" +
                "<Tool Catagory=\"Script\" CatagoryInfo=\"Runs the script\" Exec=\"run.sh\" IconPath=\"Media/tools/commentary.ico\"/></Tools>");
            // Set last, after every file exists, because the relative IconPath in tools.xml and
            // the Media paths resolve against this folder.
            Environment.CurrentDirectory = m_Folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_OldDirectory;
            // The true flag deletes recursively, including packs and run.sh created by tests.
            Directory.Delete(m_Folder, true);
        }

        private void AddPack(string name)
        {
            Directory.CreateDirectory(Path.Combine(m_Packs, name));
            // Each pack is a folder with a same-named .GCOMAFX file; the file's content is just
            // the name.
            File.WriteAllText(Path.Combine(m_Packs, name, name + ".GCOMAFX"), name);
        }

        private static ToolsForm Open()
        {
            ToolsForm form = new ToolsForm();
            // Should the program open a box ("Starting tool Failed"), close it so that the test fails instead of waiting.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Tick += delegate
            {
                // ToArray takes a snapshot first, because closing a form removes it from OpenForms
                // while the loop would still be enumerating.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => !(open is ToolsForm)).ToArray())
                    box.Close();
            };
            // Disposed with the form; otherwise the timer would keep ticking after the test ends.
            form.Disposed += delegate { timer.Dispose(); };
            timer.Start();
            form.Show();
            return form;
        }

        private static ListView Tiles(Form form)
        {
            return (ListView)form.Controls["ToolBoxListView"];
        }

        private static string[] Names(Form form)
        {
            return Tiles(form).Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        private static string[] CheckedNames(Form form)
        {
            return Tiles(form).Items.Cast<ListViewItem>().Where(item => item.Checked).Select(item => item.Text).ToArray();
        }

        private static ToolStripItem Button(Form form, string name)
        {
            return ((ToolStrip)form.Controls["ToolFormToolStrip"]).Items[name];
        }

        private static void Raise(ListView list, string method, EventArgs e)
        {
            // On* raisers are protected, so reflection is the only way to call them; a misspelt
            // name makes GetMethod return null and the call throw.
            typeof(ListView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { e });
        }

        // A click on a tile or pack: it is selected, then activated.
        private static void Activate(Form form, string name)
        {
            ListView list = Tiles(form);
            list.Items.Cast<ListViewItem>().First(item => item.Text == name).Selected = true;
            Raise(list, "OnItemActivate", EventArgs.Empty);
        }

        private static ToolsForm OpenCommentary()
        {
            ToolsForm form = Open();
            Activate(form, "Commentary");
            return form;
        }

        [Fact]
        public void TheTilesAreTheToolsOfTheFile()
        {
            using (ToolsForm form = Open())
            {
                Assert.Equal(new[] { "Commentary", "Script" }, Names(form));
                Assert.Equal(View.Tile, Tiles(form).View);
                // Two images for two tools, even though both use the same icon file.
                Assert.Equal(2, Tiles(form).LargeImageList.Images.Count);
            }
        }

        [Fact]
        public void HoveringATileShowsItsInfo()
        {
            using (ToolsForm form = Open())
            {
                // Items[1] is the Script tool, whose CatagoryInfo the info control is expected to
                // show.
                Raise(Tiles(form), "OnItemMouseHover", new ListViewItemMouseHoverEventArgs(Tiles(form).Items[1]));
                Assert.Equal("Runs the script", form.Controls["TooInfo"].Text);
            }
        }

        [Fact]
        public void ActivatingAToolStartsItsExec()
        {
            File.WriteAllText(Path.Combine(m_Folder, "run.sh"), "#!/bin/sh\ntouch \"" + Path.Combine(m_Folder, "ran.txt") + "\"\n");
            // chmod is needed so that the form can start the script as a program on a Unix-like
            // system.
            Process.Start("chmod", "+x " + Path.Combine(m_Folder, "run.sh")).WaitForExit();
            using (ToolsForm form = Open())
            {
                Activate(form, "Script");
                // The tool runs as a separate process, so the test polls up to 50 times at 100 ms,
                // about 5 seconds, for its marker file.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(m_Folder, "ran.txt")); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(Path.Combine(m_Folder, "ran.txt")));
                Assert.Equal(View.Tile, Tiles(form).View);
            }
        }

        [Fact]
        public void TheCommentaryTileListsThePacksWithTheOneInUseChecked()
        {
            AddPack("Alpha");
            AddPack("Beta");
            // commentary.txt holds two lines, the pack's file name and then its folder path; here
            // it names Beta as the pack in use.
            File.WriteAllLines(Path.Combine(m_Packs, "commentary.txt"), new[] { "Beta.GCOMAFX", Path.Combine(m_Packs, "Beta") });
            using (ToolsForm form = OpenCommentary())
            {
                // Sorted because the test does not rely on the order in which the folders are
                // listed.
                Assert.Equal(new[] { "Alpha", "Beta" }, Names(form).OrderBy(name => name));
                Assert.Equal(new[] { "Beta" }, CheckedNames(form));
                Assert.Equal(View.List, Tiles(form).View);
                Assert.True(form.Controls["OptionsListView"].Visible);
                Assert.All(new[] { "toolStripBackBut", "toolStripAddBut", "toolStripDeleteBut", "toolStripUseBut" }, name => Assert.True(Button(form, name).Enabled));
            }
        }

        [Fact]
        public void WithNoCommentaryFolderTheListIsEmpty()
        {
            using (ToolsForm form = OpenCommentary())
            {
                Assert.Empty(Names(form));
            }
        }

        [Fact]
        public void UseWritesTheMainFileAndTheNextStartShowsItChecked()
        {
            AddPack("Alpha");
            AddPack("Beta");
            using (ToolsForm form = OpenCommentary())
            {
                // Beta is checked by hand first, so the test can show that Use moves the check to
                // the selected pack.
                Tiles(form).Items.Cast<ListViewItem>().First(item => item.Text == "Beta").Checked = true;
                Activate(form, "Alpha");
                Button(form, "toolStripUseBut").PerformClick();
                Assert.Equal(new[] { "Alpha" }, CheckedNames(form));
            }
            // Read after the form is disposed: Use must already have written Alpha's file name and
            // folder path.
            Assert.Equal(new[] { "Alpha.GCOMAFX", Path.Combine(m_Packs, "Alpha") }, File.ReadAllLines(Path.Combine(m_Packs, "commentary.txt")));
            // A fresh form reads commentary.txt again, proving the choice lasts beyond one run.
            using (ToolsForm form = OpenCommentary())
            {
                Assert.Equal(new[] { "Alpha" }, CheckedNames(form));
            }
        }

        [Fact]
        public void DeleteRemovesThePackFolder()
        {
            AddPack("Alpha");
            AddPack("Beta");
            using (ToolsForm form = OpenCommentary())
            {
                Activate(form, "Alpha");
                Button(form, "toolStripDeleteBut").PerformClick();
                Assert.False(Directory.Exists(Path.Combine(m_Packs, "Alpha")));
                Assert.Equal(new[] { "Beta" }, Names(form));
                // The test expects three option entries after a delete.
                Assert.Equal(3, ((ListView)form.Controls["OptionsListView"]).Items.Count);
            }
        }

        [Fact]
        public void DeletingThePackInUseThenCheckingAnotherDoesNotThrow()
        {
            AddPack("Alpha");
            AddPack("Beta");
            using (ToolsForm form = OpenCommentary())
            {
                // Names are taken by position, since folder order is not fixed.
                string last = Names(form)[1];
                string first = Names(form)[0];
                Tiles(form).Items[1].Checked = true;
                Activate(form, last);
                Button(form, "toolStripDeleteBut").PerformClick();
                // After the delete, Items[0] is the only pack left; checking it must update
                // commentary.txt instead of failing on the removed pack.
                Tiles(form).Items[0].Checked = true;
                Assert.Equal(new[] { first }, CheckedNames(form));
                Assert.Equal(first + ".GCOMAFX", File.ReadAllLines(Path.Combine(m_Packs, "commentary.txt"))[0]);
            }
        }

        [Fact]
        public void BackReturnsToTheTiles()
        {
            AddPack("Alpha");
            using (ToolsForm form = OpenCommentary())
            {
                Button(form, "toolStripBackBut").PerformClick();
                Assert.Equal(new[] { "Commentary", "Script" }, Names(form));
                Assert.Equal(View.Tile, Tiles(form).View);
                Assert.False(form.Controls["OptionsListView"].Visible);
                // Use is expected to be disabled outside the pack list.
                Assert.False(Button(form, "toolStripUseBut").Enabled);
            }
        }

        [Fact]
        public void TheDialogListsItsItemsAndGivesThePickedOneOnOk()
        {
            using (GCOMAFXDialogBox dialog = new GCOMAFXDialogBox())
            {
                dialog.AddToListItem(new[] { "A", "B" });
                ListBox list = (ListBox)dialog.Controls["ComafxListBox"];
                Assert.Equal(new object[] { "A", "B" }, list.Items.Cast<object>());
                // With nothing selected, the picked item is an empty string.
                Assert.Equal("", dialog.getSelectedItem());
                list.SelectedIndex = 1;
                int ticks = 0;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                // ShowDialog blocks in a modal loop, and this timer's ticks run inside that loop.
                timer.Interval = 200;
                // Press OK; should the dialog stay open, close it so that the test fails instead of waiting.
                timer.Tick += delegate
                {
                    // The first tick presses OK; if the dialog is still open on the second tick,
                    // Close ends it with a result other than OK, so the assert below fails.
                    if (ticks++ == 0)
                        ((Button)dialog.Controls["ComafxOkBut"]).PerformClick();
                    else
                        dialog.Close();
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                // Stopped at once so that no later tick closes a dialog that has already ended.
                timer.Stop();
                Assert.Equal("B", dialog.getSelectedItem());
            }
        }
    }
}
