/*
 * Shows a fixed-size About dialog with the application's product name and version, both read from
 * Application when the form is built, and an OK button that closes it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionayFontGenerator
{
    public class AboutBox : Form
    {
        private IContainer components = null;
        private Label ProductNameLabel;
        private Label VersionLabel;
        private Button OkButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ProductNameLabel = new System.Windows.Forms.Label();
            VersionLabel = new System.Windows.Forms.Label();
            OkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProductNameLabel
            // 
            ProductNameLabel.AutoSize = true;
            ProductNameLabel.Location = new System.Drawing.Point(12, 15);
            ProductNameLabel.Name = "ProductNameLabel";
            ProductNameLabel.Size = new System.Drawing.Size(150, 13);
            ProductNameLabel.TabIndex = 0;
            // 
            // VersionLabel
            // 
            VersionLabel.AutoSize = true;
            VersionLabel.Location = new System.Drawing.Point(12, 38);
            VersionLabel.Name = "VersionLabel";
            VersionLabel.Size = new System.Drawing.Size(60, 13);
            VersionLabel.TabIndex = 1;
            // 
            // OkButton
            // 
            OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            OkButton.Location = new System.Drawing.Point(197, 62);
            OkButton.Name = "OkButton";
            OkButton.Size = new System.Drawing.Size(75, 23);
            OkButton.TabIndex = 2;
            OkButton.Text = "OK";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 97);
            this.Controls.Add(OkButton);
            this.Controls.Add(VersionLabel);
            this.Controls.Add(ProductNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public AboutBox()
        {
            // This call must come first because it creates the labels; setting their Text before
            // it would hit null fields.
            InitializeComponent();
            //name and version of the program, read from the assembly
            ProductNameLabel.Text = Application.ProductName;
            VersionLabel.Text = "Version " + Application.ProductVersion;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult only ends a modal ShowDialog, so this Close also shuts the
            // box when it is shown modelessly.
            Close();
        }
    }
}
