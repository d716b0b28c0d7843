// Stand-in for ACS.SPiiPlusNET, the .NET library of the ACS SPiiPlus motion controller (a device).
// It opens no connection: it keeps each axis's enabled flag and position, and every move ends at
// once, in position at its target. Only the members that LorsaNo calls are here.
using System;
using System.Collections.Generic;

namespace ACS.SPiiPlusNET
{
    public enum Axis
    {
        ACSC_NONE = -1,
        ACSC_AXIS_0 = 0,
        ACSC_AXIS_1 = 1,
        ACSC_AXIS_8 = 8
    }

    public enum MotionFlags
    {
        ACSC_NONE = 0
    }

    [Flags]
    public enum MotorStates
    {
        ACSC_MST_ENABLE = 0x01,
        ACSC_MST_INPOS = 0x10,
        ACSC_MST_MOVE = 0x20
    }

    public class Api
    {
        private readonly HashSet<Axis> enabled = new HashSet<Axis>();
        private readonly Dictionary<Axis, double> position = new Dictionary<Axis, double>();
        private double[] sequenceEnd;

        public void OpenCommEthernetTCP(string address, int port)
        {
        }

        public void EnableM(Axis[] axes)
        {
            foreach (Axis axis in AxisList(axes))
                enabled.Add(axis);
        }

        public MotorStates GetMotorState(Axis axis)
        {
            return MotorStates.ACSC_MST_INPOS | (enabled.Contains(axis) ? MotorStates.ACSC_MST_ENABLE : 0);
        }

        public void ToPointM(MotionFlags flags, Axis[] axes, double[] points)
        {
            int i = 0;
            foreach (Axis axis in AxisList(axes))
                position[axis] = points[i++];
        }

        public void HaltM(Axis[] axes)
        {
            sequenceEnd = null;
        }

        public void WaitMotorEnabled(Axis axis, int state, int timeout)
        {
            if (enabled.Contains(axis) != (state == 1))
                throw new TimeoutException("Axis " + (int)axis + " did not reach the enable state " + state + " in " + timeout + " ms");
        }

        public void MultiPointM(MotionFlags flags, Axis[] axes, double dwell)
        {
            sequenceEnd = null;
        }

        public void AddPointM(Axis[] axes, double[] points)
        {
            sequenceEnd = points;
        }

        public void EndSequenceM(Axis[] axes)
        {
            if (sequenceEnd != null)
                ToPointM(MotionFlags.ACSC_NONE, axes, sequenceEnd);
        }

        private static IEnumerable<Axis> AxisList(Axis[] axes)
        {
            for (int i = 0; i < axes.Length && axes[i] != Axis.ACSC_NONE; i++)
                yield return axes[i];
        }
    }
}
