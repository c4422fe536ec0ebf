using System;
using System.Collections.Generic;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;

namespace SettingsStore
{
    /// <summary>
    /// Where a face of the first operand of a Boolean operation meets a face of the second: the
    /// segment the two share, or, when they lie in one plane, only the two faces.
    /// </summary>
    public class SolidFace
    {
        public static double nomalLineLen { get; set; }

        internal sd3dFace First;
        internal sd3dFace Second;
        internal Point3D Start;
        internal Point3D End;
        internal bool Coplanar;

        internal SolidFace(sd3dFace first, sd3dFace second, Point3D start, Point3D end)
        {
            First = first;
            Second = second;
            Start = start;
            End = end;
        }

        internal SolidFace(sd3dFace first, sd3dFace second)
        {
            First = first;
            Second = second;
            Coplanar = true;
        }
    }
}
