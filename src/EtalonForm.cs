/*
 * Imports an etalon .mpf file, keeps its G01 points that pass MainForm.IsWithinLimit, shows them
 * in the Editor3D view and drives the machine through them one point at a time. The import fills
 * etalon_points, filteredPoints and dwellTimes. The start button then runs two timers over that
 * shared state: timer_move sends the next filtered point through mainForm.SetPositionXyz whenever
 * the main form reports no motion and the dwell has passed, and the static refresh_timer redraws
 * the points colored by progress. The static currentIndex links the two timers and is reset to
 * zero by import, stop and the end of a run. The other handlers set the plot's color scheme,
 * raster, mirroring, mouse mode and view, or save a screenshot.
 */
using ACS.SPiiPlusNET;
using LorsaNo.Base;
using Plot3D;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static LorsaNo.Base.DebugDfn;
using static Plot3D.Editor3D;
using Timer = System.Windows.Forms.Timer;

namespace LorsaNo
{
    public partial class EtalonForm : Form
    {
        // 定义控件和变量

        /// <summary>
        /// 拖动选中点时的绘图类型，决定可移动的坐标
        /// </summary>
        private enum eDemo
        {
            TV_SCREEN,
            LOGO_FULL,
            WIREFRAME,
            PARTITION,
            SURFACE_1,
            SURFACE_2,
            PLUS_SHAPE,
            BAR_GRAPH
        }

        private static Timer refresh_timer = new Timer();

        /// <summary>
        /// Index of the next filtered point to send; points below it have already been sent. Being
        /// static, it is shared by every EtalonForm instance.
        /// </summary>
        private static int currentIndex = 0;
        /// <summary>
        /// Selects how OnSelectEvent lets a Ctrl-drag move points; while it holds its default
        /// TV_SCREEN, points move in all three coordinates.
        /// </summary>
        private eDemo me_Demo;
        private eColorScheme me_ColorScheme;
        private cScatterData mi_SinusData;
        private cPoint3D[] mi_Pyramid;
        private Timer mi_StatusTimer = new Timer();
        private cMessgData mi_MesgTop = new cMessgData("", -7, 7, Color.Blue, FontStyle.Bold, 9, "Tahoma");
        private cMessgData mi_MesgBottom = new cMessgData("", -7, -7, Color.Gray, FontStyle.Bold, 9, "Tahoma");
        private int ms32_AnimationAngle;
        private Timer mi_AnimationTimer = new Timer();
        /// <summary>
        /// Every G01 point parsed from the last imported file, in file order.
        /// </summary>
        private List<Point> etalon_points = new List<Point>();
        /// <summary>
        /// The subset of etalon_points inside the travel limits, in the same order; this is the
        /// list that is plotted, animated and sent to the axes.
        /// </summary>
        private List<Point> filteredPoints = new List<Point>();
        /// <summary>
        /// G04 F= values from the file, in file order; moveToPoint averages them and reads them as
        /// seconds.
        /// </summary>
        private List<int> dwellTimes = new List<int>();
        /// <summary>
        /// Pause in milliseconds that MoveToNextPoint waits before each send; it starts at 2000 and
        /// only moveToPoint replaces it.
        /// </summary>
        private double dwellTime = 2000;
        /// <summary>
        /// Measures the dwell across timer_move ticks; it is stopped and zeroed after each send and
        /// by the stop button.
        /// </summary>
        private readonly Stopwatch dwellWatch = new Stopwatch();

        private readonly MainForm mainForm;
        /// <summary>
        /// Controller connection taken from the main form; this form shares it rather than opening
        /// its own.
        /// </summary>
        private readonly Api _acs;

        /// <summary>
        /// Axes 0, 1 and 8 driven together by the multipoint and halt calls, with ACSC_NONE closing
        /// the list as the ACS API expects for axis arrays.
        /// </summary>
        public Axis[] axes = {
            Axis.ACSC_AXIS_0,
            Axis.ACSC_AXIS_1,
            Axis.ACSC_AXIS_8,
            Axis.ACSC_NONE
        };

        /// <summary>
        /// Needs the main form, whose controller connection, axis state, limit check and motion
        /// helpers this form calls.
        /// </summary>
        public EtalonForm(MainForm _mainForm)
        {
            InitializeComponent();
            mainForm = _mainForm;
            _acs = _mainForm._acs;
        }



