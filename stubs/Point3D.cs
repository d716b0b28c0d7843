// Stand-in for Telerik.WinControls.UI.Point3D from the Telerik UI for WinForms library (commercial,
// not to be had here): a point with X, Y and Z.
namespace Telerik.WinControls.UI
{
    public class Point3D
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
