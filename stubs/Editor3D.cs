// Stand-in for Plot3D.Editor3D, a 3D plotting control (a renderer), and its types. It draws flat,
// with no 3D projection: each point at its X and Y, scaled to fit the control when the data is
// added. Only the members that LorsaNo calls are here; the view settings only keep their values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Plot3D
{
    public class Editor3D : UserControl
    {
        public enum eColorScheme { Monochrome, Rainbow_Bright, Rainbow_Dark, Blue_Red, Green_Yellow, Gray_Black }
        public enum eRaster { Off, MainAxes, Raster, Labels }
        public enum eMouseCtrl { L_Theta_R_Phi, L_Theta_L_Phi, M_Theta_M_Phi }
        public enum eNormalize { Separate }
        public enum eLegendPos { BottomLeft }
        public enum eTooltip { All }
        public enum eSelEvent { SingleClick, MouseDrag }
        public enum eInvalidate { NoChange, Invalidate, CoordSystem }
        public enum eSelType { All }
        public enum eScatterShape { Circle }

        public delegate eInvalidate delSelectHandler(eSelEvent e_Event, Keys e_Modifiers, int s32_DeltaX, int s32_DeltaY, cObject3D i_Object);

        public class cObject3D
        {
            public bool Selected { get; set; }
        }

        public class cPoint3D : cObject3D
        {
            public double X { get; private set; }
            public double Y { get; private set; }
            public double Z { get; private set; }
            public string Tooltip { get; }

            public cPoint3D(double X, double Y, double Z, string Tooltip)
            {
                this.X = X;
                this.Y = Y;
                this.Z = Z;
                this.Tooltip = Tooltip;
            }

            public void Move(double dX, double dY, double dZ)
            {
                X += dX;
                Y += dY;
                Z += dZ;
            }
        }

        public class cShape3D
        {
            public cPoint3D Point;
            public int Size;
            public Brush Brush;
        }

        public class cLine3D
        {
            public cPoint3D Start, End;
            public int Width;
        }

        public class cColorScheme
        {
            private readonly Color[] colors;

            public cColorScheme(eColorScheme e_Scheme)
            {
                switch (e_Scheme)
                {
                    case eColorScheme.Monochrome: colors = new[] { Color.Black }; break;
                    case eColorScheme.Rainbow_Bright: colors = new[] { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red }; break;
                    case eColorScheme.Rainbow_Dark: colors = new[] { Color.Navy, Color.Teal, Color.Green, Color.Olive, Color.Maroon }; break;
                    case eColorScheme.Blue_Red: colors = new[] { Color.Blue, Color.Purple, Color.Red }; break;
                    case eColorScheme.Green_Yellow: colors = new[] { Color.Green, Color.YellowGreen, Color.Gold }; break;
                    default: colors = new[] { Color.Gray, Color.DimGray, Color.Black }; break;
                }
            }

            /// <summary>The colour at a place from 0 to 1 along the scheme.</summary>
            public Color GetColor(double d_Fraction)
            {
                return colors[(int)Math.Round(Math.Max(0, Math.Min(1, d_Fraction)) * (colors.Length - 1))];
            }
        }

        public abstract class cRenderData
        {
            public cColorScheme Colors;
        }

        public class cScatterData : cRenderData
        {
            public readonly List<cShape3D> Shapes = new List<cShape3D>();

            public cScatterData(cColorScheme i_Colors = null)
            {
                Colors = i_Colors;
            }

            public cShape3D AddShape(cPoint3D i_Point, eScatterShape e_Shape, int s32_Size, Brush i_Brush = null)
            {
                cShape3D i_Shape = new cShape3D { Point = i_Point, Size = s32_Size, Brush = i_Brush };
                Shapes.Add(i_Shape);
                return i_Shape;
            }
        }

        public class cLineData : cRenderData
        {
            public readonly List<cLine3D> Lines = new List<cLine3D>();

            public cLineData(cColorScheme i_Colors)
            {
                Colors = i_Colors;
            }

            public cLine3D[] AddConnectedLines(List<cPoint3D> i_Points, int s32_Width)
            {
                cLine3D[] i_New = new cLine3D[Math.Max(0, i_Points.Count - 1)];
                for (int i = 0; i < i_New.Length; i++)
                    i_New[i] = new cLine3D { Start = i_Points[i], End = i_Points[i + 1], Width = s32_Width };
                Lines.AddRange(i_New);
                return i_New;
            }
        }

        public class cMessgData
        {
            public string Text;
            public int PosX, PosY, FontSize;
            public Color Color;
            public FontStyle Style;
            public string FontName;

            public cMessgData(string s_Text, int s32_PosX, int s32_PosY, Color c_Color, FontStyle e_Style, int s32_FontSize, string s_FontName)
            {
                Text = s_Text;
                PosX = s32_PosX;
                PosY = s32_PosY;
                Color = c_Color;
                Style = e_Style;
                FontSize = s32_FontSize;
                FontName = s_FontName;
            }
        }

        public class cAxis
        {
            public bool Mirror { get; set; }
        }

        public class cUndoBuffer
        {
            public bool Enabled { get; set; }
        }

        public class cSelection
        {
            private readonly Editor3D editor;

            public Color HighlightColor { get; set; }
            public delSelectHandler Callback { get; set; }
            public bool MultiSelect { get; set; }
            public bool Enabled { get; set; }

            public cSelection(Editor3D i_Editor)
            {
                editor = i_Editor;
            }

            public cPoint3D[] GetSelectedPoints(eSelType e_Type)
            {
                return editor.Points().Where(p => p.Selected).Distinct().ToArray();
            }
        }

        private const int MARGIN = 20;
        private readonly List<cRenderData> renderData = new List<cRenderData>();
        private double minX, minY, minZ, spanX = 1, spanY = 1, spanZ = 1;
        private Point lastMouse;

        public Color BorderColorFocus { get; set; }
        public Color BorderColorNormal { get; set; }
        public Color TopLegendColor { get; set; }
        public eLegendPos LegendPos { get; set; }
        public eTooltip TooltipMode { get; set; }
        public eNormalize Normalize { get; set; }
        public eRaster Raster { get; set; }
        public eMouseCtrl MouseControl { get; private set; }
        public double[] Coefficients { get; private set; }
        public cAxis AxisX { get; } = new cAxis();
        public cAxis AxisY { get; } = new cAxis();
        public cUndoBuffer UndoBuffer { get; } = new cUndoBuffer();
        public cSelection Selection { get; }

        public Editor3D()
        {
            Selection = new cSelection(this);
            DoubleBuffered = true;
        }

        public void Clear()
        {
            renderData.Clear();
        }

        /// <summary>Adds the data and fits the view to all points held.</summary>
        public void AddRenderData(params cRenderData[] i_Data)
        {
            renderData.AddRange(i_Data);
            cPoint3D[] i_All = Points().ToArray();
            if (i_All.Length == 0)
                return;
            minX = i_All.Min(p => p.X);
            minY = i_All.Min(p => p.Y);
            minZ = i_All.Min(p => p.Z);
            spanX = Math.Max(i_All.Max(p => p.X) - minX, 1e-9);
            spanY = Math.Max(i_All.Max(p => p.Y) - minY, 1e-9);
            spanZ = Math.Max(i_All.Max(p => p.Z) - minZ, 1e-9);
        }

        public void SetCoefficients(double d_Rho, double d_Theta, double d_Phi, bool b_Normalize)
        {
            Coefficients = new[] { d_Rho, d_Theta, d_Phi };
        }

        public void SetUserInputs(eMouseCtrl e_Control)
        {
            MouseControl = e_Control;
        }

        /// <summary>Turns a mouse movement in pixels into the same movement in data units.</summary>
        public cPoint3D ReverseProject(int s32_DeltaX, int s32_DeltaY)
        {
            return new cPoint3D(s32_DeltaX / Scale() * (AxisX.Mirror ? -1 : 1), -s32_DeltaY / Scale() * (AxisY.Mirror ? -1 : 1), 0, null);
        }

        public Bitmap GetScreenshot()
        {
            Bitmap i_Bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(i_Bitmap))
            {
                g.Clear(BackColor);
                Draw(g);
            }
            return i_Bitmap;
        }

        private IEnumerable<cPoint3D> Points()
        {
            foreach (cRenderData i_Data in renderData)
            {
                if (i_Data is cScatterData)
                    foreach (cShape3D i_Shape in ((cScatterData)i_Data).Shapes)
                        yield return i_Shape.Point;
                else
                    foreach (cLine3D i_Line in ((cLineData)i_Data).Lines)
                    {
                        yield return i_Line.Start;
                        yield return i_Line.End;
                    }
            }
        }

        private double Scale()
        {
            return Math.Max(1e-9, Math.Min((Width - 2 * MARGIN) / spanX, (Height - 2 * MARGIN) / spanY));
        }

        private PointF ToScreen(cPoint3D i_Point)
        {
            float x = (float)(MARGIN + (i_Point.X - minX) * Scale());
            float y = (float)(Height - MARGIN - (i_Point.Y - minY) * Scale());
            return new PointF(AxisX.Mirror ? Width - x : x, AxisY.Mirror ? Height - y : y);
        }

        private Color ColorOf(cRenderData i_Data, cPoint3D i_Point)
        {
            if (i_Point.Selected)
                return Selection.HighlightColor;
            return i_Data.Colors == null ? Color.Black : i_Data.Colors.GetColor((i_Point.Z - minZ) / spanZ);
        }

        private void Draw(Graphics g)
        {
            if (Raster != eRaster.Off)
            {
                g.DrawLine(Pens.DimGray, MARGIN, Height - MARGIN, Width - MARGIN, Height - MARGIN);
                g.DrawLine(Pens.DimGray, MARGIN, Height - MARGIN, MARGIN, MARGIN);
            }
            foreach (cRenderData i_Data in renderData)
            {
                if (i_Data is cLineData)
                {
                    foreach (cLine3D i_Line in ((cLineData)i_Data).Lines)
                        using (Pen i_Pen = new Pen(ColorOf(i_Data, i_Line.Start), i_Line.Width))
                            g.DrawLine(i_Pen, ToScreen(i_Line.Start), ToScreen(i_Line.End));
                    continue;
                }
                foreach (cShape3D i_Shape in ((cScatterData)i_Data).Shapes)
                {
                    PointF p = ToScreen(i_Shape.Point);
                    RectangleF r = new RectangleF(p.X - i_Shape.Size, p.Y - i_Shape.Size, 2 * i_Shape.Size, 2 * i_Shape.Size);
                    if (i_Shape.Brush != null && !i_Shape.Point.Selected)
                        g.FillEllipse(i_Shape.Brush, r);
                    else
                        using (Brush i_Brush = new SolidBrush(ColorOf(i_Data, i_Shape.Point)))
                            g.FillEllipse(i_Brush, r);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            lastMouse = e.Location;
            if (e.Button != MouseButtons.Left || !Selection.Enabled || Selection.Callback == null)
                return;
            cPoint3D i_Hit = renderData.OfType<cScatterData>().SelectMany(d => d.Shapes)
                .Where(s => Distance(ToScreen(s.Point), e.Location) <= Math.Max(s.Size, 4))
                .Select(s => s.Point).FirstOrDefault();
            if (i_Hit != null)
                Answer(Selection.Callback(eSelEvent.SingleClick, ModifierKeys, 0, 0, i_Hit));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && Selection.Enabled && Selection.Callback != null)
                Answer(Selection.Callback(eSelEvent.MouseDrag, ModifierKeys, e.X - lastMouse.X, e.Y - lastMouse.Y, null));
            lastMouse = e.Location;
        }

        private static double Distance(PointF a, Point b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        private void Answer(eInvalidate e_Response)
        {
            if (e_Response != eInvalidate.NoChange)
                Invalidate();
        }
    }
}