        /// <summary>
        /// Read-only 3D coordinate from the etalon file; inside this form it hides
        /// System.Drawing.Point.
        /// </summary>
        public class Point
        {
            public double X { get; }
            public double Y { get; }
            public double Z { get; }

            public Point(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            /// <summary>
            /// Converts to the Telerik Point3D that mainForm.SetPositionXyz takes, copying X, Y and
            /// Z unchanged.
            /// </summary>
            public static Telerik.WinControls.UI.Point3D FromPoint(Point point)
            {
                return new Telerik.WinControls.UI.Point3D(point.X, point.Y, point.Z);
            }
        }


        /// <summary>
        /// Fills the view selectors and starts refresh_timer, then assigns the output box to
        /// textBox_Msg imported from DebugDfn.
        /// </summary>
        private void EtalonForm_Load(object sender, EventArgs e)
        {
            InitScatterPlot();

            textBox_Msg = text_etalon_info;
        }

        private void InitScatterPlot()
        {

            comboColors.Sorted = false;
            foreach (eColorScheme e in Enum.GetValues(typeof(eColorScheme)))
            {
                // Items are added in enum order, and the change handlers cast the combo position
                // straight back to eColorScheme, which holds only while the enum values run 0, 1,
                // 2 in declaration order.
                comboColors.Items.Add(e.ToString().Replace('_', ' '));
            }
            // Index 5 needs at least six color schemes; setting it fires
            // comboColors_SelectedIndexChanged, which plots nothing before an import.
            comboColors.SelectedIndex = 5;

            comboRaster.Sorted = false;
            foreach (eRaster e in Enum.GetValues(typeof(eRaster)))
            {
                comboRaster.Items.Add(e);
            }
            // Index 3 needs at least four eRaster values and fires
            // comboRaster_SelectedIndexChanged, which applies that raster to the view.
            comboRaster.SelectedIndex = 3;

            // Fires comboMouse_SelectedIndexChanged, which sets the first mouse mode and its help
            // text.
            comboMouse.SelectedIndex = 0;

            //Timer settings
            refresh_timer.Interval = 100;
            // refresh_timer is static. Each load of any EtalonForm adds one more OnAnimationTimer
            // handler to the same timer.
            refresh_timer.Tick += this.OnAnimationTimer;
            refresh_timer.Start();
        }


        /// <summary>
        /// Draws a test figure: with b_Lines false each point becomes a circle, with true the
        /// points form one connected line.
        /// </summary>
        private void DemoScatterPlot(bool b_Lines)
        {
            // Create color scheme object that defines all the colors used for this demo.
            this.comboColors.Enabled = true;

            this.me_ColorScheme = (eColorScheme)this.comboColors.SelectedIndex;



            this.checkMirrorX.Checked = this.editor3D.AxisX.Mirror;
            this.checkMirrorY.Checked = this.editor3D.AxisY.Mirror;

            // Create color scheme object that defines all the colors used for this demo.
            cColorScheme i_Colors = new cColorScheme(this.me_ColorScheme);

            // Create scatter data container.
            cScatterData i_Scatter = new cScatterData(i_Colors);

            // Create line container object.
            cLineData i_Lines = new cLineData(i_Colors);

            //List of 3D points to be connected with lines.
            List<cPoint3D> i_PointListForLine = new List<cPoint3D>();

            //Parametrized demo data, a sinus wave based helix and a conus
            for (double i_Parameter = -22.0; i_Parameter < 22.0; i_Parameter += 0.1)
            {
                // The parameter runs from -22 to just under 22 in steps of 0.1, about 440 points;
                // at t = -22 the point lies at radius 22 with Z = -22, and at t = 21.9 the radius
                // is 21.9 with Z = 7.3 after the division by 3.
                double i_X = Math.Cos(i_Parameter) * i_Parameter;
                double i_Y = Math.Sin(i_Parameter) * i_Parameter;
                double i_Z = i_Parameter;
                if (i_Z > 0)
                {
                    i_Z /= 3;
                }

                // X and Y are passed swapped, so the sine term becomes the plot's X.
                cPoint3D i_Point = new cPoint3D(i_Y, i_X, i_Z, "Scatter Point");

                if (b_Lines)
                {
                    i_PointListForLine.Add(i_Point);
                }
                else
                {
                    // Add a scatter dot to it.
                    i_Scatter.AddShape(i_Point, eScatterShape.Circle, 3);
                }
            }

            // Convert scatter data to lines instead.
            i_Lines.AddConnectedLines(i_PointListForLine, 3);

            // Clearing before adding makes the test figure replace whatever was shown.
            this.editor3D.Clear();
            this.editor3D.Normalize = eNormalize.Separate;

            // Feed scatter data to viewer.
            this.editor3D.AddRenderData(new cRenderData[] { i_Scatter, i_Lines });


            this.editor3D.Selection.HighlightColor = Color.FromArgb(90, 90, 90);
            // Routes clicks and drags on points to OnSelectEvent.
            this.editor3D.Selection.Callback = this.OnSelectEvent;

            // Define behavior of the selection system.
            // Define default behavior of selection.
            this.editor3D.Selection.MultiSelect = true;
            this.editor3D.Selection.Enabled = true;
            this.editor3D.UndoBuffer.Enabled = true;

            this.editor3D.Invalidate();
        }



