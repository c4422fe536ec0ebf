using System;
using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A 3D face on its four corners (the fourth equal to the third for a triangle). It is drawn
    /// as its edges; its generated points are its two triangles, (0, 1, 2) and (0, 2, 3).
    /// </summary>
    public class sd3DFace : sdBase
    {
        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = new Point3D[] { vertexList[0], vertexList[1], vertexList[2], vertexList[0], vertexList[2], vertexList[3] };
        }

        /// <summary>The unit normal of the face, from its first three corners.</summary>
        public Point3D FaceNormal()
        {
            return sdMath.Face_Normal(vertexList.ToArray());
        }

        /// <summary>Draws the face moved by offset: filled when fill is true, else its edges.</summary>
        public void DrawOffset(sdRender render, Point3D offset, bool fill)
        {
            Point3DList corners = new Point3DList();
            for (int i = 0; i < vertexList.Count; i++)
                corners.Add(vertexList[i] + offset);
            if (fill)
                render.DrawPolygon(corners);
            else
                render.DrawPolyline(corners, true);
        }

        internal override void DrawWireObj(sdRender render)
        {
            DrawOffset(render, new Point3D(0, 0, 0), false);
        }

        /// <summary>A 3DFACE record: the four corners in their order, all edges visible.</summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "3DFACE");
            context.WriteString(100, "AcDbFace");
            for (int i = 0; i < 4; i++)
            {
                Point3D p = vertexList[Math.Min(i, vertexList.Count - 1)];
                context.WriteCoordinates(10 + i, p.x, p.y, p.z);
            }
            context.WriteInt(70, 0);
        }
    }
}
