/*
 * Builds a small About dialog with an image and a text label; the constructor lays out the
 * controls, then replaces the label text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;           



namespace CPMUtility
{
    public class About : Form
    {
        public About()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this text overwrites the label text assigned
            // there.
            Lab_About.Text = "CPMUtility Version V2.21 \nCopyright 2010 by Example Automation Co., Ltd.\n"
                             + "All rights are reserved.\nWebsit: http://www.example-automation.example/";

        }

        protected override void Dispose(bool disposing)
        {
           if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the image and label are placed, so all changes apply in one
        /// pass at ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources
                = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.Pic_LANNOTRA = new System.Windows.Forms.PictureBox();
            this.Lab_About = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Pic_LANNOTRA
            // 
            this.Pic_LANNOTRA.Image = ((System.Drawing.Image)(resources.GetObject("Pic_LANNOTRA.Image")));
            this.Pic_LANNOTRA.Location = new System.Drawing.Point(3, 3);
            this.Pic_LANNOTRA.Name = "Pic_LANNOTRA";
            this.Pic_LANNOTRA.Size = new System.Drawing.Size(101, 86);
            this.Pic_LANNOTRA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Lab_About
            // 
            this.Lab_About.Location = new System.Drawing.Point(110, 20);
            this.Lab_About.Name = "Lab_About";
            this.Lab_About.Size = new System.Drawing.Size(237, 69);           
            this.Lab_About.Text = "CPMUtility Version 2.00\r\nCopyright 2010 by Example Automation Co., Ltd.\r\n" +
                                  "All rights are reserved.\r\nWebsit: http://www.example-automation.example/";

            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(350, 92);
            this.Controls.Add(this.Lab_About);
            this.Controls.Add(this.Pic_LANNOTRA);
            this.Location = new System.Drawing.Point(100, 100);
            this.Name = "About";          
            this.Text = "About CPMUtility";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox Pic_LANNOTRA;
        private System.Windows.Forms.Label      Lab_About;
        private System.ComponentModel.IContainer    components;
    }
}