        /// <summary>
        /// Selection callback from the editor: a plain single click on a point toggles its
        /// selection and asks for a repaint, and a Ctrl-drag moves every selected point by the
        /// mouse movement turned into 3D by ReverseProject. Any other event leaves the view
        /// unchanged.
        /// </summary>
        private eInvalidate OnSelectEvent(eSelEvent e_Event, Keys e_Modifiers, int s32_DeltaX, int s32_DeltaY, cObject3D i_Object)
        {
            eInvalidate e_Response = eInvalidate.NoChange;

            // Get state of modifier key to provide custom callback behavior.
            bool b_CtrlKeyDown = (e_Modifiers & Keys.Control) > 0;

            if (e_Event == eSelEvent.SingleClick && b_CtrlKeyDown == false && i_Object != null)
            {
                i_Object.Selected = !i_Object.Selected;
                e_Response = eInvalidate.Invalidate;
            }
            else if (e_Event == eSelEvent.MouseDrag && b_CtrlKeyDown)
            {
                //Deltas represent how much the mouse pointer has moved. This may have to be translated 
                //to represent how much the object should move.
                cPoint3D i_Delta = this.editor3D.ReverseProject(s32_DeltaX, s32_DeltaY);

                // Move all selected objects
                cPoint3D[] ai_Points = this.editor3D.Selection.GetSelectedPoints(eSelType.All);
                foreach (cPoint3D i_Point in ai_Points)
                {
                    switch (this.me_Demo)
                    {
                        case eDemo.TV_SCREEN:
                        case eDemo.LOGO_FULL:
                        case eDemo.WIREFRAME:
                        case eDemo.PARTITION:
                            // Free-form modes move the point in all three coordinates.
                            i_Point.Move(i_Delta.X, i_Delta.Y, i_Delta.Z);
                            break;
                        case eDemo.SURFACE_1:
                        case eDemo.SURFACE_2:
                        case eDemo.PLUS_SHAPE:
                        case eDemo.BAR_GRAPH:

                            // Do not allow Y-coordinate to be changed when in color plot mode.
                            i_Point.Move(0F, 0F, i_Delta.Z);
                            break;
                        default:
                            Debug.Assert(false);
                            break;
                    }
                }

                e_Response = eInvalidate.CoordSystem;
            }

            // Restart and initialize timer.
            this.mi_StatusTimer.Stop();
            // Stop followed by Start restarts mi_StatusTimer's interval from zero on every
            // callback.
            this.mi_StatusTimer.Start();

            return e_Response;
        }

        private void comboRaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast relies on InitScatterPlot having added the eRaster values in enum order.
            editor3D.Raster = (eRaster)comboRaster.SelectedIndex;
            editor3D.Invalidate();
        }

        private void checkMirrorY_CheckedChanged(object sender, EventArgs e)
        {
            editor3D.AxisY.Mirror = checkMirrorY.Checked;
            editor3D.Invalidate();
        }

