/*
 * Writes a line as a DXF LINE record: the common head, the AcDbLine subclass marker, then both end
 * points.
 */
using System.IO;
using DxfOutput;

namespace QuataFen.Objects
{
    /// <summary>A line segment between VertexList[0] and VertexList[1].</summary>
    public class sdLine : sdBase
    {
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "LINE");
            context.WriteString(100, "AcDbLine");
            // Group 10 takes the start point and group 11 the end point, so the line needs at
            // least two vertices.
            context.WriteCoordinates(10, vertexList[0].x, vertexList[0].y, vertexList[0].z);
            context.WriteCoordinates(11, vertexList[1].x, vertexList[1].y, vertexList[1].z);
        }
    }
}
