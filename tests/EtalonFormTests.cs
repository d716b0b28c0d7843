/*
 * Drives the etalon window through its real controls and checks the results. Each test opens the
 * window from MainForm, imports G-code lines through the import dialog, and then reads private
 * fields, the Editor3D plot and the info log. Together the tests cover travel filtering, plotting,
 * point editing, screenshots and the timer-driven move run. The helpers read private members by
 * name, so renaming those fields breaks the tests.
 */
using ACS.SPiiPlusNET;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Plot3D;
using Xunit;
using static Plot3D.Editor3D;

namespace LorsaNo.Tests
{
    public class EtalonFormTests
    {
        private static List<EtalonForm.Point> Filtered(EtalonForm etalon)
        {
            return Ui.Field<List<EtalonForm.Point>>(etalon, "filteredPoints");
        }

        private static bool MoveTimerRuns(EtalonForm etalon)
        {
            // Enabled on the move timer tells whether a run is still stepping through points.
            return Ui.Field<Timer>(etalon, "timer_move").Enabled;
        }

        private static int CurrentIndex()
        {
            // currentIndex is static, so it is read through the type rather than through a form
            // instance.
            return Ui.Field<int>(typeof(EtalonForm), "currentIndex");
        }

        private static byte[] Png(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // PNG bytes let two screenshots be compared with Assert.Equal.
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ImportKeepsThePointsInsideTheTravelInFileOrderAndPlotsThem()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);

            // X250.01 and Z-50.5 fall outside the travel and are dropped, but -250, 250 and 50 are
            // kept, so values on those limits count as inside. Each G04 F=n adds n to dwellTimes.
            Ui.Import(etalon, "G01 X10.5 Y20 Z-5", "G04 F=2", "G01 X250.01 Y0 Z0", "G01 X-250 Y250 Z50", "G01 X0 Y0 Z-50.5", "G04 F=4");

            Assert.Equal(new[] { "10.5 20 -5", "-250 250 50" }, Filtered(etalon).Select(p => p.X + " " + p.Y + " " + p.Z));
            Assert.Equal(new[] { 2, 4 }, Ui.Field<List<int>>(etalon, "dwellTimes"));
            Assert.Equal(2, Ui.Shapes(etalon).Count);
            // The log reports the filtered count, here 2.
            Assert.Contains("过滤后的点集大小：2", Ui.Log(etalon));

            // A second import replaces both the raw and the filtered lists instead of appending to
            // them.
            Ui.Import(etalon, "G01 X1 Y1 Z1");
            Assert.Single(Filtered(etalon));
            Assert.Single(Ui.Field<List<EtalonForm.Point>>(etalon, "etalon_points"));
            Ui.Close(main);
        }

        [Fact]
        public void ImportOfAMissingFileOrACancelledDialogKeepsThePoints()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            Ui.Import(etalon, "G01 X1 Y1 Z1");
            object parsed = null;

            // On a missing path, parse_mpf_file shows one message and returns false.
            List<string> messages = Ui.Answering(() => parsed = Ui.Call(etalon, "parse_mpf_file", Path.Combine(Ui.TempDir(), "none.mpf")));
            Ui.Answering(() => Ui.Click(etalon, "btn_etalon_import"));

