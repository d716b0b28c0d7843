using ACS.SPiiPlusNET;
using LorsaNo.Base;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNo
{
    public partial class MainForm : Form
    {
        public Api _acs = new Api();

        /// <summary>
        /// The same axis order as EtalonForm.axes: Y on ACSC_AXIS_0, X on ACSC_AXIS_1 and Z on
        /// ACSC_AXIS_8, with ACSC_NONE ending the list.
        /// </summary>
        private readonly Axis[] axes = { Axis.ACSC_AXIS_0, Axis.ACSC_AXIS_1, Axis.ACSC_AXIS_8, Axis.ACSC_NONE };

        // 机台行程（毫米），边界包含在内
        private static readonly double XMin = -250, XMax = 250;
        private static readonly double YMin = -250, YMax = 250;
        private static readonly double ZMin = -50, ZMax = 50;

        private readonly Stopwatch runTime = new Stopwatch();

        public MainForm()
        {
            InitializeComponent();

            _acs.OpenCommEthernetTCP(ConfigurationManager.AppSettings["ControllerIp"], 701);
            _acs.EnableM(axes);
            DebugDfn.AddLog("电机使能：" + totalAxisEnabled.ToString());
        }

        /// <summary>
        /// True when all three axes report ACSC_MST_ENABLE.
        /// </summary>
        public bool totalAxisEnabled
        {
            get { return Motors().All(axis => (_acs.GetMotorState(axis) & MotorStates.ACSC_MST_ENABLE) != 0); }
        }

        public static bool IsWithinLimit(EtalonForm.Point point)
        {
            return point.X >= XMin && point.X <= XMax
                && point.Y >= YMin && point.Y <= YMax
                && point.Z >= ZMin && point.Z <= ZMax;
        }

        public void SetPositionXyz(Telerik.WinControls.UI.Point3D p)
        {
            _acs.ToPointM(MotionFlags.ACSC_NONE, axes, new double[] { p.Y, p.X, p.Z });
        }

        /// <summary>
        /// True while the last move is not done: an axis is moving or not yet in position.
        /// </summary>
        public bool GetIsMoving()
        {
            return Motors().Any(axis => (_acs.GetMotorState(axis) & (MotorStates.ACSC_MST_INPOS | MotorStates.ACSC_MST_MOVE)) != MotorStates.ACSC_MST_INPOS);
        }

        public void StartCounting()
        {
            runTime.Restart();
        }

        public void StopCounting()
        {
            runTime.Stop();
            label_runtime.Text = "运行时间：" + runTime.Elapsed.ToString(@"hh\:mm\:ss");
        }

        private Axis[] Motors()
        {
            return axes.Where(axis => axis != Axis.ACSC_NONE).ToArray();
        }

        private void btn_etalon_Click(object sender, EventArgs e)
        {
            new EtalonForm(this).Show();
        }
    }
}
