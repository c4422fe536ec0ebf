using System;
using System.Collections.Generic;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;

namespace SettingsStore
{
    /// <summary>
    /// A segment along which a Boolean operation cuts faces: where a face of the first operand
    /// crosses one of the second, both; where two faces lie in one plane, an edge of one inside
    /// the other cuts only that other face, and the face on the edge's side is null.
    /// </summary>
    public class SolidFace
    {
        public static double nomalLineLen { get; set; }

        internal sd3dFace First;
        internal sd3dFace Second;
        internal Point3D Start;
        internal Point3D End;

        internal SolidFace(sd3dFace first, sd3dFace second, Point3D start, Point3D end)
        {
            First = first;
            Second = second;
            Start = start;
            End = end;
        }
    }
}