            Assert.Equal(new[] { "文件不存在" }, messages);
            Assert.Equal(false, parsed);
            Assert.Single(Filtered(etalon));
            // Only the first import logged its file, so neither the missing path nor the cancelled
            // dialog reached that log line.
            Assert.Single(Regex.Matches(Ui.Log(etalon), "导入Etalon文件："));
            Ui.Close(main);
        }

        [Fact]
        public void PlotControlsReachTheEditor()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            Editor3D editor = Ui.Editor(etalon);
            // X300 is outside the travel, so the plot holds 2 shapes.
            Ui.Import(etalon, "G01 X0 Y0 Z-50", "G01 X10 Y10 Z50", "G01 X300 Y0 Z0");

            Ui.Field<ComboBox>(etalon, "comboColors").SelectedIndex = 1;
            Assert.Equal(2, Ui.Shapes(etalon).Count);
            byte[] rainbow = Png(editor.GetScreenshot());
            Ui.Field<ComboBox>(etalon, "comboColors").SelectedIndex = 5;
            // Different PNG bytes at index 1 and 5 show that the colour scheme really repaints the
            // shapes.
            Assert.NotEqual(rainbow, Png(editor.GetScreenshot()));

            Ui.Field<ComboBox>(etalon, "comboRaster").SelectedIndex = 0;
            Ui.Field<CheckBox>(etalon, "checkMirrorX").Checked = true;
            Ui.Field<CheckBox>(etalon, "checkMirrorY").Checked = true;
            Ui.Field<ComboBox>(etalon, "comboMouse").SelectedIndex = 2;
            // Reset keeps the raster, mirror and mouse choices made above and restores only the
            // view coefficients to 1350, 70 and 230.
            Ui.Click(etalon, "btnReset");
            Assert.Equal(eRaster.Off, editor.Raster);
            Assert.True(editor.AxisX.Mirror && editor.AxisY.Mirror);
            Assert.Equal(eMouseCtrl.M_Theta_M_Phi, editor.MouseControl);
            Assert.StartsWith("鼠标中键：升高和旋转,  鼠标左键 + SHIFT：移动", Ui.Field<Label>(etalon, "labelMouseInfo").Text);
            Assert.Equal(new double[] { 1350, 70, 230 }, editor.Coefficients);

            // The test drawing adds 440 shapes, and clear empties the plot.
            Ui.Click(etalon, "btn_draw_test");
            Assert.Equal(440, Ui.Shapes(etalon).Count);
            Ui.Click(etalon, "btn_clear");
            Assert.Empty(Ui.Shapes(etalon));
            Ui.Close(main);
        }

        [Fact]
        public void ClickTogglesAPointAndCtrlDragMovesTheSelectedOnes()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            Editor3D editor = Ui.Editor(etalon);
            Ui.Click(etalon, "btn_draw_test");
            // The shapes hold these cPoint3D objects, so a drag moves these same array entries.
            cPoint3D[] points = Ui.Shapes(etalon).Select(s => s.Point).ToArray();
            double x0 = points[0].X, y1 = points[1].Y;

            // A plain click selects point 0 and asks for a redraw. A Ctrl click on point 1 is
            // ignored.
            Assert.Equal(eInvalidate.Invalidate, editor.Selection.Callback(eSelEvent.SingleClick, Keys.None, 0, 0, points[0]));
            Assert.Equal(eInvalidate.NoChange, editor.Selection.Callback(eSelEvent.SingleClick, Keys.Control, 0, 0, points[1]));
            Assert.Equal(new[] { points[0] }, editor.Selection.GetSelectedPoints(eSelType.All));
            // Only a Ctrl drag moves the selection. It shifts the selected point by ReverseProject
            // of the drag, here 10 pixels in x, and returns CoordSystem.
            Assert.Equal(eInvalidate.NoChange, editor.Selection.Callback(eSelEvent.MouseDrag, Keys.None, 10, 0, null));
            Assert.Equal(eInvalidate.CoordSystem, editor.Selection.Callback(eSelEvent.MouseDrag, Keys.Control, 10, 0, null));

            Assert.Equal(x0 + editor.ReverseProject(10, 0).X, points[0].X, 9);
            Assert.NotEqual(x0, points[0].X);
            Assert.Equal(y1, points[1].Y);
            // Clicking a selected point again deselects it.
            editor.Selection.Callback(eSelEvent.SingleClick, Keys.None, 0, 0, points[0]);
            Assert.Empty(editor.Selection.GetSelectedPoints(eSelType.All));
            Ui.Close(main);
        }

        [Fact]
        public void ScreenshotSavesThePlotAsPngWhereTheUserChose()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            string dir = Ui.TempDir();
            Ui.Click(etalon, "btn_draw_test");

            // The first click saves to the given path. The second cancels its dialog and writes
            // nothing, which leaves exactly one file.
            Ui.Answering(() => Ui.Click(etalon, "btnScreenshot"), Path.Combine(dir, "plot.png"));
            Ui.Answering(() => Ui.Click(etalon, "btnScreenshot"));

            string file = Directory.GetFiles(dir).Single();
            Assert.Equal("plot.png", Path.GetFileName(file));
            using (Image image = Image.FromFile(file))
            {
                Assert.Equal(ImageFormat.Png, image.RawFormat);
                Assert.Equal(Ui.Editor(etalon).Size, image.Size);
            }
            Ui.Close(main);
        }

        [Fact]
        public void RunSendsEachPointOnceTheLastMoveIsDoneAndColoursThem()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            Ui.Import(etalon, "G01 X1 Y2 Z3", "G01 X4.5 Y5 Z-6");

            Ui.Click(etalon, "btn_startmove");

            // After the run the first point is green and the second is OrangeRed.
            Assert.True(Ui.PumpUntil(() => Ui.Shapes(etalon).Select(s => (s.Brush as SolidBrush)?.Color)
                .SequenceEqual(new Color?[] { Color.Green, Color.OrangeRed })));
            Assert.True(Ui.PumpUntil(() => Ui.Log(etalon).Contains("All points have been visited.")));
            string log = Ui.Log(etalon);
            Assert.True(log.IndexOf("下发指令:0 点：1 2 3") < log.IndexOf("下发指令:1 点：4.5 5 -6"));
            // Once every point is visited, the index returns to 0 and the move timer stops.
            Assert.Equal(0, CurrentIndex());
            Assert.False(MoveTimerRuns(etalon));
            Dictionary<Axis, double> position = Ui.Field<Dictionary<Axis, double>>(main._acs, "position");
            // The last point X4.5 Y5 Z-6 shows the axis mapping: axis 0 gets 5, axis 1 gets 4.5
            // and axis 8 gets -6.
            Assert.Equal(new[] { 5, 4.5, -6 }, new[] { Axis.ACSC_AXIS_0, Axis.ACSC_AXIS_1, Axis.ACSC_AXIS_8 }.Select(a => position[a]));
            Ui.Close(main);
        }

        [Fact]
        public void RunWithoutImportedPointsSaysSoAndStartsNothing()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);

            List<string> messages = Ui.Answering(() => Ui.Click(etalon, "btn_startmove"));

            Assert.Equal(new[] { "没有需要移动的点，请先导入" }, messages);
            Assert.False(MoveTimerRuns(etalon));
            Ui.Close(main);
        }

        [Fact]
        public void StopHaltsTheRunAndTheNextStartBeginsAtTheFirstPoint()
        {
            MainForm main;
            EtalonForm etalon = Ui.OpenEtalon(out main);
            Ui.Import(etalon, "G01 X1 Y2 Z3", "G01 X4 Y5 Z6", "G01 X7 Y8 Z9");
            Ui.Click(etalon, "btn_startmove");
            // After one second no command has gone out yet, so this stop ends the run before its
            // first point.
            Ui.Pump(1000);
            Ui.Click(etalon, "btn_stop");
            Assert.DoesNotContain("下发指令", Ui.Log(etalon));

            Ui.Click(etalon, "btn_startmove");
            Assert.True(Ui.PumpUntil(() => Ui.Log(etalon).Contains("下发指令:0")));

            Ui.Click(etalon, "btn_stop");

            // Stopping mid-run logs the immediate-stop line, halts the move timer and the static
            // refresh timer, and resets the index.
            Assert.Contains("立即停止 已发送命令", Ui.Log(etalon));
            Assert.False(MoveTimerRuns(etalon));
            Assert.False(Ui.Field<Timer>(typeof(EtalonForm), "refresh_timer").Enabled);
            Assert.Equal(0, CurrentIndex());
            Ui.Click(etalon, "btn_startmove");
            // A restart sends command 0 again, so a stopped run starts over rather than resuming.
            Assert.True(Ui.PumpUntil(() => Regex.Matches(Ui.Log(etalon), "下发指令:0 ").Count == 2));
            Ui.Click(etalon, "btn_stop");
            Ui.Close(main);
        }
    }
}
