/*
 * Starts MainForm as Program does and checks what its handlers produce: the product defaults, the
 * preview grids, the log text and the generated C files. Private controls, dialogs and fields are
 * read by reflection through Get. xUnit builds a new instance for each test, so each test gets its
 * own shown form and its own empty temp output folder, and Dispose closes every open form and
 * deletes that folder. Most tests call Open first, because that is what enables Preview and
 * Generate. Press then clicks a button and reports the modal windows it had to close, which lets
 * tests count dialogs and message boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace DictionayFontGenerator.Tests
{
    // Drives MainForm as Program starts it; its controls and handlers are private, so they are reached by reflection.
    // Dictionary.xls: sheet "string", Ids in A, English F, Chinese G, Japanese H, Korean I, rows 4 to 6.
    public class MainFormTests : IDisposable
    {
        readonly MainForm Form = new MainForm();
        readonly string DictionaryFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionary.xls");
        /// <summary>
        /// A random name under the temp path, so no test sees another test's output files.
        /// </summary>
        readonly string OutputFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public MainFormTests()
        {
            Directory.CreateDirectory(OutputFolder);
            // Shown so that the buttons are visible, since PerformClick does nothing on a control
            // that cannot be selected.
            Form.Show();
        }

        public void Dispose()
        {
            // The list is copied first because closing a form removes it from OpenForms, and
            // changing a collection while enumerating it would throw.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                open.Close();
            }
            Directory.Delete(OutputFolder, true);
        }

        /// <summary>
        /// A misspelt name makes GetField return null and the call throw, and a field of another
        /// type fails the cast, so a renamed control breaks the test at once.
        /// </summary>
        T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        // the Open dialog's OK: FileOk for the chosen file
        void Open()
        {
            OpenFileDialog dialog = Get<OpenFileDialog>("OpenFileDialog");
            dialog.FileName = DictionaryFile;
            // The protected OnFileOk raises the dialog's FileOk event without showing the dialog,
            // so MainForm's handler runs as if OK had been pressed on DictionaryFile.
            typeof(FileDialog).GetMethod("OnFileOk", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dialog, new object[] { new CancelEventArgs() });
        }

        // presses the button; the dialogs and message boxes it opens are closed from a timer and returned
        List<string> Press(string button)
        {
            List<string> closed = new List<string>();
            // This is the Windows Forms timer, so Tick runs on the UI thread only while a message
            // loop runs, here the loop of a modal window opened during the click.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The main form is skipped, and the list is copied before closing, as in Dispose.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(open => open != Form).ToList())
                {
                    closed.Add(open.GetType().Name);
                    open.Close();
                }
            };
            timer.Start();
            // PerformClick returns only after the click handler finishes. If the handler opens no
            // modal window, no message loop runs, the timer never ticks and the list stays empty.
            Get<Button>(button).PerformClick();
            // Stopping the timer keeps it from closing forms that later test code still needs.
            timer.Stop();
            return closed;
        }

        List<string> Generate(string folder)
        {
            // The path is set before the click so the dialog returns it when the timer closes it.
            // An empty string stands for no folder being chosen.
            Get<FolderBrowserDialog>("OutputFolderBrowserDialog").SelectedPath = folder;
            return Press("GenerateButton");
        }

        /// <summary>
        /// The order matches the control name prefixes and the columns F, G, H, I.
        /// </summary>
        static readonly string[] Languages = { "En", "Cn", "Jp", "Kr" };

        // the language columns' letters, as "F G H I"
        string Columns()
        {
            return string.Join(" ", Languages.Select(language => Get<TextBox>(language + "ColumnTextBox").Text));
        }

        static string[] Cells(DataGridView grid)
        {
            // Takes the first column of every row in the bound DataView, as text.
            return ((DataView)grid.DataSource).Cast<DataRowView>().Select(row => row[0].ToString()).ToArray();
        }

        [Fact]
        public void Start_ShowsExpWithItsSheetAndColumns()
        {
            ComboBox products = Get<ComboBox>("comboBoxProduct");
            Assert.Equal("Dictionary and Font Generator", Form.Text);
            Assert.Equal(new object[] { "EXP", "GRX", "MDX600" }, products.Items.Cast<object>());
            Assert.Equal("EXP", products.SelectedItem);
            Assert.Equal("string", Get<TextBox>("SheetNameTextBox").Text);
            Assert.Equal("F G H I", Columns());
            Assert.Equal("\\DictAsian.c", Get<string>("DictFileName_c"));
            Assert.Contains("DictAsian.c", Get<string>("DictCodeHeader1"));
        }

        [Theory]
        [InlineData("GRX", "E AC AD AE", 1, 256)]
        [InlineData("MDX600", "AF AG AH AI", 2, 128)]
        public void ChoosingProduct_SetsItsSheetColumnsFilesAndHeaders(string product, string columns, int offsetType, int dictStartOffSet)
        {
            // Changing the selection is enough; each assert below reads a value the form sets in
            // response.
            Get<ComboBox>("comboBoxProduct").SelectedItem = product;

            Assert.Equal("strings", Get<TextBox>("SheetNameTextBox").Text);
            Assert.Equal(columns, Columns());
            Assert.Equal("\\DatDictAsian.c", Get<string>("DictFileName_c"));
            Assert.Equal("\\DatFont12x16.c", Get<string>("FontFileName"));
            Assert.Equal(offsetType, Get<int>("OffsetType"));
            Assert.Equal(dictStartOffSet, Get<int>("DictStartOffSet"));
            // every C header comes from Resources.resx, named for the product
            Assert.Contains(product, Get<string>("DictCodeHeader1"));
            Assert.Contains(product, Get<string>("FontHeader"));
            foreach (string header in new[] { "EnOffsetHeader", "CnOffsetHeader", "JpOffsetHeader", "KrOffsetHeader", "DictCodeHeader2", "DictStringHeader", "OffsetHeader" })
            {
                // The header's name is the failure message, so a failing run shows which resource
                // is empty.
                Assert.False(string.IsNullOrEmpty(Get<string>(header)), header);
            }
        }

        [Fact]
        public void About_OpensTheAboutBoxWithTheProgramsName()
        {
            // The test reaches the next line while the box is still open, so the box is shown
            // without blocking.
            Get<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();

            AboutBox about = Application.OpenForms.OfType<AboutBox>().Single();
            Assert.Contains(about.Controls.Cast<Control>(), control => control.Text == "Dictionary and Font Generator");
        }

        [Fact]
        public void Open_EnablesPreviewAndGenerateAndLogsTheConnectString()
        {
            Open();

            Assert.True(Get<Button>("PreviewButton").Enabled);
            Assert.True(Get<Button>("GenerateButton").Enabled);
            Assert.Contains("Connect String: Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + DictionaryFile + ";", Get<TextBox>("LogTextBox").Text);
        }

        [Fact]
        public void Preview_ReadsRowsFromToIntoTheCheckedLanguagesGrids()
        {
            Open();
            // Rows 4 to 5 give two rows, STR_TEMP and STR_CAFE; STR_OK on row 6 is left out.
            Get<TextBox>("RowEndTextBox").Text = "5";
            Get<CheckBox>("JpCheckBox").Checked = false;

            // An empty list means the preview opened no message box.
            Assert.Empty(Press("PreviewButton"));

            Assert.Equal(new[] { "STR_TEMP", "STR_CAFE" }, Cells(Get<DataGridView>("IdDataGridView1")));
            Assert.Equal(new[] { "Temp °C", "Café" }, Cells(Get<DataGridView>("EnDataGridView")));
            Assert.Equal(new[] { "温度", "咖啡" }, Cells(Get<DataGridView>("CnDataGridView")));
            Assert.Equal(new[] { "온도", "카페" }, Cells(Get<DataGridView>("KrDataGridView")));
            // An unchecked language's grid is never bound.
            Assert.Null(Get<DataGridView>("JpDataGridView").DataSource);
        }

        [Fact]
        public void Preview_OfASheetTheFileLacks_ShowsAMessageBox()
        {
            Open();
            // GRX reads the sheet "strings", which Dictionary.xls does not have.
            Get<ComboBox>("comboBoxProduct").SelectedItem = "GRX";   // sheet "strings"

            // The one closed window is the message box, and the Id grid stays unbound.
            Assert.Single(Press("PreviewButton"));
            Assert.Null(Get<DataGridView>("IdDataGridView1").DataSource);
        }

        [Fact]
        public void Generate_WritesTheDictionaryAndFontFiles()
        {
            Open();

            Assert.Single(Generate(OutputFolder));   // the folder dialog, no message box

            // En set "°é" from 128; Cn "温度咖啡确定" from 130; Jp "温度カフェ" from 136; Kr "온도카페확인" from 141
            string dictionary = File.ReadAllText(Path.Combine(OutputFolder, "DictAsian.c"));
            // Each fragment comes from an offset table or from the string data. For example, "Temp
            // °C" is 7 codes plus the 0 terminator, so STR_CAFE starts at 8. "Café" with its 0
            // brings STR_OK to 13, and "OK" with its 0 ends English at 16, where Chinese begins.
            foreach (string expected in new[] {
                "\t0, //STR_TEMP\r\n\t8, //STR_CAFE\r\n\t13, //STR_OK\r\n};",
                "\t16, //STR_TEMP\r\n\t19, //STR_CAFE\r\n\t22, //STR_OK\r\n};",
                "\t26, //STR_TEMP\r\n\t29, //STR_CAFE\r\n\t33, //STR_OK\r\n};",
                "\t34, //STR_TEMP\r\n\t37, //STR_CAFE\r\n\t40, //STR_OK\r\n};",
                "// 0  STR_TEMP\r\n\t84, 101, 109, 112, 32, 128, 67,  0, // AP En",
                "// 8  STR_CAFE\r\n\t67, 97, 102, 129,  0, // AP En",
                "// 16  STR_TEMP\r\n\t130, 131,  0, // Cn",
                "// 22  STR_OK\r\n\t134, 135, 130,  0, // Cn",
                "// 29  STR_CAFE\r\n\t138, 139, 140,  0, // Jp",
                "// 33  STR_OK\r\n\t 0, // Jp",
                "// 40  STR_OK\r\n\t145, 146,  0, //Kr",
                "CHAR TerminationChar1[] = {0};" })
            {
                Assert.Contains(expected, dictionary);
            }

            // the blank glyph, then one of 24 bytes for each character of the sets, drawn
            string[] glyphs = Regex.Matches(File.ReadAllText(Path.Combine(OutputFolder, "Font12x16.c")), @"^(0x[0-9A-F]{2},){24}\r$", RegexOptions.Multiline)
                .Cast<Match>().Select(glyph => glyph.Value).ToArray();
            // One blank glyph, then 2 English, 6 Chinese, 5 Japanese and 6 Korean glyphs, 20 in
            // all. With Multiline, $ matches before the \n of each \r\n ending, so each match is
            // one whole line of exactly 24 bytes.
            Assert.Equal(1 + 2 + 6 + 5 + 6, glyphs.Length);
            // The lowercase x of "0x" never matches [1-9A-F], so any match means a non-zero byte.
            Assert.DoesNotMatch("[1-9A-F]", glyphs[0]);
            Assert.All(glyphs.Skip(1), glyph => Assert.Matches("[1-9A-F]", glyph.Replace("0x", "")));
        }

        [Fact]
        public void Generate_WithNoFolderChosen_WritesNothing()
        {
            Open();

            Assert.Single(Generate(""));
            // With no folder the log never gets an output folder line, so no files are written.
            Assert.DoesNotContain("Output Folder", Get<TextBox>("LogTextBox").Text);
        }

        [Theory]
        [InlineData("EXP", "En Cn Jp Kr")]
        [InlineData("GRX", "Cn Kr")]
        [InlineData("MDX600", "")]
        public void Generate_WritesCFilesThatCompile(string product, string languages)
        {
            Open();
            Get<ComboBox>("comboBoxProduct").SelectedItem = product;
            // Every product reads the same sheet and columns, so only its headers and offsets
            // vary. MDX600 gets no language checked.
            Get<TextBox>("SheetNameTextBox").Text = "string";
            for (int i = 0; i < Languages.Length; i++)
            {
                Get<TextBox>(Languages[i] + "ColumnTextBox").Text = "FGHI"[i].ToString();
                // This is a substring test on the space-separated list in the InlineData.
                Get<CheckBox>(Languages[i] + "CheckBox").Checked = languages.Contains(Languages[i]);
            }

            Assert.Single(Generate(OutputFolder));

            string[] files = Directory.GetFiles(OutputFolder);
            // Exactly two files are expected, the dictionary file and the font file.
            Assert.Equal(2, files.Length);
            foreach (string file in files)
            {
                // "-c" compiles each file to an object beside it without linking, which needs gcc
                // on the PATH. UseShellExecute is false because redirecting stderr requires it.
                Process gcc = Process.Start(new ProcessStartInfo("gcc", "-c -o \"" + file + ".o\" \"" + file + "\"") { UseShellExecute = false, RedirectStandardError = true });
                // Stderr is read to its end before WaitForExit, so a full pipe cannot stall gcc
                // while the test waits.
                string errors = gcc.StandardError.ReadToEnd();
                gcc.WaitForExit();
                Assert.True(gcc.ExitCode == 0, file + ": " + errors);
            }
        }
    }
}