        private void checkMirrorX_CheckedChanged(object sender, EventArgs e)
        {
            editor3D.AxisX.Mirror = checkMirrorX.Checked;
            editor3D.Invalidate();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Restores the fixed view coefficients and repaints.
            editor3D.SetCoefficients(1350, 70, 230, true);
            editor3D.Invalidate();
        }

        private void btnScreenshot_Click(object sender, EventArgs e)
        {
            // Prompt for filename.
            SaveFileDialog i_Save = new SaveFileDialog();
            i_Save.Title = "Save as PNG image";
            i_Save.Filter = "PNG Image|*.png";
            i_Save.DefaultExt = ".png";
            // A cancelled dialog returns without taking a screenshot.
            if (DialogResult.Cancel == i_Save.ShowDialog(this))
                return;

            // Generate screenshot.
            Bitmap bmp = this.editor3D.GetScreenshot();

            // Save screenshot as png file.
            try
            {
                bmp.Save(i_Save.FileName, ImageFormat.Png);
            }
            catch (Exception ex)
            {
                // A failed save only shows the message; the bitmap is disposed on both paths.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            bmp.Dispose();
        }

        private void comboMouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Positions follow the three items set in the designer; any other index trips the
            // debug assert and leaves the mouse mode unchanged.
            switch (comboMouse.SelectedIndex)
            {
                case 0:
                    this.editor3D.SetUserInputs(eMouseCtrl.L_Theta_R_Phi);
                    this.labelMouseInfo.Text = "鼠标左键：升高，鼠标右键：旋转";
                    break;
                case 1:
                    this.editor3D.SetUserInputs(eMouseCtrl.L_Theta_L_Phi);
                    this.labelMouseInfo.Text = "鼠标左键：升高和旋转";
                    break;
                case 2:
                    this.editor3D.SetUserInputs(eMouseCtrl.M_Theta_M_Phi);
                    this.labelMouseInfo.Text = "鼠标中键：升高和旋转";
                    break;
                default:
                    Debug.Assert(false);
                    break;
            }
            // Appended after the switch, so every mode shows the shared Shift, Ctrl and Alt help.
            this.labelMouseInfo.Text += ",  鼠标左键 + SHIFT：移动、鼠标左键 + CTRL 或滚轮：缩放、鼠标左键 + ALT：选择";
        }

        private void comboColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.me_ColorScheme = (eColorScheme)this.comboColors.SelectedIndex;
            // Replots the points inside the travel limits, as the import does. Nothing is drawn
            // before the first import.
            if (etalon_points.Count > 0)
            {
                PointScatterPlot(filteredPoints);
            }
        }


        /// <summary>
        /// 点之间的立即移动
        /// </summary>
        private void moveToPoint()
        {
            DebugDfn.AddLogText("添加到运动队列", Color.Empty);

            // Each of the three axes below is waited for up to this many milliseconds to report an
            // enabled motor.
            int timeout = 5000;

            if (mainForm.totalAxisEnabled == false)
            {
                DebugDfn.AddLogText("存在电机未使能", Color.Empty);
                _acs.WaitMotorEnabled(Axis.ACSC_AXIS_0, 1, timeout);
                _acs.WaitMotorEnabled(Axis.ACSC_AXIS_1, 1, timeout);
                _acs.WaitMotorEnabled(Axis.ACSC_AXIS_8, 1, timeout);
            }

            // Averages the G04 values and scales by 1000, so they are read as seconds: F=1 and F=3
            // give 2000 ms. Average throws on an empty sequence, so the file must hold at least
            // one G04 line.
            dwellTime = dwellTimes.Average() * 1000.0;
            DebugDfn.AddLogText("平均停顿时间（毫秒）：" + dwellTime.ToString(), Color.Empty);
            // Opens a multipoint motion on the listed axes with dwellTime at each point; AddPointM
            // queues the points and EndSequenceM closes the sequence.
            _acs.MultiPointM(MotionFlags.ACSC_NONE, axes, dwellTime);

            if (filteredPoints.Count == 0)
            {
                DebugDfn.AddLogText("没有点", Color.Empty);
            } else
            {
                DebugDfn.AddLogText("待添加点的数量：" + filteredPoints.Count.ToString(), Color.Empty);
                foreach (var point in filteredPoints)
                {
                    // The order matches axes: axis 0 gets Y, axis 1 gets X and axis 8 gets Z.
                    double[] positions = { point.Y, point.X, point.Z };
                    _acs.AddPointM(axes, positions);
                    DebugDfn.AddLogText("添加点：" + positions[0].ToString() + " " + positions[1].ToString() + " " + positions[2].ToString(), Color.Empty);
                }
                DebugDfn.AddLogText("已添加点的数量：" + filteredPoints.Count.ToString(), Color.Empty);
                _acs.EndSequenceM(axes);


                // Restarts the main form's counting once the whole sequence is queued.
                mainForm.StopCounting();
                mainForm.StartCounting();
            }

        }

