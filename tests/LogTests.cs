/*
 * Checks DebugDfn's on-screen log, which time-stamps, colours and trims its lines. Also checks the
 * Errors logs, which append dated lines to per-day files.
 */
using LorsaNo.Base;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace LorsaNo.Tests
{
    public class LogTests
    {
        private static Color LineColor(RichTextBox box, int line)
        {
            // Selecting the line's first character makes SelectionColor report that line's colour.
            box.Select(box.GetFirstCharIndexFromLine(line), 1);
            return box.SelectionColor;
        }

        private static string[] ReadShared(string file)
        {
            // FileShare.ReadWrite lets the read succeed while the logger may still hold the file
            // open for writing.
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void AddLogTextWritesTimeStampedLinesColouredByTheirWords()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            RichTextBox box = DebugDfn.textBox_Msg;
            box.Clear();

            DebugDfn.AddLogText("轴0 error");
            DebugDfn.AddLogText("Warning: 速度");
            DebugDfn.AddLogText("警告 并且 失败");
            DebugDfn.AddLogText("到位");
            // A line with both a warning and a failure word comes out red. A colour passed in
            // overrides the word matching.
            DebugDfn.AddLogText("异常", Color.Blue);
            Application.DoEvents();

            Assert.Matches(@"^\d\d:\d\d:\d\d\.\d\d--轴0 error$", box.Lines[0]);
            Assert.Equal(new[] { Color.Red, Color.DarkOrange, Color.Red, Color.Black, Color.Blue },
                Enumerable.Range(0, 5).Select(i => LineColor(box, i)));
            Ui.Close(main);
        }

        [Fact]
        public void AddLogTextCutsTheFirstHalfPast800Lines()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            RichTextBox box = DebugDfn.textBox_Msg;
            box.Clear();

            Clipboard.SetText("剪贴板");
            for (int i = 0; i < 799; i++)
                DebugDfn.AddLogText("行" + i);
            Application.DoEvents();
            // Each entry ends with a newline, so 799 entries give 800 lines, the last one empty.
            int full = box.Lines.Length;
            // The 800th entry cuts about the first half, keeps the newest line and puts the caret
            // at the end.
            DebugDfn.AddLogText("行799");
            Application.DoEvents();

            Assert.Equal(800, full);
            Assert.InRange(box.Lines.Length, 390, 420);
            Assert.EndsWith("--行799", box.Lines[box.Lines.Length - 2]);
            Assert.Equal(box.TextLength, box.SelectionStart);
            Assert.Equal("剪贴板", Clipboard.GetText());
            Ui.Close(main);
        }

        [Fact]
        public void ErrorAndOtherLogsAppendTimeStampedLines()
        {
            DebugDfn.StrDebugSavePath = Path.Combine(Ui.TempDir(), "Log");
            string date = DateTime.Now.ToString("yyyy-MM-dd");

            Errors.WriteErrorDebug("急停");
            Errors.WriteErrorDebug("复位");
            Errors.WriteOtherDebug("速度=5");

            // The name is appended to StrDebugSavePath with no separator, giving
            // LogError_(yyyy-MM-dd).txt inside the temp folder.
            string[] errors = ReadShared(DebugDfn.StrDebugSavePath + "Error_(" + date + ").txt");
            Assert.Equal(2, errors.Length);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d  急停$", errors[0]);
            Assert.EndsWith("  复位", errors[1]);
            Assert.EndsWith("  速度=5", ReadShared(DebugDfn.StrDebugSavePath + "Other_(" + date + ").txt").Single());
        }
    }
}
