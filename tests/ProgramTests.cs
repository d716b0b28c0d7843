/*
 * Runs the program's real entry point with its debug trace redirected to a temp folder, and checks
 * how the etalon button wires up the etalon window.
 */
using LorsaNo.Base;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LorsaNo.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartShowsAConnectedMainFormAndClosingArchivesTheTrace()
        {
            string dir = Ui.TempDir();
            DebugDfn.StrDebugFile = Path.Combine(dir, "Debug.txt");
            DebugDfn.StrDebugSavePath = Path.Combine(dir, "DebugFiles");
            MainForm shown = null;
            Timer timer = new Timer { Interval = 200 };
            // The entry point blocks in its message loop, so this timer ticks inside that loop and
            // closes the shown MainForm to let Invoke return.
            timer.Tick += (s, e) =>
            {
                shown = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                shown?.Close();
            };
            timer.Start();

            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();

            Assert.True(shown.totalAxisEnabled);
            Assert.False(shown.GetIsMoving());
            // Closing archives the trace as a Debug(...).txt file in DebugFiles\DebugFiles.
            string archive = Directory.GetFiles(Path.Combine(dir, "DebugFiles", "DebugFiles"), "Debug(*).txt").Single();
            Assert.Equal(new[] { "电机使能：True", "软件关闭！" }, File.ReadAllLines(archive));
        }

        [Fact]
        public void EtalonButtonOpensTheEtalonWindowOnTheController()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);

            Assert.True(etalon.Visible);
            // The etalon window uses the main form's controller object and takes over DebugDfn's
            // log box.
            Assert.Same(main._acs, Ui.Field<object>(etalon, "_acs"));
            Assert.Same(Ui.Field<RichTextBox>(etalon, "text_etalon_info"), DebugDfn.textBox_Msg);
            Assert.Equal(Plot3D.Editor3D.eRaster.Labels, Ui.Editor(etalon).Raster);
            Ui.Close(main);
        }
    }
}
