/*
 * A tool launcher window that reads tool categories from Media/tools/tools.xml, shows them as
 * tiles, and starts a tool's executable when its tile is clicked. The Commentary entry instead
 * switches the same list view into a commentary manager. In that mode the view lists the
 * subfolders of Media/commentary with check boxes, and an options list plus the toolbar offer Add,
 * Delete and Use. The commentary in use is kept in Media/commentary/commentary.txt, which is read
 * at startup and rewritten whenever a commentary is picked. m_CurrentListView records the active
 * mode, which decides the toolbar state and whether options are handled; Back returns to the tile
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;

namespace GCLaunch
{
    public partial class ToolsForm : Form
    {
        /// <summary>
        /// Says which content ToolBoxListView currently shows; kCommentary takes the implicit value
        /// 0 and kNone is 1.
        /// </summary>
        public enum T_CurrentListView
        {
            kCommentary ,
            kNone = 1

        };

        public T_CurrentListView m_CurrentListView;

        /// <summary>
        /// Tool categories in tools.xml order. List items are matched back to entries by comparing
        /// the item text with Catagory, and each item's image index follows this order.
        /// </summary>
        private LinkedList<catagoryType> m_CatagoryList;

        private System.Windows.Forms.ToolStripButton toolStripBackBut;
        private System.Windows.Forms.ToolStripButton toolStripForwardBut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripAddBut;
        private System.Windows.Forms.ToolStripButton toolStripDeleteBut;
        private System.Windows.Forms.ToolStripButton toolStripUseBut;
        private System.Windows.Forms.ListView ToolBoxListView;
        private System.ComponentModel.Container components;
        /// <summary>
        /// File name (folder name plus .GCOMAFX) of the commentary in use. It is loaded from the
        /// first line of commentary.txt and used to find which folder's item to check.
        /// </summary>
        private string m_CurrentCommentaryFile;
        private System.Windows.Forms.ImageList optionsImageList;
        private System.Windows.Forms.ImageList CatagoryImageList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip ToolFormToolStrip;
        private System.Windows.Forms.ListView OptionsListView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label TooInfo;
        /// <summary>
        /// The Media/commentary path with a trailing separator, so folder and file names are
        /// appended by plain concatenation.
        /// </summary>
        private string m_CommentaryPath;
        /// <summary>
        /// Tile-mode bounds of ToolBoxListView, saved on the first layout switch and restored when
        /// leaving commentary mode.
        /// </summary>
        private System.Drawing.Rectangle m_ToolBoxBounds;

        /// <summary>
        /// LoadToolCatagory must run before InitListView, which builds the items from
        /// m_CatagoryList. m_CommentaryPath must also be set before LoadCommentaryMainFile reads
        /// from it. The image lists are created before InitListView fills CatagoryImageList and
        /// attaches it to the view.
        /// </summary>
        public ToolsForm()
        {
            m_CatagoryList = new LinkedList<catagoryType>();
            InitializeComponent();
            LoadToolCatagory();
            m_CommentaryPath = System.Environment.CurrentDirectory;
            // Example: with working directory /game this gives /game/Media/commentary/ including
            // the final separator.
            m_CommentaryPath = Path.Combine(m_CommentaryPath, "Media", "commentary") + Path.DirectorySeparatorChar;
            LoadCommentaryMainFile();
            // Starting in kNone makes SetToolStipItemsEnableDisable disable every toolbar button.
            m_CurrentListView = T_CurrentListView.kNone;
            optionsImageList = new ImageList();
            CatagoryImageList = new ImageList();
            InitListView();
            SetToolStipItemsEnableDisable();
            // -1 means no commentary item is checked.
            m_CurrentCommentaryUseIndex = -1;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolsForm));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("test");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("test");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("tset1");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("sdfsdfs");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("fsdfsdf");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("dsfsdfsd");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("dfsdf");
            this.ToolFormToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripBackBut = new System.Windows.Forms.ToolStripButton();
            this.toolStripForwardBut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAddBut = new System.Windows.Forms.ToolStripButton();
            this.toolStripDeleteBut = new System.Windows.Forms.ToolStripButton();
            this.toolStripUseBut = new System.Windows.Forms.ToolStripButton();
            this.ToolBoxListView = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.OptionsListView = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.TooInfo = new System.Windows.Forms.Label();
            this.ToolFormToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolFormToolStrip
            // 
            this.ToolFormToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.ToolFormToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBackBut,
            this.toolStripForwardBut,
            this.toolStripSeparator1,
            this.toolStripAddBut,
            this.toolStripDeleteBut,
            this.toolStripUseBut});
            this.ToolFormToolStrip.Location = new System.Drawing.Point(0, 0);
            this.ToolFormToolStrip.Name = "ToolFormToolStrip";
            this.ToolFormToolStrip.Size = new System.Drawing.Size(468, 25);
            this.ToolFormToolStrip.TabIndex = 0;
            this.ToolFormToolStrip.Text = "toolStrip1";
            // 
            // toolStripBackBut
            // 
            this.toolStripBackBut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBackBut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBackBut.Image")));
            this.toolStripBackBut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBackBut.Name = "toolStripBackBut";
            this.toolStripBackBut.Size = new System.Drawing.Size(23, 22);
            this.toolStripBackBut.Text = "<";
            this.toolStripBackBut.Click += new System.EventHandler(this.toolStripBackBut_Click);
            // 
            // toolStripForwardBut
            // 
            this.toolStripForwardBut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripForwardBut.Enabled = false;
            this.toolStripForwardBut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripForwardBut.Image")));
            this.toolStripForwardBut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripForwardBut.Name = "toolStripForwardBut";
            this.toolStripForwardBut.Size = new System.Drawing.Size(23, 22);
            this.toolStripForwardBut.Text = ">";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripAddBut
            // 
            this.toolStripAddBut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripAddBut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAddBut.Image")));
            this.toolStripAddBut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripAddBut.Name = "toolStripAddBut";
            this.toolStripAddBut.Size = new System.Drawing.Size(30, 22);
            this.toolStripAddBut.Text = "Add";
            this.toolStripAddBut.Click += new System.EventHandler(this.toolStripAddBut_Click);
            // 
            // toolStripDeleteBut
            // 
            this.toolStripDeleteBut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDeleteBut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDeleteBut.Image")));
            this.toolStripDeleteBut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDeleteBut.Name = "toolStripDeleteBut";
            this.toolStripDeleteBut.Size = new System.Drawing.Size(42, 22);
            this.toolStripDeleteBut.Text = "Delete";
            this.toolStripDeleteBut.Click += new System.EventHandler(this.toolStripDeleteBut_Click);
            // 
            // toolStripUseBut
            // 
            this.toolStripUseBut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripUseBut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripUseBut.Image")));
            this.toolStripUseBut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripUseBut.Name = "toolStripUseBut";
            this.toolStripUseBut.Size = new System.Drawing.Size(29, 22);
            this.toolStripUseBut.Text = "Use";
            this.toolStripUseBut.Click += new System.EventHandler(this.toolStripUseBut_Click);
            // 
            // ToolBoxListView
            // 
            this.ToolBoxListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.ToolBoxListView.BackColor = System.Drawing.Color.OrangeRed;
            this.ToolBoxListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ToolBoxListView.BackgroundImage")));
            this.ToolBoxListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ToolBoxListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ToolBoxListView.ForeColor = System.Drawing.Color.White;
            this.ToolBoxListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ToolBoxListView.HotTracking = true;
            this.ToolBoxListView.HoverSelection = true;
            listViewItem1.StateImageIndex = 0;
            this.ToolBoxListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7});
            this.ToolBoxListView.Location = new System.Drawing.Point(0, 62);
            this.ToolBoxListView.MultiSelect = false;
            this.ToolBoxListView.Name = "ToolBoxListView";
            this.ToolBoxListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ToolBoxListView.Size = new System.Drawing.Size(471, 245);
            this.ToolBoxListView.TabIndex = 1;
            this.ToolBoxListView.TileSize = new System.Drawing.Size(235, 60);
            this.ToolBoxListView.UseCompatibleStateImageBehavior = false;
            this.ToolBoxListView.View = System.Windows.Forms.View.Tile;
            this.ToolBoxListView.ItemActivate += new System.EventHandler(this.ToolBoxListView_ItemActivated);
            this.ToolBoxListView.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.ToolBoxListView_ItemOver);
            this.ToolBoxListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ToolBoxListView_ItemChecked);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(78)))), ((int)(((byte)(1)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(471, 39);
            this.label1.TabIndex = 2;
            this.label1.Text = "GC Tools";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OptionsListView
            // 
            this.OptionsListView.BackColor = System.Drawing.Color.OrangeRed;
            this.OptionsListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OptionsListView.BackgroundImage")));
            this.OptionsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.OptionsListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.OptionsListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OptionsListView.Location = new System.Drawing.Point(0, 60);
            this.OptionsListView.MultiSelect = false;
            this.OptionsListView.Name = "OptionsListView";
            this.OptionsListView.Size = new System.Drawing.Size(471, 113);
            this.OptionsListView.TabIndex = 3;
            this.OptionsListView.UseCompatibleStateImageBehavior = false;
            this.OptionsListView.View = System.Windows.Forms.View.List;
            this.OptionsListView.Visible = false;
            this.OptionsListView.ItemActivate += new System.EventHandler(this.OptionsView_ItemActivated);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.LemonChiffon;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(471, 35);
            this.label2.TabIndex = 4;
            this.label2.Text = "Pick a Task";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // TooInfo
            // 
            this.TooInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(54)))), ((int)(((byte)(2)))));
            this.TooInfo.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.TooInfo.Image = ((System.Drawing.Image)(resources.GetObject("TooInfo.Image")));
            this.TooInfo.Location = new System.Drawing.Point(2, 307);
            this.TooInfo.Name = "TooInfo";
            this.TooInfo.Size = new System.Drawing.Size(474, 95);
            this.TooInfo.TabIndex = 5;
            this.TooInfo.Text = "Please select any one of the tools above";
            // 
            // ToolsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 392);
            this.Controls.Add(this.TooInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ToolBoxListView);
            this.Controls.Add(this.ToolFormToolStrip);
            this.Controls.Add(this.OptionsListView);
            this.Controls.Add(this.label2);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ToolsForm";
            this.Text = "ToolsForm";
            this.ToolFormToolStrip.ResumeLayout(false);
            this.ToolFormToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the hovered category's description in the info label. It finds the entry whose
        /// Catagory equals the item text; if none matches, the label keeps its current text.
        /// </summary>
        private void ToolBoxListView_ItemOver(object sender, ListViewItemMouseHoverEventArgs e)
        {
            int  index =ToolBoxListView.Items.IndexOf(e.Item);
            if (index >= 0)
            {
                int i;
                string itemName = ToolBoxListView.Items[index].Text;
                // Linear search by name; ElementAt on a LinkedList enumerates from the head on
                // each call.
                for (i = 0; i < m_CatagoryList.Count; i++)
                {
                    catagoryType info = m_CatagoryList.ElementAt(i);

                    
                    if (itemName == info.Catagory)
                        break;
                    
                    
                }
                // i equals Count only when the loop ended without a match.
                if (i < m_CatagoryList.Count)
                {
                    catagoryType info = m_CatagoryList.ElementAt(i);
                    TooInfo.Text = info.CatagoryInfo;
                }
            }
            else
            {
                TooInfo.Text = "Test";
            }
            
            
        }

        /// <summary>
        /// Runs on a single click, since Activation is OneClick. The Commentary category switches
        /// the window into commentary mode instead of launching anything. Any other matching
        /// category starts its Exec path, and a start failure is shown in a message box rather than
        /// thrown. In commentary mode the items are folder names, so a name that matches no
        /// category returns at the count check.
        /// </summary>
        private void ToolBoxListView_ItemActivated(object sender, EventArgs e)
        {
            int i;
            // MultiSelect is off, so the first selected item is the activated one.
            String itemName= ToolBoxListView.SelectedItems[0].Text;
            for (i = 0; i < m_CatagoryList.Count; i++)
            {
                catagoryType info = m_CatagoryList.ElementAt(i);
                if (itemName == info.Catagory)
                    break;
            }
            if (i >= m_CatagoryList.Count)
                return;
            catagoryType newInfo = m_CatagoryList.ElementAt(i);
            SetListViewToSelectedItem(itemName);
            // Checked after SetListViewToSelectedItem, so both a Commentary click and any click
            // while already in commentary mode stop here and never reach the process launch.
            if (m_CurrentListView == T_CurrentListView.kCommentary)
            {
                SetToolStipItemsEnableDisable();
                return;
            }
            Process proc = new Process();
            // Only FileName is set, so the tool starts with no arguments.
            proc.StartInfo.FileName = newInfo.Exec;
            try
            {
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show("Starting tool Failed", "Runtime Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            } 
        }

        /// <summary>
        /// The option texts, with their leading space and lower-case " use", must match exactly
        /// what SetOptionView adds, so both places change together.
        /// </summary>
        private void OptionsView_ItemActivated(Object sender, EventArgs e)
        {
            String optionName = OptionsListView.SelectedItems[0].Text;
            if (m_CurrentListView == T_CurrentListView.kCommentary)
            {
                if (optionName == " Add") CommentaryAddClick();
                if (optionName == " Delete") CommentaryDelete();
                if (optionName == " use") CommentaryUseitem();

            }
        }

        /// <summary>
        /// Marks the selected folder as the commentary in use. It records the folder's file name,
        /// rewrites commentary.txt, unchecks the previously used item and checks this one.
        /// </summary>
        private void CommentaryUseitem()
        {
            if (ToolBoxListView.SelectedItems.Count == 0)
                return;
            int index = ToolBoxListView.Items.IndexOf(ToolBoxListView.SelectedItems[0]);
            if (index >= 0)
            {
                if (m_CurrentCommentaryUseIndex != -1)
                {
                    ToolBoxListView.Items[m_CurrentCommentaryUseIndex].Checked = false;
                }
                // Example: item "Match1" gives Match1.GCOMAFX. commentary.txt then gets that name
                // on line one and <commentary path>Match1 on line two.
                m_CurrentCommentaryFile = ToolBoxListView.Items[index].Text + ".GCOMAFX";
                SetSelectedFileToUseForCommentary(m_CurrentCommentaryFile, m_CommentaryPath + ToolBoxListView.Items[index].Text);
                // Setting Checked raises ItemCheck, whose handler stores this index as
                // m_CurrentCommentaryUseIndex and writes commentary.txt again.
                ToolBoxListView.Items[index].Checked = true;

            }
        }
        /// <summary>
        /// Index of the checked, in-use item in ToolBoxListView, or -1 when none is checked;
        /// SetListView resets it whenever the list is rebuilt.
        /// </summary>
        int m_CurrentCommentaryUseIndex;

        /// <summary>
        /// Only the first line, the file name, is read; the folder path on the second line is not
        /// used here.
        /// </summary>
        private void LoadCommentaryMainFile()
        {
            String mainFile = m_CommentaryPath + "commentary.txt";
            if (File.Exists(mainFile))
            {
                // FirstOrDefault gives null for an empty file, which leaves no commentary marked
                // as in use.
                m_CurrentCommentaryFile = File.ReadLines(mainFile).FirstOrDefault();
            }
        }

        /// <summary>
        /// Overwrites commentary.txt with two lines: the commentary file name, then its folder path
        /// without a trailing separator.
        /// </summary>
        private void SetSelectedFileToUseForCommentary(String file, String path)
        {
            File.WriteAllLines(m_CommentaryPath + "commentary.txt", new String[] { file, path });
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so CurrentValue Unchecked means the item is
        /// being checked. Checking one item unchecks the previous one, which gives radio-button
        /// behaviour, and makes it the commentary in use. Unchecking an item changes nothing on
        /// disk.
        /// </summary>
        private void ToolBoxListView_ItemChecked(object sender, ItemCheckEventArgs e)
        {
            if (e.CurrentValue == CheckState.Unchecked)
            {
                if (m_CurrentCommentaryUseIndex != -1)
                {
                    ToolBoxListView.Items[m_CurrentCommentaryUseIndex].Checked = false;
                }
                m_CurrentCommentaryUseIndex = e.Index;
                m_CurrentCommentaryFile = ToolBoxListView.Items[e.Index].Text + ".GCOMAFX";
                SetSelectedFileToUseForCommentary(m_CurrentCommentaryFile,m_CommentaryPath + ToolBoxListView.Items[e.Index].Text);

            }
        }
        

        /// <summary>
        /// Only a category named exactly "Commentary" has its own view; any other name leaves the
        /// view unchanged.
        /// </summary>
        private void SetListViewToSelectedItem(String selecteditem)
        {
            if (selecteditem == "Commentary")
            {
                SetListView(T_CurrentListView.kCommentary);
            }
        }

        /// <summary>
        /// Rebuilds ToolBoxListView as a checkbox list with one item per subfolder of
        /// Media/commentary, named after the folder. It checks the folder that holds
        /// m_CurrentCommentaryFile. It runs on entering commentary mode and after each Add or
        /// Delete to refresh the list.
        /// </summary>
        private void SetListView(T_CurrentListView currentView)
        {
            if (currentView == T_CurrentListView.kCommentary)            
            {
                SetOptionView(T_CurrentListView.kCommentary);
                ToolBoxListView.CheckBoxes = true;
                m_CurrentListView = T_CurrentListView.kCommentary;
                string value; 
                string path;
                String[] directoryPathList;
                int i;
                value = System.Environment.CurrentDirectory;                
                value = Path.Combine(value, "Media", "commentary");
                // Both image lists are CatagoryImageList, so this drops the category icons;
                // InitListView reloads them when Back is pressed.
                ToolBoxListView.LargeImageList.Images.Clear();
                ToolBoxListView.SmallImageList.Images.Clear();
                ToolBoxListView.Items.Clear();
                // Reset before rebuilding because old indexes no longer point at the same items.
                m_CurrentCommentaryUseIndex = -1;
                if (Directory.Exists(value))
                {
                    directoryPathList = Directory.GetDirectories(value);
                    for (i = 0; i < directoryPathList.Length; i++)
                    {
                        path = directoryPathList[i];
                        int separatorIndex = path.LastIndexOf(Path.DirectorySeparatorChar);
                        // Example: /game/Media/commentary/Match1 yields Match1.
                        String commentaryName = path.Substring(separatorIndex + 1);

                        ListViewItem commentaryItem = ToolBoxListView.Items.Add(commentaryName, i);
                        if (commentaryItem != null)
                        {
                            // A folder counts as in use when it directly contains a file named
                            // m_CurrentCommentaryFile.
                            if (File.Exists(path + Path.DirectorySeparatorChar + m_CurrentCommentaryFile))
                            {
                                m_CurrentCommentaryUseIndex = commentaryItem.Index;
                                commentaryItem.Checked = true;
                            }
                        }
                    }

                }

            }
            else if (currentView == T_CurrentListView.kNone)
            {
                ToolBoxListView.CheckBoxes = false;
            }

        }

        /// <summary>
        /// Switches the layout. Commentary mode hides the title label, shows the option header and
        /// options list, and turns ToolBoxListView into a list placed under the options with its
        /// bottom edge unchanged. kNone restores the tile view and the saved bounds.
        /// </summary>
        private void SetOptionView(T_CurrentListView currentView)
        {
            bool commentary = currentView == T_CurrentListView.kCommentary;
            // Saved only once, while still in tile layout, because the first switch always comes
            // from the tile view. Later calls therefore never save the shrunken commentary bounds.
            if (m_ToolBoxBounds.IsEmpty)
            {
                m_ToolBoxBounds = ToolBoxListView.Bounds;
            }
            // Mono's ListView keeps its hot item index when its items change and reads that item back on a mouse move
            typeof(ListView).GetProperty("HotItemIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(ToolBoxListView, -1);
            label1.Visible = !commentary;
            label2.Visible = commentary;
            OptionsListView.Visible = commentary;
            // Cleared on every switch so the options are not added twice.
            OptionsListView.Items.Clear();
            if (commentary)
            {
                OptionsListView.Items.Add(" Add");
                OptionsListView.Items.Add(" Delete");
                OptionsListView.Items.Add(" use");
                ToolBoxListView.View = View.List;
                ToolBoxListView.Top = OptionsListView.Bottom;
                // Example with the designer sizes: the saved bottom is 62+245=307 and the options
                // bottom is 60+113=173, giving Top 173 and Height 134.
                ToolBoxListView.Height = m_ToolBoxBounds.Bottom - OptionsListView.Bottom;
            }
            else
            {
                ToolBoxListView.View = View.Tile;
                ToolBoxListView.Bounds = m_ToolBoxBounds;
            }
        }

        /// <summary>
        /// Fills ToolBoxListView with one item per category in m_CatagoryList order, each pointing
        /// at the image with the same index. It runs at construction and on Back, and the Clear
        /// removes the designer's placeholder items.
        /// </summary>
        private void InitListView()
        {            
            CatagoryImageList.Images.Clear();
            ToolBoxListView.CheckBoxes = false;
            ToolBoxListView.Items.Clear();
            {
                int count = m_CatagoryList.Count;
                for (int i = 0; i < count; ++i)
                {
                    catagoryType info = m_CatagoryList.ElementAt(i);
                    ToolBoxListView.Items.Add(info.Catagory, i);
                    // Image index i matches item i only because the images are cleared first and
                    // then appended in the same loop.
                    CatagoryImageList.Images.Add(new System.Drawing.Icon(info.IconPath, new System.Drawing.Size(10, 10)));
                }
                
            }

            ToolBoxListView.LargeImageList = CatagoryImageList;
            ToolBoxListView.SmallImageList = CatagoryImageList;
        }

        /// <summary>
        /// Reads each Tool element under the root of tools.xml; the explicit string casts give null
        /// for a missing attribute. If the file cannot be loaded, XDocument.Load throws and the
        /// exception propagates out of the constructor.
        /// </summary>
        private void LoadToolCatagory()
        {
            String toolsFile = Path.Combine(System.Environment.CurrentDirectory, "Media", "tools", "tools.xml");
            foreach (XElement tool in XDocument.Load(toolsFile).Root.Elements("Tool"))
            {
                catagoryType info = new catagoryType();
                info.Catagory = (string)tool.Attribute("Catagory");
                info.CatagoryInfo = (string)tool.Attribute("CatagoryInfo");
                info.Exec = (string)tool.Attribute("Exec");
                info.IconPath = (string)tool.Attribute("IconPath");
                m_CatagoryList.AddLast(info);
            }
        }

        /// <summary>
        /// Forward is disabled in both modes; Add, Back, Delete and Use are enabled only in
        /// commentary mode.
        /// </summary>
        private void SetToolStipItemsEnableDisable()
        {
            switch (m_CurrentListView)
            {
                case T_CurrentListView.kNone:
                    toolStripAddBut.Enabled = false;
                    toolStripBackBut.Enabled = false;
                    toolStripForwardBut.Enabled = false;
                    toolStripDeleteBut.Enabled = false;
                    toolStripUseBut.Enabled = false;
                    break;
                case T_CurrentListView.kCommentary:
                    toolStripAddBut.Enabled = true;
                    toolStripBackBut.Enabled = true;
                    toolStripForwardBut.Enabled = false;
                    toolStripDeleteBut.Enabled = true;
                    toolStripUseBut.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Leaves commentary mode by rebuilding the category items, then the toolbar state and tile
        /// layout; outside commentary mode it does nothing.
        /// </summary>
        private void toolStripBackBut_Click(object sender, EventArgs e)
        {
            if (m_CurrentListView == T_CurrentListView.kCommentary
        )
            {
                InitListView();
                m_CurrentListView = T_CurrentListView.kNone;
                SetToolStipItemsEnableDisable();
                SetOptionView(T_CurrentListView.kNone);
            }
        }


        private void toolStripAddBut_Click(object sender, EventArgs e)
        {
            CommentaryAddClick();
        }

        private void toolStripUseBut_Click(object sender, EventArgs e)
        {
            CommentaryUseitem();
        }

        /// <summary>
        /// Asks for a folder, lists the .GCOMAFX files in it by name without extension, and copies
        /// the chosen one to Media/commentary/&lt;name&gt;/&lt;name&gt;.GCOMAFX, overwriting any
        /// existing copy. Cancelling either dialog, or choosing nothing, returns before the list is
        /// refreshed.
        /// </summary>
        private void CommentaryAddClick()
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            using (GCOMAFXDialogBox comafxDialog = new GCOMAFXDialogBox())
            {
                if (folderDialog.ShowDialog() != DialogResult.OK || !Directory.Exists(folderDialog.SelectedPath))
                    return;
                String[] files = Directory.GetFiles(folderDialog.SelectedPath, "*.GCOMAFX");
                // Example: Final.GCOMAFX in the chosen folder is listed as Final and copied to
                // <commentary path>Final/Final.GCOMAFX.
                comafxDialog.AddToListItem(files.Select(Path.GetFileNameWithoutExtension).ToArray());
                if (comafxDialog.ShowDialog() != DialogResult.OK || comafxDialog.getSelectedItem() == "")
                    return;
                String name = comafxDialog.getSelectedItem();
                // CreateDirectory does nothing if the folder already exists, so adding the same
                // name again just overwrites the file.
                Directory.CreateDirectory(m_CommentaryPath + name);
                File.Copy(Path.Combine(folderDialog.SelectedPath, name + ".GCOMAFX"), Path.Combine(m_CommentaryPath + name, name + ".GCOMAFX"), true);
            }
            SetListView(T_CurrentListView.kCommentary);
        }

        /// <summary>
        /// Deletes each selected commentary folder and then rebuilds the list. The folder's files
        /// are deleted first because Directory.Delete without the recursive flag requires an empty
        /// directory.
        /// </summary>
        private void CommentaryDelete()
        {
            if (m_CurrentListView == T_CurrentListView.kCommentary
        )
            {
                String path;
                path = System.Environment.CurrentDirectory;
                path = Path.Combine(path, "Media", "commentary") + Path.DirectorySeparatorChar;
                foreach (ListViewItem item in ToolBoxListView.SelectedItems)
                {
                    String currentDirectory = item.Text;
                    if (Directory.Exists(path + currentDirectory))
                    {
                        String[] files = Directory.GetFiles(path + currentDirectory, "*.*");
                        for (int i = 0; i < files.Length; i++)
                        {
                            File.Delete(files[i]);

                        }
                        Directory.Delete(path + currentDirectory);
                    }
                }
                SetListView(T_CurrentListView.kCommentary);

            }
        }

        private void toolStripDeleteBut_Click(object sender, EventArgs e)
        {
            CommentaryDelete();
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
