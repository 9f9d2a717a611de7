/*
 * A modal picker that shows a list of names under a prompt and reports which one was chosen. The
 * caller fills the list with AddToListItem, shows the form with ShowDialog, and then reads
 * getSelectedItem. Only the OK button sets DialogResult.OK, so pressing Cancel or closing the
 * window gives the caller a result that is not OK.
 */
using System;
using System.Windows.Forms;

namespace GCLaunch
{
    public class GCOMAFXDialogBox : Form
    {
        private System.Windows.Forms.Label comafxLabel;
        private System.Windows.Forms.ListBox ComafxListBox;
        private System.Windows.Forms.Button ComafxOkBut;
        private System.Windows.Forms.Button ComafxCancelBut;
        private System.ComponentModel.Container components;

        public GCOMAFXDialogBox()
        {
            InitializeComponent();
        }

        public void AddToListItem(string[] items)
        {
            ComafxListBox.Items.AddRange(items);
        }

        /// <summary>
        /// Returns an empty string rather than null when nothing is selected, so callers test for
        /// "".
        /// </summary>
        public string getSelectedItem()
        {
            if (ComafxListBox.SelectedItem == null)
                return "";
            return ComafxListBox.SelectedItem.ToString();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GCOMAFXDialogBox));
            this.comafxLabel = new System.Windows.Forms.Label();
            this.ComafxListBox = new System.Windows.Forms.ListBox();
            this.ComafxOkBut = new System.Windows.Forms.Button();
            this.ComafxCancelBut = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comafxLabel
            // 
            this.comafxLabel.AutoSize = true;
            this.comafxLabel.Location = new System.Drawing.Point(12, 9);
            this.comafxLabel.Name = "comafxLabel";
            this.comafxLabel.Size = new System.Drawing.Size(190, 13);
            this.comafxLabel.TabIndex = 0;
            this.comafxLabel.Text = "Which commentary do you want to add?";
            this.comafxLabel.Click += new System.EventHandler(this.comafxLabel_Click);
            // 
            // ComafxListBox
            // 
            this.ComafxListBox.FormattingEnabled = true;
            this.ComafxListBox.Location = new System.Drawing.Point(12, 30);
            this.ComafxListBox.Name = "ComafxListBox";
            this.ComafxListBox.Size = new System.Drawing.Size(359, 199);
            this.ComafxListBox.TabIndex = 1;
            this.ComafxListBox.SelectedIndexChanged += new System.EventHandler(this.ComafxListBox_SelectedIndexChanged);
            // 
            // ComafxOkBut
            // 
            this.ComafxOkBut.Location = new System.Drawing.Point(215, 238);
            this.ComafxOkBut.Name = "ComafxOkBut";
            this.ComafxOkBut.Size = new System.Drawing.Size(75, 23);
            this.ComafxOkBut.TabIndex = 2;
            this.ComafxOkBut.Text = "OK";
            this.ComafxOkBut.Click += new System.EventHandler(this.ComafxOkBut_Click);
            // 
            // ComafxCancelBut
            // 
            this.ComafxCancelBut.Location = new System.Drawing.Point(296, 238);
            this.ComafxCancelBut.Name = "ComafxCancelBut";
            this.ComafxCancelBut.Size = new System.Drawing.Size(75, 23);
            this.ComafxCancelBut.TabIndex = 3;
            this.ComafxCancelBut.Text = "Cancel";
            this.ComafxCancelBut.Click += new System.EventHandler(this.ComafxCancelBut_Click);
            // 
            // GCOMAFXDialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(383, 273);
            this.Controls.Add(this.comafxLabel);
            this.Controls.Add(this.ComafxListBox);
            this.Controls.Add(this.ComafxOkBut);
            this.Controls.Add(this.ComafxCancelBut);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GCOMAFXDialogBox";
            this.Text = "GCOMAFXDialogBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void comafxLabel_Click(object sender, EventArgs e)
        {

        }

        private void ComafxListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// DialogResult is set before Close so that the caller's ShowDialog returns OK only from
        /// this button.
        /// </summary>
        private void ComafxOkBut_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ComafxCancelBut_Click(object sender, EventArgs e)
        {
            this.Close();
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
