/*
 * Reads a dictionary from an Excel .xls sheet through the ACE OLE DB provider and turns it into
 * two C source files. The first is a dictionary file with an offset table and, per item, an array
 * of character codes. The second is a font file of 12x16 bitmaps drawn with GDI+. Choosing a
 * product in the combo box loads the resource headers, default sheet and column names, output file
 * names, OffsetType and DictStartOffSet that Generate reads; the constructor triggers this once
 * for EXP. After a file is picked, Preview shows the selected ranges in grids and Generate writes
 * both files. The per-language character sets built while writing the dictionary are reused, in
 * the same language and set order, to draw the font, so the codes in the dictionary line up with
 * the bitmaps in the font file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using DictionayFontGenerator.Properties;

namespace DictionayFontGenerator
{
    /// <summary>
    /// Holds the whole tool: designer controls, the product settings chosen in the combo box, the
    /// connection string set when a file is chosen, and the per-language character sets shared by
    /// the dictionary and font phases of Generate.
    /// </summary>
    public class MainForm : Form
    {
        private IContainer components = null;
        private Label DictionaryFileLabel;
        private TextBox DictionaryFileTextBox;
        private Button OpenFileButton;
        private DataGridView EnDataGridView;
        private DataGridView CnDataGridView;
        private DataGridView JpDataGridView;
        private DataGridView KrDataGridView;
        private CheckBox EnCheckBox;
        private CheckBox CnCheckBox;
        private CheckBox JpCheckBox;
        private CheckBox KrCheckBox;
        private Label RowsLabel;
        private TextBox RowBeginTextBox;
        private TextBox RowEndTextBox;
        private Label label1;
        private Label label2;
        private TextBox SheetNameTextBox;
        private TextBox EnColumnTextBox;
        private TextBox CnColumnTextBox;
        private TextBox JpColumnTextBox;
        private TextBox KrColumnTextBox;
        private TextBox LogTextBox;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Button PreviewButton;
        private OpenFileDialog OpenFileDialog;
        private Button GenerateButton;
        private FolderBrowserDialog OutputFolderBrowserDialog;
        private MenuStrip menuStrip;
        public ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private DataGridView IdDataGridView1;
        /// <summary>
        /// The designer leaves this checked and disabled; Preview and Generate always read the ID
        /// column and never consult this box.
        /// </summary>
        private CheckBox IdCheckBox1;
        private Label label11;
        private TextBox IdColumnTextBox;
        private Label label12;
        /// <summary>
        /// Holds EXP, GRX and MDX600; its SelectedIndexChanged handler copies that product's
        /// settings into the fields below.
        /// </summary>
        private ComboBox comboBoxProduct;

        //declaration of undirect variables
        string ConnectString;                               //connect string of Excel
        string EnglishSet;                                  //string set of diferrent char in English dict.
        string ChineseSet;                                  //string set of diferrent char in Chinese dict.
        string JapaneseSet;                                 //string set of diferrent char in Japanese dict.
        string KoreanSet;                                   //string set of diferrent char in Korean dict.
        /// <summary>
        /// Multiplier applied to each item's length when advancing ItemOffset in Generate: 1 for
        /// EXP and GRX, 2 for MDX600.
        /// </summary>
        int OffsetType;
        /// <summary>
        /// Base code for characters above 128: a character's index in its language set (plus the
        /// sizes of earlier sets) is added to this, 128 for EXP and MDX600, 256 for GRX.
        /// </summary>
        int DictStartOffSet;
        /// <summary>
        /// Per-language offset-table headers from the product resources; English's is written
        /// straight to the file, the others are appended to the offset source text.
        /// </summary>
        string EnOffsetHeader;
        string CnOffsetHeader;
        string JpOffsetHeader;
        string KrOffsetHeader;
        /// <summary>
        /// Written around the build-time comment lines at the top of the dictionary file: header 1
        /// before them, header 2 after the ID query.
        /// </summary>
        string DictCodeHeader1;
        string DictCodeHeader2;
        /// <summary>
        /// Written between the offset tables and the item arrays in the dictionary file.
        /// </summary>
        string DictStringHeader;
        string OffsetHeader;
        /// <summary>
        /// Written first in the font file, before the glyph rows.
        /// </summary>
        string FontHeader;
        /// <summary>
        /// Both names begin with a backslash so they can be appended directly to the selected
        /// folder path.
        /// </summary>
        string DictFileName_c;
        string FontFileName;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the explicit Dispose path, not when called with
            // disposing false.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DictionaryFileLabel = new System.Windows.Forms.Label();
            DictionaryFileTextBox = new System.Windows.Forms.TextBox();
            OpenFileButton = new System.Windows.Forms.Button();
            EnDataGridView = new System.Windows.Forms.DataGridView();
            CnDataGridView = new System.Windows.Forms.DataGridView();
            JpDataGridView = new System.Windows.Forms.DataGridView();
            KrDataGridView = new System.Windows.Forms.DataGridView();
            EnCheckBox = new System.Windows.Forms.CheckBox();
            CnCheckBox = new System.Windows.Forms.CheckBox();
            JpCheckBox = new System.Windows.Forms.CheckBox();
            KrCheckBox = new System.Windows.Forms.CheckBox();
            RowsLabel = new System.Windows.Forms.Label();
            RowBeginTextBox = new System.Windows.Forms.TextBox();
            RowEndTextBox = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            SheetNameTextBox = new System.Windows.Forms.TextBox();
            EnColumnTextBox = new System.Windows.Forms.TextBox();
            CnColumnTextBox = new System.Windows.Forms.TextBox();
            JpColumnTextBox = new System.Windows.Forms.TextBox();
            KrColumnTextBox = new System.Windows.Forms.TextBox();
            LogTextBox = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            PreviewButton = new System.Windows.Forms.Button();
            OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            GenerateButton = new System.Windows.Forms.Button();
            OutputFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            menuStrip = new System.Windows.Forms.MenuStrip();
            helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            IdDataGridView1 = new System.Windows.Forms.DataGridView();
            IdCheckBox1 = new System.Windows.Forms.CheckBox();
            label11 = new System.Windows.Forms.Label();
            IdColumnTextBox = new System.Windows.Forms.TextBox();
            label12 = new System.Windows.Forms.Label();
            comboBoxProduct = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(EnDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(CnDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(JpDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(KrDataGridView)).BeginInit();
            menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(IdDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // DictionaryFileLabel
            // 
            DictionaryFileLabel.AutoSize = true;
            DictionaryFileLabel.Location = new System.Drawing.Point(13, 38);
            DictionaryFileLabel.Name = "DictionaryFileLabel";
            DictionaryFileLabel.Size = new System.Drawing.Size(76, 13);
            DictionaryFileLabel.TabIndex = 0;
            DictionaryFileLabel.Text = "Dictionary File:";
            // 
            // DictionaryFileTextBox
            // 
            DictionaryFileTextBox.Enabled = false;
            DictionaryFileTextBox.Location = new System.Drawing.Point(95, 35);
            DictionaryFileTextBox.Name = "DictionaryFileTextBox";
            DictionaryFileTextBox.Size = new System.Drawing.Size(264, 20);
            DictionaryFileTextBox.TabIndex = 1;
            // 
            // OpenFileButton
            // 
            OpenFileButton.Location = new System.Drawing.Point(365, 33);
            OpenFileButton.Name = "OpenFileButton";
            OpenFileButton.Size = new System.Drawing.Size(50, 23);
            OpenFileButton.TabIndex = 2;
            OpenFileButton.Text = "Open";
            OpenFileButton.UseVisualStyleBackColor = true;
            OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // EnDataGridView
            // 
            EnDataGridView.AllowUserToAddRows = false;
            EnDataGridView.AllowUserToDeleteRows = false;
            EnDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            EnDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            EnDataGridView.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            EnDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            EnDataGridView.EnableHeadersVisualStyles = false;
            EnDataGridView.Location = new System.Drawing.Point(195, 95);
            EnDataGridView.Name = "EnDataGridView";
            EnDataGridView.ReadOnly = true;
            EnDataGridView.RowHeadersVisible = false;
            EnDataGridView.RowHeadersWidth = 20;
            EnDataGridView.Size = new System.Drawing.Size(184, 339);
            EnDataGridView.TabIndex = 3;
            // 
            // CnDataGridView
            // 
            CnDataGridView.AllowUserToAddRows = false;
            CnDataGridView.AllowUserToDeleteRows = false;
            CnDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            CnDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CnDataGridView.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            CnDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            CnDataGridView.Location = new System.Drawing.Point(385, 95);
            CnDataGridView.Name = "CnDataGridView";
            CnDataGridView.ReadOnly = true;
            CnDataGridView.RowHeadersVisible = false;
            CnDataGridView.Size = new System.Drawing.Size(184, 339);
            CnDataGridView.TabIndex = 4;
            // 
            // JpDataGridView
            // 
            JpDataGridView.AllowUserToAddRows = false;
            JpDataGridView.AllowUserToDeleteRows = false;
            JpDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            JpDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            JpDataGridView.ColumnHeadersVisible = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS PGothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            JpDataGridView.DefaultCellStyle = dataGridViewCellStyle3;
            JpDataGridView.Location = new System.Drawing.Point(574, 95);
            JpDataGridView.Name = "JpDataGridView";
            JpDataGridView.ReadOnly = true;
            JpDataGridView.RowHeadersVisible = false;
            JpDataGridView.Size = new System.Drawing.Size(184, 339);
            JpDataGridView.TabIndex = 5;
            // 
            // KrDataGridView
            // 
            KrDataGridView.AllowUserToAddRows = false;
            KrDataGridView.AllowUserToDeleteRows = false;
            KrDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            KrDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            KrDataGridView.ColumnHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Dotum", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            KrDataGridView.DefaultCellStyle = dataGridViewCellStyle4;
            KrDataGridView.Location = new System.Drawing.Point(764, 95);
            KrDataGridView.Name = "KrDataGridView";
            KrDataGridView.ReadOnly = true;
            KrDataGridView.RowHeadersVisible = false;
            KrDataGridView.Size = new System.Drawing.Size(184, 339);
            KrDataGridView.TabIndex = 6;
            // 
            // EnCheckBox
            // 
            EnCheckBox.AutoSize = true;
            EnCheckBox.Checked = true;
            EnCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            EnCheckBox.Location = new System.Drawing.Point(328, 74);
            EnCheckBox.Name = "EnCheckBox";
            EnCheckBox.Size = new System.Drawing.Size(15, 14);
            EnCheckBox.TabIndex = 7;
            EnCheckBox.UseVisualStyleBackColor = true;
            // 
            // CnCheckBox
            // 
            CnCheckBox.AutoSize = true;
            CnCheckBox.Checked = true;
            CnCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            CnCheckBox.Location = new System.Drawing.Point(518, 72);
            CnCheckBox.Name = "CnCheckBox";
            CnCheckBox.Size = new System.Drawing.Size(15, 14);
            CnCheckBox.TabIndex = 8;
            CnCheckBox.UseVisualStyleBackColor = true;
            // 
            // JpCheckBox
            // 
            JpCheckBox.AutoSize = true;
            JpCheckBox.Checked = true;
            JpCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            JpCheckBox.Location = new System.Drawing.Point(707, 74);
            JpCheckBox.Name = "JpCheckBox";
            JpCheckBox.Size = new System.Drawing.Size(15, 14);
            JpCheckBox.TabIndex = 9;
            JpCheckBox.UseVisualStyleBackColor = true;
            // 
            // KrCheckBox
            // 
            KrCheckBox.AutoSize = true;
            KrCheckBox.Checked = true;
            KrCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            KrCheckBox.Location = new System.Drawing.Point(897, 73);
            KrCheckBox.Name = "KrCheckBox";
            KrCheckBox.Size = new System.Drawing.Size(15, 14);
            KrCheckBox.TabIndex = 10;
            KrCheckBox.UseVisualStyleBackColor = true;
            // 
            // RowsLabel
            // 
            RowsLabel.AutoSize = true;
            RowsLabel.Location = new System.Drawing.Point(673, 38);
            RowsLabel.Name = "RowsLabel";
            RowsLabel.Size = new System.Drawing.Size(37, 13);
            RowsLabel.TabIndex = 11;
            RowsLabel.Text = "Rows:";
            // 
            // RowBeginTextBox
            // 
            RowBeginTextBox.Location = new System.Drawing.Point(717, 36);
            RowBeginTextBox.Name = "RowBeginTextBox";
            RowBeginTextBox.Size = new System.Drawing.Size(28, 20);
            RowBeginTextBox.TabIndex = 12;
            RowBeginTextBox.Text = "4";
            // 
            // RowEndTextBox
            // 
            RowEndTextBox.Location = new System.Drawing.Point(774, 36);
            RowEndTextBox.Name = "RowEndTextBox";
            RowEndTextBox.Size = new System.Drawing.Size(28, 20);
            RowEndTextBox.TabIndex = 12;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(752, 38);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(20, 13);
            label1.TabIndex = 13;
            label1.Text = "To";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(536, 38);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(69, 13);
            label2.TabIndex = 14;
            label2.Text = "Sheet Name:";
            // 
            // SheetNameTextBox
            // 
            SheetNameTextBox.Location = new System.Drawing.Point(612, 36);
            SheetNameTextBox.Name = "SheetNameTextBox";
            SheetNameTextBox.Size = new System.Drawing.Size(55, 20);
            SheetNameTextBox.TabIndex = 15;
            // 
            // EnColumnTextBox
            // 
            EnColumnTextBox.Location = new System.Drawing.Point(349, 68);
            EnColumnTextBox.Name = "EnColumnTextBox";
            EnColumnTextBox.Size = new System.Drawing.Size(30, 20);
            EnColumnTextBox.TabIndex = 16;
            // 
            // CnColumnTextBox
            // 
            CnColumnTextBox.Location = new System.Drawing.Point(539, 66);
            CnColumnTextBox.Name = "CnColumnTextBox";
            CnColumnTextBox.Size = new System.Drawing.Size(30, 20);
            CnColumnTextBox.TabIndex = 17;
            // 
            // JpColumnTextBox
            // 
            JpColumnTextBox.Location = new System.Drawing.Point(728, 68);
            JpColumnTextBox.Name = "JpColumnTextBox";
            JpColumnTextBox.Size = new System.Drawing.Size(30, 20);
            JpColumnTextBox.TabIndex = 18;
            // 
            // KrColumnTextBox
            // 
            KrColumnTextBox.Location = new System.Drawing.Point(918, 67);
            KrColumnTextBox.Name = "KrColumnTextBox";
            KrColumnTextBox.Size = new System.Drawing.Size(30, 20);
            KrColumnTextBox.TabIndex = 19;
            // 
            // LogTextBox
            // 
            LogTextBox.BackColor = System.Drawing.SystemColors.Window;
            LogTextBox.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            LogTextBox.Location = new System.Drawing.Point(5, 440);
            LogTextBox.MaxLength = 0;
            LogTextBox.Multiline = true;
            LogTextBox.Name = "LogTextBox";
            LogTextBox.ReadOnly = true;
            LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            LogTextBox.Size = new System.Drawing.Size(936, 165);
            LogTextBox.TabIndex = 20;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(274, 75);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(41, 13);
            label3.TabIndex = 21;
            label3.Text = "English";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(464, 73);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(45, 13);
            label4.TabIndex = 22;
            label4.Text = "Chinese";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(653, 75);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(53, 13);
            label5.TabIndex = 23;
            label5.Text = "Japanese";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(852, 74);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(41, 13);
            label6.TabIndex = 24;
            label6.Text = "Korean";
            // 
            // PreviewButton
            // 
            PreviewButton.Enabled = false;
            PreviewButton.Location = new System.Drawing.Point(808, 34);
            PreviewButton.Name = "PreviewButton";
            PreviewButton.Size = new System.Drawing.Size(62, 23);
            PreviewButton.TabIndex = 25;
            PreviewButton.Text = "Preview";
            PreviewButton.UseVisualStyleBackColor = true;
            PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // OpenFileDialog
            // 
            OpenFileDialog.DefaultExt = "xls";
            OpenFileDialog.FileName = "openFileDialog";
            OpenFileDialog.Filter = "Excel File|*.xls";
            OpenFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.OpenFileDialog_FileOk);
            // 
            // GenerateButton
            // 
            GenerateButton.Enabled = false;
            GenerateButton.Location = new System.Drawing.Point(876, 34);
            GenerateButton.Name = "GenerateButton";
            GenerateButton.Size = new System.Drawing.Size(75, 23);
            GenerateButton.TabIndex = 26;
            GenerateButton.Text = "Generate";
            GenerateButton.UseVisualStyleBackColor = true;
            GenerateButton.Click += new System.EventHandler(this.GenerateButton_Click);
            // 
            // menuStrip
            // 
            menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            helpToolStripMenuItem});
            menuStrip.Location = new System.Drawing.Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new System.Drawing.Size(953, 24);
            menuStrip.TabIndex = 27;
            menuStrip.Text = "menuStrip1";
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            aboutToolStripMenuItem});
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            aboutToolStripMenuItem.Text = "About";
            aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(222, 74);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(45, 13);
            label7.TabIndex = 11;
            label7.Text = "Column:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(413, 72);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(45, 13);
            label8.TabIndex = 11;
            label8.Text = "Column:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(602, 74);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(45, 13);
            label9.TabIndex = 11;
            label9.Text = "Column:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(795, 73);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(45, 13);
            label10.TabIndex = 11;
            label10.Text = "Column:";
            // 
            // IdDataGridView1
            // 
            IdDataGridView1.AllowUserToAddRows = false;
            IdDataGridView1.AllowUserToDeleteRows = false;
            IdDataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            IdDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            IdDataGridView1.ColumnHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            IdDataGridView1.DefaultCellStyle = dataGridViewCellStyle5;
            IdDataGridView1.EnableHeadersVisualStyles = false;
            IdDataGridView1.Location = new System.Drawing.Point(5, 95);
            IdDataGridView1.Name = "IdDataGridView1";
            IdDataGridView1.ReadOnly = true;
            IdDataGridView1.RowHeadersVisible = false;
            IdDataGridView1.RowHeadersWidth = 20;
            IdDataGridView1.Size = new System.Drawing.Size(184, 339);
            IdDataGridView1.TabIndex = 3;
            // 
            // IdCheckBox1
            // 
            IdCheckBox1.AutoSize = true;
            IdCheckBox1.Checked = true;
            IdCheckBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            IdCheckBox1.Enabled = false;
            IdCheckBox1.Location = new System.Drawing.Point(138, 75);
            IdCheckBox1.Name = "IdCheckBox1";
            IdCheckBox1.Size = new System.Drawing.Size(15, 14);
            IdCheckBox1.TabIndex = 7;
            IdCheckBox1.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(32, 75);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(45, 13);
            label11.TabIndex = 11;
            label11.Text = "Column:";
            // 
            // IdColumnTextBox
            // 
            IdColumnTextBox.Location = new System.Drawing.Point(159, 69);
            IdColumnTextBox.Name = "IdColumnTextBox";
            IdColumnTextBox.Size = new System.Drawing.Size(30, 20);
            IdColumnTextBox.TabIndex = 16;
            IdColumnTextBox.Text = "A";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(84, 76);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(16, 13);
            label12.TabIndex = 21;
            label12.Text = "Id";
            // 
            // comboBoxProduct
            // 
            comboBoxProduct.FormattingEnabled = true;
            comboBoxProduct.Location = new System.Drawing.Point(421, 34);
            comboBoxProduct.Name = "comboBoxProduct";
            comboBoxProduct.Size = new System.Drawing.Size(109, 21);
            comboBoxProduct.TabIndex = 28;
            comboBoxProduct.SelectedIndexChanged += new System.EventHandler(this.comboBoxProduct_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(953, 610);
            this.Controls.Add(comboBoxProduct);
            this.Controls.Add(GenerateButton);
            this.Controls.Add(PreviewButton);
            this.Controls.Add(label6);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(label12);
            this.Controls.Add(label3);
            this.Controls.Add(LogTextBox);
            this.Controls.Add(KrColumnTextBox);
            this.Controls.Add(JpColumnTextBox);
            this.Controls.Add(CnColumnTextBox);
            this.Controls.Add(IdColumnTextBox);
            this.Controls.Add(EnColumnTextBox);
            this.Controls.Add(SheetNameTextBox);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(RowEndTextBox);
            this.Controls.Add(RowBeginTextBox);
            this.Controls.Add(label10);
            this.Controls.Add(label9);
            this.Controls.Add(label11);
            this.Controls.Add(label8);
            this.Controls.Add(label7);
            this.Controls.Add(RowsLabel);
            this.Controls.Add(KrCheckBox);
            this.Controls.Add(JpCheckBox);
            this.Controls.Add(IdCheckBox1);
            this.Controls.Add(CnCheckBox);
            this.Controls.Add(EnCheckBox);
            this.Controls.Add(KrDataGridView);
            this.Controls.Add(JpDataGridView);
            this.Controls.Add(CnDataGridView);
            this.Controls.Add(IdDataGridView1);
            this.Controls.Add(EnDataGridView);
            this.Controls.Add(OpenFileButton);
            this.Controls.Add(DictionaryFileTextBox);
            this.Controls.Add(DictionaryFileLabel);
            this.Controls.Add(menuStrip);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = menuStrip;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Dictionary and Font Generator";
            ((System.ComponentModel.ISupportInitialize)(EnDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(CnDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(JpDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(KrDataGridView)).EndInit();
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(IdDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Builds the controls, fills the product list and selects EXP so every product-dependent
        /// field holds a value before the user can press Generate.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();            
            comboBoxProduct.Items.Add("EXP");
            comboBoxProduct.Items.Add("GRX");
            comboBoxProduct.Items.Add("MDX600");
            // Setting SelectedItem moves SelectedIndex from -1 to 0, which raises
            // comboBoxProduct_SelectedIndexChanged and loads the EXP headers, columns, file names
            // and offsets.
            comboBoxProduct.SelectedItem = "EXP";
            // Same value the EXP branch of the selection handler assigns.
            OffsetType = 1;          
        }

        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            // The dialog's FileOk handler does the work once the user confirms a file; cancelling
            // leaves the current state unchanged.
            OpenFileDialog.ShowDialog();
        }

        /// <summary>
        /// Appends one "Item: Info" line to the read-only log and moves the caret to the end so the
        /// newest line is scrolled into view.
        /// </summary>
        private void Log(string Item, string Info)
        {
            // The whole text is rebuilt on each call, so the log only grows for the lifetime of
            // the form.
            LogTextBox.Text = LogTextBox.Text + Item + ": " + Info + "\r\n";
            LogTextBox.SelectionStart = LogTextBox.TextLength;
            LogTextBox.ScrollToCaret();
        }

        /// <summary>
        /// Runs only when the user accepts a file in the dialog; it prepares the connection string
        /// that Preview and Generate both use.
        /// </summary>
        private void OpenFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // HDR=NO makes the provider treat the first row of each queried range as data, so
            // every read takes column 0 of each returned row as the cell value.
            ConnectString = 
                @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + 
                OpenFileDialog.FileName +
                ";Extended Properties=\"Excel 12.0;HDR=NO;\"";

            // Shows just the part after the last backslash; the full path goes to the log.
            DictionaryFileTextBox.Text = OpenFileDialog.FileName.Substring(OpenFileDialog.FileName.LastIndexOf('\\') + 1);
            Log("File name", OpenFileDialog.FileName);
            Log("Connect String", ConnectString);
            OpenFileButton.Enabled = true;
            // Preview and Generate start disabled in the designer and become usable only here,
            // once ConnectString has been set.
            PreviewButton.Enabled = true;
            GenerateButton.Enabled = true;
        }

        /// <summary>
        /// Queries the ID column and each checked language column over the same row range and binds
        /// each result to its grid; unchecked languages have their grid cleared.
        /// </summary>
        private void PreviewButton_Click(object sender, EventArgs e)
        {
            try
            {
                string query;

                //IDs
                query = 
                    "Select * FROM [" +                                 // SQL example:
                    SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                    "$" +
                    IdColumnTextBox.Text +
                    RowBeginTextBox.Text +
                    ":" +
                    IdColumnTextBox.Text +
                    RowEndTextBox.Text +
                    "]";

                // The logged query shows the exact range sent to the provider, e.g. sheet
                // "string", column F, rows 4 to 345 gives [string$F4:F345].
                Log("IdSelectCommand", query);
                // An adapter built from a connection string opens and closes its own connection
                // during Fill.
                OleDbDataAdapter ida = new OleDbDataAdapter(query, ConnectString);

                DataTable Id = new DataTable("Id");
                ida.Fill(Id);
                // The ID grid is always refreshed, whatever the check boxes say.
                IdDataGridView1.DataSource = Id.DefaultView;


                //English
                if (EnCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        EnColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        EnColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";
                    Log("EnSelectCommand", query);

                    OleDbDataAdapter da = new OleDbDataAdapter(query, ConnectString);
                    DataTable En = new DataTable("En");
                    da.Fill(En);
                    EnDataGridView.DataSource = En.DefaultView;
                }
                else
                {
                    // Clearing the binding empties the grid so it no longer shows data from an
                    // earlier preview.
                    EnDataGridView.DataSource = null;
                }

                //Chinese
                if (CnCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        CnColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        CnColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";
                    Log("CnSelectCommand", query);

                    OleDbDataAdapter da = new OleDbDataAdapter(query, ConnectString);
                    DataTable Cn = new DataTable("Cn");
                    da.Fill(Cn);
                    CnDataGridView.DataSource = Cn.DefaultView;
                }
                else
                {
                    CnDataGridView.DataSource = null;
                }

                //Japanese
                if (JpCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        JpColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        JpColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";
                    Log("JpSelectCommand", query);

                    OleDbDataAdapter da = new OleDbDataAdapter(query, ConnectString);
                    DataTable Jp = new DataTable("Jp");
                    da.Fill(Jp);
                    JpDataGridView.DataSource = Jp.DefaultView;
                }
                else
                {
                    JpDataGridView.DataSource = null;
                }

                //Korean
                if (KrCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        KrColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        KrColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";
                    Log("KrSelectCommand", query);

                    OleDbDataAdapter da = new OleDbDataAdapter(query, ConnectString);
                    DataTable Kr = new DataTable("Kr");
                    da.Fill(Kr);
                    KrDataGridView.DataSource = Kr.DefaultView;
                }
                else
                {
                    KrDataGridView.DataSource = null;
                }
             }
             catch (Exception ex)
             {
                 // Any provider or query failure, such as a wrong sheet name or an empty row
                 // bound, is shown in full and stops the remaining grids from being refreshed.
                 MessageBox.Show(ex.ToString());
             }
        }                      


        /// <summary>
        /// Returns the distinct characters with code above 128 in first-appearance order, e.g.
        /// "aé中é" gives "é中". A character's index in this string is the basis of its dictionary
        /// code and the position of its bitmap in the font file.
        /// </summary>
        private string AbstractNotASCIISet(char[] OrgChars)
        {
            string DifferentChars = "";
            for (int i = 0; i < OrgChars.Length; i++)
            {
                // Codes up to and including 128 are skipped here and are written as their own
                // value by Generate; IndexOf keeps each character only once.
                if (OrgChars[i] > 128 && DifferentChars.IndexOf(OrgChars[i]) == -1)
                {
                    DifferentChars += OrgChars[i];
                }
            }
            return DifferentChars;
        }

        /// <summary>
        /// Asks for an output folder, then writes the dictionary file and the font file in that
        /// order; the font phase relies on the character sets and checkbox state used by the
        /// dictionary phase.
        /// </summary>
        private void GenerateButton_Click(object sender, EventArgs e)
        {            
            StreamWriter OutDictFile = null;
            StreamWriter OutFontFile = null;
            
            string OffsetsSource = "";          //the source string of the dictionary pointers table
            string ItemsSource = "";            //the items sequence in dictionary
            // Grows by item length times OffsetType, e.g. with OffsetType 2 an item "Hi" (3
            // characters counting its trailing '\r') moves the next offset by 6.
            int ItemOffset = 0;                 //the memory address offset in double byte width
            int TotalChars = 0;                 //the total char count not include ASCII char in all D. strings;

            try
            {
                #region Input Check

                //Select Save Path
                OutputFolderBrowserDialog.Description = "Select the folder where the source code output.";
                // The dialog's result is not checked; only an empty SelectedPath stops generation,
                // so a cancel after an earlier selection reuses that earlier folder.
                OutputFolderBrowserDialog.ShowDialog();
                if (OutputFolderBrowserDialog.SelectedPath == "")
                {
                    return;
                }
                Log("Output Folder", OutputFolderBrowserDialog.SelectedPath);
#endregion
                #region Write OutDictFile

                // DictFileName_c begins with a backslash, so this forms a path inside the chosen
                // folder; an existing file of that name is overwritten.
                OutDictFile = new StreamWriter(OutputFolderBrowserDialog.SelectedPath + DictFileName_c);

                // Header 1, the two build-info comment lines, then header 2 must come in this
                // order, before any offset-table text.
                OutDictFile.Write(DictCodeHeader1);
                OutDictFile.WriteLine("// Build Time: " + DateTime.Now.ToString());
                OutDictFile.WriteLine("// Built By:   " + Application.ProductName + "  V " + Application.ProductVersion);

                string query;
                //IDs
                query = 
                    "Select * FROM [" +                                 // SQL example:
                    SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                    "$" +
                    IdColumnTextBox.Text +
                    RowBeginTextBox.Text +
                    ":" +
                    IdColumnTextBox.Text +
                    RowEndTextBox.Text +
                    "]";

                // IDs are read first because every language loop labels item n with Ids[n].
                OleDbConnection connIds = new OleDbConnection(ConnectString);
                connIds.Open();
                OleDbCommand commandIds = new OleDbCommand(query, connIds);
                OleDbDataReader readerIds = commandIds.ExecuteReader();

                string stringIds = "";

                while (readerIds.Read())
                {
                    // Each ID is followed by a backtick, so the split below gives one entry per
                    // row plus an empty last entry; an ID containing a backtick would shift every
                    // later label.
                    stringIds += readerIds.GetValue(0).ToString() + @"`";
                }
                // Ids[n] is indexed by item number in each language loop, so the ID range must
                // return at least as many rows as each language range or an
                // IndexOutOfRangeException ends generation.
                string[] Ids = stringIds.Split('`');
                OutDictFile.Write(DictCodeHeader2);

                //English
                if (EnCheckBox.Checked)
                {
                    // English writes its offset header straight to the file, ahead of the offset
                    // source that the other languages append their headers to.
                    OutDictFile.Write(EnOffsetHeader);

                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        EnColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        EnColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";

                    OleDbConnection conn = new OleDbConnection(ConnectString);
                    conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);
                    OleDbDataReader reader = command.ExecuteReader();

                    string stringEn = "";
                    
                    //gather every item of English dictionary.
                    while (reader.Read())
                    {
                        // Each cell becomes one CRLF-terminated line; an empty cell reads as
                        // DBNull, whose ToString is empty, so it still becomes one item.
                        stringEn += reader.GetValue(0).ToString() + "\r\n";
                    }

                    //abstract the characters not in ascii code zone 
                    this.EnglishSet = AbstractNotASCIISet(stringEn.ToCharArray());

                    Log("English Abstracted characters", EnglishSet);

                    // Splitting on '\n' leaves each item ending in '\r', e.g. "Hi\r\n" gives
                    // ["Hi\r", ""]; a cell holding its own line feed would become two items.
                    string[] EnItems = stringEn.Split('\n');

                    ItemsSource += "\r\n\r\n\r\n\t/*********** AP English ***********/\r\n\r\n";
                    // Length - 1 skips the empty entry after the last line feed.
                    for (int n = 0; n < EnItems.Length -1; n++)
                    {
                        char[] EnChars = EnItems[n].ToCharArray();

                        //write disctionary pointers table                      
                        OffsetsSource += "\t" + ItemOffset + ", //" + Ids[n] + "\r\n";

                        //write description string
                        ItemsSource += "\r\n\t// " + ItemOffset + "  " + Ids[n] + "\r\n\t";
                        // Length - 1 drops the trailing '\r', so an item of length L emits L - 1
                        // codes plus the 0 terminator: L values, matching the ItemOffset step.
                        for (int m = 0; m < EnChars.Length - 1; m++)
                        {
                            // Any code up to 128 is written as its own value.
                            if (EnChars[m] <= 128)
                            {
                                ItemsSource += (Convert.ToInt16(EnChars[m])).ToString();
                            }
                            else
                            {
                                // English is processed first, so TotalChars is still 0 and its
                                // codes are the set index plus DictStartOffSet, e.g. index 2 with
                                // EXP gives 130.
                                ItemsSource += (Convert.ToInt16(EnglishSet.IndexOf(EnChars[m]) + DictStartOffSet)).ToString();
                            }
                            ItemsSource += ", ";
                        }
                        // Every item array ends with a 0, which is why the item's '\r' is counted
                        // in its length even though it is not written.
                        ItemsSource += " 0, // AP En";

                        //next sentence start address
                        ItemOffset += EnItems[n].Length * OffsetType; 
                    }                    
                    // Closes the English offset table; each language emits its own table.
                    OffsetsSource += "};\r\n";
                    // Later languages add this total so their codes follow on after the English
                    // set without overlap.
                    TotalChars += EnglishSet.Length;
                }

                //Chinese
                if (CnCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        CnColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        CnColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";

                    OleDbConnection conn = new OleDbConnection(ConnectString);
                    conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);
                    OleDbDataReader reader = command.ExecuteReader();

                    string stringCn = "";

                    //gather every item of Chinese dictionary.
                    while (reader.Read())
                    {
                        // Same gathering as English: one CRLF-terminated line per cell, empty
                        // cells giving empty items.
                        stringCn += reader.GetValue(0).ToString() + "\r\n";
                    }
                                
                    // Add OffsetTable Words Data                    
                    OffsetsSource += CnOffsetHeader;
                    //abstract the characters not in ascii code zone 

                    this.ChineseSet = AbstractNotASCIISet(stringCn.ToCharArray());
                    Log("Chinese Abstracted characters", ChineseSet);

                    // ItemOffset is not reset, so Chinese offsets continue from where English
                    // ended.
                    string[] CnItems = stringCn.Split('\n');
                    ItemsSource += "\r\n\t/*********** Chinese ***********/\r\n";
                    for (int n = 0; n < CnItems.Length -1; n++)
                    {
                        char[] chars = CnItems[n].ToCharArray();

                        //write disctionary pointers table                         
                        OffsetsSource += "\t" + ItemOffset + ", //" + Ids[n] + "\r\n";

                        //write description string
                        ItemsSource += "\r\n\t// " + ItemOffset + "  " + Ids[n] + "\r\n\t";
                        for (int m = 0; m < chars.Length - 1; m++)
                        {
                            if (chars[m] <= 128)
                            {
                                ItemsSource += (Convert.ToInt16(chars[m])).ToString();
                            }
                            else
                            {
                                // Code is set index plus the sizes of earlier sets plus the base,
                                // e.g. English set 3 characters, Chinese index 5, EXP base 128: 5
                                // + 3 + 128 = 136. Values above 32767 make Convert.ToInt16 throw,
                                // ending generation through the catch.
                                ItemsSource += (Convert.ToInt16(ChineseSet.IndexOf(chars[m]) + TotalChars + DictStartOffSet)).ToString();
                            }
                            ItemsSource += ", ";
                        }
                        ItemsSource += " 0, // Cn";
                        ItemOffset += CnItems[n].Length * OffsetType;
                    }
                    OffsetsSource += "};\r\n";
                    // Running total now covers English and Chinese when both are checked; an
                    // unchecked language adds nothing, so later codes close the gap.
                    TotalChars += ChineseSet.Length;
                }

                //Japanese
                if (JpCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        JpColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        JpColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";

                    OleDbConnection conn = new OleDbConnection(ConnectString);
                    conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);
                    OleDbDataReader reader = command.ExecuteReader();

                    string stringJp = "";

                    //gather every item of Japanese dictionary.
                    while (reader.Read())
                    {
                        // One CRLF-terminated line per cell, as for the other languages.
                        stringJp += reader.GetValue(0).ToString() + "\r\n";
                    }
                    
                    // Add OffsetTable Japanese data to Output string
                    OffsetsSource += JpOffsetHeader;
                    //abstract the characters not in ascii code zone 

                    this.JapaneseSet = AbstractNotASCIISet(stringJp.ToCharArray());
                    Log("Japanese Abstracted characters", JapaneseSet);

                    string[] JpItems = stringJp.Split('\n');

                    ItemsSource += "\r\n\r\n\r\n\t/*********** Japanese ***********/\r\n\r\n" ;
                    for (int n = 0; n < JpItems.Length -1; n++)
                    {
                        char[] chars = JpItems[n].ToCharArray();

                        //write disctionary pointers table                         
                        OffsetsSource += "\t" + ItemOffset + ", //" + Ids[n] + "\r\n";

                        //write description string
                        ItemsSource += "\r\n\t// " + ItemOffset + "  " + Ids[n] + "\r\n\t";
                        for (int m = 0; m < chars.Length - 1; m++)
                        {
                            if (chars[m] <= 128)
                            {
                                ItemsSource += (Convert.ToInt16(chars[m])).ToString();
                            }
                            else
                            {
                                // Japanese codes start after all English and Chinese set
                                // characters that were generated, e.g. sets of 3 and 40 with base
                                // 128 put index 0 at 171.
                                ItemsSource += (Convert.ToInt16(JapaneseSet.IndexOf(chars[m]) + TotalChars + DictStartOffSet)).ToString();
                            }
                            ItemsSource += ", ";
                        }
                        ItemsSource += " 0, // Jp";
                        ItemOffset += JpItems[n].Length * OffsetType;
                    }
                    OffsetsSource += "};\r\n";
                    // Korean reads this total next; its codes follow every earlier set.
                    TotalChars += JapaneseSet.Length;
                }

                //Korean
                if (KrCheckBox.Checked)
                {
                    query =
                        "Select * FROM [" +                                 // SQL example:
                        SheetNameTextBox.Text +                             // Select * from [string$F4:F345]
                        "$" +
                        KrColumnTextBox.Text +
                        RowBeginTextBox.Text +
                        ":" +
                        KrColumnTextBox.Text +
                        RowEndTextBox.Text +
                        "]";

                    OleDbConnection conn = new OleDbConnection(ConnectString);
                    conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);

                    OleDbDataReader reader = command.ExecuteReader();

                    string stringKr = "";
                    
                    //gather every item of Korean dictionary.

                    while (reader.Read())
                    {                                        
                        // One CRLF-terminated line per cell, as for the other languages.
                        stringKr += reader.GetValue(0).ToString() + "\r\n";
                    }

                    
                    // Add OffsetTable Korean data to Output string
                    OffsetsSource += KrOffsetHeader;
                    //abstract the characters not in ascii code zone 

                    this.KoreanSet = AbstractNotASCIISet(stringKr.ToCharArray());
                    Log("Korean Abstracted characters", KoreanSet);

                    string[] KrItems = stringKr.Split('\n');

                    ItemsSource += "\r\n\r\n\r\n\t/*********** Korean ***********/\r\n\r\n";
                    for (int n = 0; n < KrItems.Length -1; n++)
                    {
                        char[] chars = KrItems[n].ToCharArray();

                        //write disctionary pointers table                         
                        OffsetsSource += "\t" + ItemOffset + ", //" + Ids[n] + "\r\n";

                        //write description string
                        ItemsSource += "\r\n\t// " +ItemOffset + "  " + Ids[n] + "\r\n\t";
                        for (int m = 0; m < chars.Length - 1; m++)
                        {
                            if (chars[m] <= 128)
                            {
                                ItemsSource += (Convert.ToInt16(chars[m])).ToString();
                            }
                            else
                            {
                                // Korean codes are offset by the total of every earlier generated
                                // set plus the base.
                                ItemsSource += (Convert.ToInt16(KoreanSet.IndexOf(chars[m]) + TotalChars + DictStartOffSet)).ToString();
                            }
                            ItemsSource += ", ";
                        }
                        ItemsSource += " 0, //Kr";
                        ItemOffset += KrItems[n].Length * OffsetType;
                    }
                    // TotalChars is not updated here because Korean is the last language and
                    // nothing reads the total afterwards.
                    OffsetsSource += "};\r\n";
                }
                // Everything built above is written only now: offset tables, the string header,
                // the item arrays, then the closing brace and a trailing zero array.
                OutDictFile.Write(OffsetsSource);
                OutDictFile.Write(DictStringHeader);
                OutDictFile.Write(ItemsSource);
                OutDictFile.Write("\r\n};\r\n\r\n");
                OutDictFile.Write("// Add termination character. Otherwise the last string will be incorrect\r\n");
                OutDictFile.Write("CHAR TerminationChar1[] = {0};\r\n\r\n");

                // Closes the dictionary file before the font file is opened; the finally block's
                // Dispose is harmless after Close.
                OutDictFile.Close();
                #endregion

                #region Write OutFontFile
                // Same folder and same overwrite rule as the dictionary file.
                OutFontFile = new StreamWriter(OutputFolderBrowserDialog.SelectedPath + FontFileName);

                OutFontFile.Write(FontHeader);

                //Font12x16
                Bitmap FontChar12x16 = new Bitmap(12, 16);
                // One 12x16 bitmap and its Graphics are reused for every glyph, cleared before
                // each character is drawn.
                Graphics CharG12x16 = Graphics.FromImage(FontChar12x16);
                SolidBrush mysolidbr = new SolidBrush(Color.Black);

                // Sum of all set sizes drawn, logged at the end as a check against the dictionary
                // codes.
                int TotalChars12x16 = 0;
                //English                
                if (EnCheckBox.Checked)
                {
                    OutFontFile.Write("\r\n//English characters font\r\n");
                    // A blank 24-byte glyph written ahead of the English bitmaps; the Chinese
                    // block writes it instead when English is unchecked.
                    OutFontFile.Write("0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,\r\n");

                    // Font size is in points, the Font constructor's default unit.
                    Font _12x16font = new Font("MS Gothic", 9, FontStyle.Regular);
                    Log("English 12x16 characters count", this.EnglishSet.Length.ToString());
                    TotalChars12x16 += this.EnglishSet.Length;

                    // Glyphs are drawn in set order, so the i-th bitmap belongs to the character
                    // whose dictionary code uses index i.
                    char[] drawString = this.EnglishSet.ToCharArray();
                    //draw every full character and output its bit map code
                    for (int i = 0; i < drawString.Length; i++)
                    {
                        // The rectangle uses the form's size, which is larger than 12x16, so the
                        // whole bitmap is reset to white.
                        CharG12x16.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                        // Drawn 2 pixels left and 2 down; the Chinese block uses a vertical offset
                        // of 0 instead.
                        CharG12x16.DrawString(drawString[i].ToString(), _12x16font, mysolidbr, -2, 2); //Draw the string

                        // First 12 bytes: one per pixel column for rows 0 to 7. Shifting right
                        // before each bit leaves row 0 in bit 0 and row 7 in bit 7, e.g. a column
                        // dark only in rows 0 and 7 gives 0x81.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;

                            //output the line code
                            for (int p = 0; p < 8; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    // Any pixel that is not pure white counts as set, including
                                    // grey anti-aliased edges.
                                    lineCode |= 0x80;
                                }
                            }
                            // Each byte is written as a hex literal with a trailing comma, e.g.
                            // 0x81.
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }

                        // Second 12 bytes: rows 8 to 15 of the same columns, row 8 in bit 0,
                        // giving 24 bytes per glyph.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;
                            //output the line code
                            for (int p = 8; p < 16; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }

                        // One line of 24 bytes per character.
                        OutFontFile.Write("\r\n");
                    }
                }                
                //Chinese
                if (CnCheckBox.Checked)
                {                    
                    OutFontFile.Write("\r\n//Chinese characters font\r\n");
                    // Keeps exactly one blank leading glyph in the file when English is skipped;
                    // if neither English nor Chinese is checked, no blank glyph is written.
                    if (!EnCheckBox.Checked)
                    {
                        OutFontFile.Write("0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,\r\n");
                    }

                    //DrawChinese                    
                    Font _12x16CnFont = new Font("Microsoft Sans Serif", 9, FontStyle.Regular);
                    // Logged count equals the number of 24-byte rows this block writes.
                    Log("Chinese 12x16 characters count", ChineseSet.Length.ToString());
                    TotalChars12x16 += this.ChineseSet.Length;

                    char[] drawString = this.ChineseSet.ToCharArray();
                    //draw every full character and output its bit map code
                    for (int i = 0; i < drawString.Length; i++)
                    {
                        CharG12x16.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                        // Drawn with a different typeface from the grid preview and with no
                        // vertical offset.
                        CharG12x16.DrawString(drawString[i].ToString(), _12x16CnFont, mysolidbr, -2f, 0); //Draw the string

                        //Debug check
                        SizeF sizef = CharG12x16.MeasureString(drawString[i].ToString(), _12x16CnFont);
                        if(sizef.Height > 16)
                        {
                            sizef.ToString();
                        }
                        // Same column-byte encoding as English: upper half rows 0 to 7, row 0 in
                        // bit 0.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;
                            //output the line code
                            for (int p = 0; p < 8; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }

                        // Lower half rows 8 to 15, row 8 in bit 0.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;

                            //output the line code
                            for (int p = 8; p < 16; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }
                        OutFontFile.Write("\r\n");
                    }
                }
                
                //Japanease              
                if(JpCheckBox.Checked)
                {
                    OutFontFile.Write("\r\n//Japanese characters font\r\n");

                    //DarwJapanes                    
                    Font _12x16Font = new Font("MS Gothic", 9, FontStyle.Regular);
                    // Glyph order follows JapaneseSet, matching the codes written for Japanese
                    // items.
                    Log("Japanese 12x16 characters count", JapaneseSet.Length.ToString());
                    TotalChars12x16 += this.JapaneseSet.Length;

                    char[] drawString = this.JapaneseSet.ToCharArray();
                    //draw every full character and output its bit map code
                    for (int i = 0; i < drawString.Length; i++)
                    {
                        CharG12x16.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                        // Same font and 2-pixel offsets as the English block.
                        CharG12x16.DrawString(drawString[i].ToString(), _12x16Font, mysolidbr, -2, 2); //Draw the string

                        // Upper half encoding as for English.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;
                            //output the line code
                            for (int p = 0; p < 8; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }

                        // Lower half encoding as for English.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;
                            //output the line code
                            for (int p = 8; p < 16; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }

                        OutFontFile.Write("\r\n");
                    }
                }

                //Korean
                if (KrCheckBox.Checked)
                {
                    OutFontFile.Write("\r\n//Korean characters font\r\n");
                    //DrawKorean                    
                    Font _12x16Font = new Font("Dotum", 9, FontStyle.Regular);
                    // Glyph order follows KoreanSet, matching the codes written for Korean items.
                    Log("Korean 12x16 characters count", KoreanSet.Length.ToString());
                    TotalChars12x16 += this.KoreanSet.Length;

                    char[] drawString = this.KoreanSet.ToCharArray();
                    //draw every full character and output its bit map code
                    for (int i = 0; i < drawString.Length; i++)
                    {
                        CharG12x16.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                        // Drawn with the same font as the Korean preview grid.
                        CharG12x16.DrawString(drawString[i].ToString(), _12x16Font, mysolidbr, -2, 2); //Draw the string

                        // Upper half encoding as for English.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;

                            //output the line code
                            for (int p = 0; p < 8; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }

                        // Lower half encoding as for English.
                        for (int j = 0; j < 12; j++)
                        {
                            byte lineCode = 0x00;
                            //output the line code
                            for (int p = 8; p < 16; p++)
                            {
                                //shift the line bits
                                lineCode = (byte)(lineCode >> 1);
                                //set every bit one by one
                                if (FontChar12x16.GetPixel(j, p).ToArgb() != Color.White.ToArgb())
                                {
                                    lineCode |= 0x80;
                                }
                            }
                            OutFontFile.Write(string.Format("0x{0:X2},", lineCode));
                        }
                        OutFontFile.Write("\r\n");
                    }

                }

                // Should equal the final TotalChars of the dictionary phase, since both sum the
                // same sets.
                Log("Total 12x16 character count", TotalChars12x16.ToString());
                // Closes the glyph array that the font header is expected to open.
                OutFontFile.Write("\r\n};\r\n");
                OutFontFile.Close();
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure, whether provider, index, overflow or file I/O, is shown in full;
                // files already written stay on disk.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Releases whichever writer was created even when an exception left it open.
                if (OutDictFile != null) OutDictFile.Dispose();
                if (OutFontFile != null) OutFontFile.Dispose();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modeless, so several About windows can be open at once.
            AboutBox ab = new AboutBox();
            ab.Show();
        }

        /// <summary>
        /// Copies the chosen product's resource headers, default sheet and column names, output
        /// file names and code parameters into the fields Generate reads; the row range is left as
        /// typed.
        /// </summary>
        private void comboBoxProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are strings, so Equals compares the selected text; a selection matching no
            // branch leaves the previous settings in place.
            if (comboBoxProduct.SelectedItem.Equals("EXP"))
            {
                CnOffsetHeader = Resources.EXPCnOffsetHeader;
                EnOffsetHeader = Resources.EXPEnOffsetHeader;
                JpOffsetHeader = Resources.EXPJpOffsetHeader;
                KrOffsetHeader = Resources.EXPKrOffsetHeader;
                DictCodeHeader1 = Resources.EXPDictCodeHeader1;
                DictCodeHeader2 = Resources.EXPDictCodeHeader2;
                OffsetHeader = Resources.EXPEnOffsetHeader;
                DictStringHeader = Resources.EXPDictStringHeader;
                FontHeader = Resources.EXPFontHeader;
                SheetNameTextBox.Text = "string";
                EnColumnTextBox.Text = "F";
                CnColumnTextBox.Text = "G";
                JpColumnTextBox.Text = "H";
                KrColumnTextBox.Text = "I";
                // EXP writes DictAsian.c and Font12x16.c; the other two products share the
                // Dat-prefixed names.
                DictFileName_c = "\\DictAsian.c";
                FontFileName = "\\Font12x16.c";

                // One offset unit per character, e.g. "Hi" advances ItemOffset by 3.
                OffsetType = 1;
                DictStartOffSet = 128;
            }
            else if (comboBoxProduct.SelectedItem.Equals("MDX600"))
            {
                CnOffsetHeader = Resources.Mdx600CnOffsetHeader;
                EnOffsetHeader = Resources.Mdx600EnOffsetHeader;
                JpOffsetHeader = Resources.Mdx600JpOffsetHeader;
                KrOffsetHeader = Resources.Mdx600KrOffsetHeader;
                DictCodeHeader1 = Resources.Mdx600DictCodeHeader1;
                DictCodeHeader2 = Resources.Mdx600DictCodeHeader2;
                OffsetHeader = Resources.Mdx600EnOffsetHeader;
                DictStringHeader = Resources.Mdx600DictStringsHeader;
                FontHeader = Resources.Mdx600FontHeader;
                SheetNameTextBox.Text = "strings";
                EnColumnTextBox.Text = "AF";
                CnColumnTextBox.Text = "AG";
                JpColumnTextBox.Text = "AH";
                KrColumnTextBox.Text = "AI";
                DictFileName_c = "\\DatDictAsian.c";
                FontFileName = "\\DatFont12x16.c";

                // Two offset units per character, e.g. "Hi" advances ItemOffset by 6.
                OffsetType = 2;
                DictStartOffSet = 128;
            }
            else if (comboBoxProduct.SelectedItem.Equals("GRX"))
            {
                CnOffsetHeader = Resources.GRXCnOffsetHeader;
                EnOffsetHeader = Resources.GRXEnOffsetHeader;
                JpOffsetHeader = Resources.GRXJpOffsetHeader;
                KrOffsetHeader = Resources.GRXKrOffsetHeader;
                DictCodeHeader1 = Resources.GRXDictCodeHeader1;
                DictCodeHeader2 = Resources.GRXDictCodeHeader2;
                OffsetHeader = Resources.GRXEnOffsetHeader;
                DictStringHeader = Resources.GRXDictStringsHeader;
                FontHeader = Resources.GRXFontHeader;
                SheetNameTextBox.Text = "strings";
                EnColumnTextBox.Text = "E";
                CnColumnTextBox.Text = "AC";
                JpColumnTextBox.Text = "AD";
                KrColumnTextBox.Text = "AE";
                DictFileName_c = "\\DatDictAsian.c";
                FontFileName = "\\DatFont12x16.c";

                OffsetType = 1;
                // GRX codes for characters above 128 start at 256, e.g. set index 0 of English is
                // written as 256.
                DictStartOffSet = 256;
            }
        }
    }
}