        /// <summary>
        /// Starts the point-by-point run; the motors are waited for first, and the timers start
        /// only when there are points to send.
        /// </summary>
        private void btn_startmove_Click(object sender, EventArgs e)
        {
            int timeout = 5000;

            if(mainForm.totalAxisEnabled == false)
            {
                DebugDfn.AddLogText("存在电机未使能", Color.Empty);
                _acs.WaitMotorEnabled(Axis.ACSC_AXIS_0, 1, timeout);
                _acs.WaitMotorEnabled(Axis.ACSC_AXIS_1, 1, timeout);
                _acs.WaitMotorEnabled(Axis.ACSC_AXIS_8, 1, timeout);
            }


            if (filteredPoints.Count == 0)
            {
                MessageBox.Show("没有需要移动的点，请先导入", "ERROR");
            } else
            {
                DebugDfn.AddLogText("待添加点的数量：" + filteredPoints.Count.ToString(), Color.Empty);
                // timer_move ticks every 500 ms and advances currentIndex, while refresh_timer
                // repaints the progress every 100 ms.
                timer_move.Start();
                refresh_timer.Start();

            }
        }

        /// <summary>
        /// Sends a halt to the axes, then stops counting and both timers even when the halt throws.
        /// </summary>
        private void btn_stop_Click(object sender, EventArgs e)
        {
            DebugDfn.AddLogText("停止运动", Color.Empty);
            try
            {
                _acs.HaltM(axes);
                DebugDfn.AddLogText("立即停止 已发送命令", Color.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            mainForm.StopCounting();

            refresh_timer.Stop();
            timer_move.Stop();
            // The next start begins again from the first filtered point, with a whole dwell.
            currentIndex = 0;
            dwellWatch.Reset();
        }

        private void btn_etalon_import_Click(object sender, EventArgs e)
        {
            // Prompt for filename.
            OpenFileDialog i_mpf = new OpenFileDialog();
            i_mpf.Title = "导入Etalon文件";
            i_mpf.Filter = "Etalon文件|*.mpf";
            i_mpf.DefaultExt = ".mpf";
            // Only one .mpf file can be picked; cancelling leaves the current points untouched.
            i_mpf.Multiselect = false;
            if (DialogResult.Cancel == i_mpf.ShowDialog(this))
                return;
            string selectFilePath = i_mpf.FileName;

            DebugDfn.AddLogText("导入Etalon文件：" + selectFilePath, Color.Empty);
            parse_mpf_file(selectFilePath);
            // This completion log is written whatever parse_mpf_file returns.
            DebugDfn.AddLogText("Etalon文件解析完成", Color.Empty);
        }




        /// <summary>
        /// Replaces all point and dwell data with the file's contents, filters the points by
        /// MainForm.IsWithinLimit and plots them. Returns false only when the file is missing; read
        /// and number-parse failures propagate as exceptions.
        /// </summary>
        private bool parse_mpf_file(string mpf_file_path)
        {
            if (!File.Exists(mpf_file_path))
            {
                MessageBox.Show("文件不存在");
                return false;
            }

            // Cleared only after the file is known to exist, so a missing file keeps the previous
            // data.
            etalon_points.Clear();
            filteredPoints.Clear();
            dwellTimes.Clear();
            // Resets progress so the next run starts at the first point of the new file.
            currentIndex = 0;

            string[] lines = File.ReadAllLines(mpf_file_path); // 读取整个文件并按行分割


            // 正则表达式用于匹配坐标值 "G01 X5.54100 Y1.00 Z6.00"
            Regex regex = new Regex(@"G01 X(?<X>[-+]?\d*\.?\d+) Y(?<Y>[-+]?\d*\.?\d+) Z(?<Z>[-+]?\d*\.?\d+)");

            foreach (string line in lines)
            {
                // The pattern needs G01 followed by X, Y and Z in that order with single spaces;
                // lines in any other form add no point. Numbers may be signed and may lack an
                // integer part, such as -.5.
                Match match = regex.Match(line);
                // 如果行匹配坐标值，则插入数组
                if (match.Success)
                {
                    double x = double.Parse(match.Groups["X"].Value);
                    double y = double.Parse(match.Groups["Y"].Value);
                    double z = double.Parse(match.Groups["Z"].Value);
                    etalon_points.Add(new Point(x, y, z));
                }

                // 同时处理停顿指令
                Regex regex_dwellTime = new Regex(@"G04 F=(?<F>\d+)");
                // Checked on every line apart from the G01 match, so one line can give both a
                // point and a dwell. Only the digits right after F= are taken, so F=1.5 yields 1.
                Match match_dwellTime = regex_dwellTime.Match(line);
                if (match_dwellTime.Success)
                {
                    int dwell = int.Parse(match_dwellTime.Groups["F"].Value);
                    dwellTimes.Add(dwell);
                }
            }


            foreach (var point in etalon_points)
            {
                // Points outside the limits keep out of both the plot and the run; only the count
                // logged below shows how many remain.
                if (MainForm.IsWithinLimit(point))
                {
                    filteredPoints.Add(point);
                }
            }

            DebugDfn.AddLogText("过滤后的点集大小：" + filteredPoints.Count.ToString(), Color.Empty);

            PointScatterPlot(filteredPoints);
            return true;
        }

        /// <summary>
        /// Draws each given point as a size-3 circle in the selected color scheme and hooks up
        /// selection. Unlike the test figure, X and Y are passed in their own order.
        /// </summary>
        private void PointScatterPlot(List<Point> points)
        {
            // 绘图前 编辑绘图Clear, Invalidate  Normalize = eNormalize.Separate 
            editor3D.Clear();
            editor3D.Normalize = eNormalize.Separate;
            editor3D.Invalidate();


            // Create color scheme object that defines all the colors used for this demo.
            this.comboColors.Enabled = true;

            this.me_ColorScheme = (eColorScheme)this.comboColors.SelectedIndex;



            this.checkMirrorX.Checked = this.editor3D.AxisX.Mirror;
            this.checkMirrorY.Checked = this.editor3D.AxisY.Mirror;

            // Create color scheme object that defines all the colors used for this demo.
            cColorScheme i_Colors = new cColorScheme(this.me_ColorScheme);

            // Create scatter data container.
            cScatterData i_Scatter = new cScatterData(i_Colors);

            // Create line container object.
            cLineData i_Lines = new cLineData(i_Colors);

            //List of 3D points to be connected with lines.
            List<cPoint3D> i_PointListForLine = new List<cPoint3D>();

            foreach (var point in points)
            {
                cPoint3D i_Point = new cPoint3D(point.X, point.Y, point.Z, "Scatter Point");
                i_Scatter.AddShape(i_Point, eScatterShape.Circle, 3);
            }

            // Convert scatter data to lines instead.
            i_Lines.AddConnectedLines(i_PointListForLine, 3);

            this.editor3D.Clear();
            this.editor3D.Normalize = eNormalize.Separate;

            // Feed scatter data to viewer.
            this.editor3D.AddRenderData(new cRenderData[] { i_Scatter, i_Lines });


            this.editor3D.Selection.HighlightColor = Color.FromArgb(90, 90, 90);
            this.editor3D.Selection.Callback = this.OnSelectEvent;

            // Define behavior of the selection system.
            // Define default behavior of selection.
            this.editor3D.Selection.MultiSelect = true;
            this.editor3D.Selection.Enabled = true;
            this.editor3D.UndoBuffer.Enabled = true;

            this.editor3D.Invalidate();
        }


        /// <summary>
        /// Empties the view only; the point lists and progress stay, so a running refresh_timer
        /// draws them again on its next tick.
        /// </summary>
        private void btn_clear_Click(object sender, EventArgs e)
        {
            editor3D.Clear();
            editor3D.Normalize = eNormalize.Separate;
            editor3D.Invalidate();
        }

        private void btn_draw_test_Click(object sender, EventArgs e)
        {
            DemoScatterPlot(false);
        }

        /// <summary>
        /// Rebuilds the view from filteredPoints and currentIndex: points before the last sent one
        /// are green, the last sent is orange-red (both size 5), and the rest are gray at size 3.
        /// With currentIndex = 3, points 0 and 1 are green, 2 is orange-red and 3 onward gray; with
        /// 0 all are gray. An empty list leaves the view as it is.
        /// </summary>
        private void OnAnimationTimer(object sender, EventArgs e)
        {
            cScatterData i_Scatter = new cScatterData();
         
            for (int i = 0; i < filteredPoints.Count; i++)
            {
                if (i < currentIndex - 1)
                {
                    cPoint3D i_Point = new cPoint3D(filteredPoints[i].X, filteredPoints[i].Y, filteredPoints[i].Z, "Scatter Point");
                    i_Scatter.AddShape(i_Point, eScatterShape.Circle, 5, new SolidBrush(Color.Green)); // For filled shapes.

                } else if (i == currentIndex - 1)
                {
                    cPoint3D i_Point = new cPoint3D(filteredPoints[i].X, filteredPoints[i].Y, filteredPoints[i].Z, "Scatter Point");
                    i_Scatter.AddShape(i_Point, eScatterShape.Circle, 5, new SolidBrush(Color.OrangeRed)); // For filled shapes.
                }
                else
                {
                    cPoint3D i_Point = new cPoint3D(filteredPoints[i].X, filteredPoints[i].Y, filteredPoints[i].Z, "Scatter Point");
                    i_Scatter.AddShape(i_Point, eScatterShape.Circle, 3, new SolidBrush(Color.Gray)); // For filled shapes.
                }

                this.editor3D.Clear();
                this.editor3D.Normalize = eNormalize.Separate;

                // Feed scatter data to viewer.
                this.editor3D.AddRenderData(new cRenderData[] { i_Scatter });


                this.editor3D.Invalidate();
            }
        }

        private void timer_move_Tick(object sender, EventArgs e)
        {
            // Advances only when the main form reports no motion.
            if (IsAtTarget())
            {
                MoveToNextPoint();
            }
        }

        /// <summary>
        /// Sends one point per call once the dwell has passed, or ends the run after the last
        /// point.
        /// </summary>
        private void MoveToNextPoint()
        {
            if (filteredPoints.Count > 0 && currentIndex < filteredPoints.Count)
            {
                // Waits dwellTime milliseconds at the reached point before each new target is
                // sent, counted over the move timer's ticks so the UI thread stays free.
                if (!dwellWatch.IsRunning)
                    dwellWatch.Start();
                // With a 500 ms tick and a 2000 ms dwell, the send falls on the first idle tick at
                // least 2000 ms after the watch started, about four ticks later; the first point
                // is delayed the same way.
                if (dwellWatch.ElapsedMilliseconds < dwellTime)
                    return;
                dwellWatch.Reset();
                Point point = filteredPoints[currentIndex];
                DebugDfn.AddLogText("下发指令:" + currentIndex.ToString() + " 点：" + point.X.ToString() + " " + point.Y.ToString() + " " + point.Z.ToString(), Color.Empty);
                // Incremented before sending, so currentIndex - 1 is the point just commanded,
                // which OnAnimationTimer colors orange-red.
                currentIndex++;


                mainForm.SetPositionXyz(Point.FromPoint(point));
            }
            else
            {
                // Reached on the first idle tick after the last send. timer_move stops and
                // progress resets, while refresh_timer keeps running and redraws all points gray.
                DebugDfn.AddLogText("All points have been visited.", Color.Empty);
                timer_move.Stop();
                currentIndex = 0;
            }
        }

        /// <summary>
        /// Reports only that the main form sees no motion; it does not compare the position with
        /// the point that was sent.
        /// </summary>
        private bool IsAtTarget()
        {
            return !mainForm.GetIsMoving();
        }
    }
}
