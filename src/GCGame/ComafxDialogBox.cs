using System;
using System.Windows.Forms;

namespace GCLaunch
{
    public class GCOMAFXDialogBox : Form
    {
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.Container components;

        public GCOMAFXDialogBox()
        {
            InitializeComponent();
        }

        public void AddToListItem(string[] items)
        {

        }

        public string getSelectedItem()
        {
            return "";
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GCOMAFXDialogBox));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(82, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Test";
            // 
            // GCOMAFXDialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(383, 273);
            this.Controls.Add(this.label1);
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

        private void ComafxOkBut_Click(object sender, EventArgs e)
        {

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
