/*
 * Windows Forms control that draws a list of 3D points with SharpGL. The constructor fills the
 * control with an OpenGLControl and hooks its init and draw events. SetPointCloud swaps in a new
 * list and invalidates the control, so the draw handler repaints every point as a 5-pixel red dot
 * on a blue background, with depth testing on. The list is kept by reference, so changes made to
 * it appear on the next redraw.
 */
using SharpGL;
using SharpGL.SceneGraph;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Point3D = Telerik.WinControls.UI.Point3D;

namespace LorsaNo.Base
{
    public class SharpGLViewportControl : UserControl
    {
        private readonly OpenGLControl openGLControl;
        private List<Point3D> pointCloud;
        private IContainer components = null;

        public SharpGLViewportControl()
        {
            InitializeComponent();

            openGLControl = new OpenGLControl()
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(openGLControl);

            // 初始化OpenGL
            openGLControl.OpenGLInitialized += OpenGLControl_OpenGLInitialized;
            openGLControl.OpenGLDraw += OpenGLControl_OpenGLDraw;

            // 初始化点云数据
            pointCloud = new List<Point3D>();
        }

        public void SetPointCloud(List<Point3D> points)
        {
            pointCloud = points;
            openGLControl.Invalidate();
        }

        private void OpenGLControl_OpenGLInitialized(object sender, EventArgs e)
        {
            OpenGL gl = openGLControl.OpenGL;
            gl.Enable(OpenGL.GL_DEPTH_TEST);
            // The clear colour is pure blue: red 0, green 0, blue 1, alpha 0.
            gl.ClearColor(0, 0, 1f, 0);
        }

        private void OpenGLControl_OpenGLDraw(object sender, RenderEventArgs args)
        {
            OpenGL gl = openGLControl.OpenGL;
            gl.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);

            // The identity matrix is loaded each frame, so point coordinates are drawn with no
            // transform.
            gl.LoadIdentity();

            // 开始绘制点
            gl.PointSize(5);
            gl.Begin(OpenGL.GL_POINTS);
            gl.Color(System.Drawing.Color.White);
            foreach (var point in pointCloud)
            {
                // Red is set for each point, replacing the white set before the loop.
                gl.Color(1f, 0f, 0f);
                gl.Vertex(point.X, point.Y, point.Z);
            }
            gl.End();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the container from InitializeComponent is disposed here; base.Dispose disposes
            // the child controls, including the GL control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
