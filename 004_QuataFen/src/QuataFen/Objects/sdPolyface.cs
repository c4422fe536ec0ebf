using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;
using QuataFen.sdGeometry;
using RenderEffects;
using SurfaceShading;

namespace QuataFen.Objects
{
    /// <summary>
    /// A mesh of faces over shared vertices: VertexList holds the points, Vertices one sdVertex
    /// for each, and every face lists its corners by index into both. It is drawn as the document's
    /// SetShade chose: Gouraud shaded (lit through its vertex normals), flat shaded (each face lit
    /// by its own normal) or as the outlines of its faces; ShadedOn shades it flat in wireframe too.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdPolyface : sdBase, ShadedObject, GouraudObject
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdPolyface()
        {
            LicenseManager.Validate(typeof(sdPolyface));
            FaceList = new List<Face3d>();
            Vertices = new List<sdVertex>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal sdPolyface(Point3DList points)
            : this()
        {
            for (int i = 0; i < points.Count; i++)
                Vertices.Add(new sdVertex(points[i], this));
        }

        public List<Face3d> FaceList { get; set; }
        public List<sdVertex> Vertices { get; set; }
        public bool ShadedOn { get; set; }

        /// <summary>How transparent the shaded faces are, from 0 (opaque) to 255.</summary>
        public int Transparency { get; set; }

        /// <summary>
        /// Adds a face whose indices count from one, as in a polyface mesh of DXF; the face keeps
        /// them counting from zero, with their sign, and each of its corners lists the face.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFace(Face3d face)
        {
            for (int i = 0; i < face.VertexIndices.Length; i++)
                face.VertexIndices[i] = face.VertexIndices[i] < 0 ? face.VertexIndices[i] + 1 : face.VertexIndices[i] - 1;
            face.Owner = this;
            FaceList.Add(face);
            for (int i = 0; i < face.VertexIndices.Length; i++)
            {
                sdVertex vertex = Vertices[Math.Abs(face.VertexIndices[i])];
                if (!vertex.GetFaces().Contains(face))
                    vertex.GetFaces().Add(face);
            }
        }

        /// <summary>Every vertex normal becomes the mean of the normals of the faces around it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReComputeFaceAndVertexNormal()
        {
            for (int i = 0; i < FaceList.Count; i++)
                FaceList[i].RecalculateVertexNormals();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void AddArrangeObject(Display.ArrangeContext geom)
        {
            if (drawArea != null && drawArea.shadeGouraud)
                geom.Gouraud.Add(this);
            else if (ShadedOn || (drawArea != null && drawArea.shadeFlat))
                geom.Shaded.Add(this);
            else
                base.AddArrangeObject(geom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWireObj(sdRender render)
        {
            for (int i = 0; i < FaceList.Count; i++)
                FaceList[i].DrawOutline(render);
        }

        /// <summary>
        /// A polyface mesh POLYLINE: a VERTEX record for each point, then one for each face with
        /// its corners counted from one (negative for an invisible edge), a repeated last corner
        /// left out, and the SEQEND; these under the context's next handles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "POLYLINE");
            context.WriteString(100, "AcDbPolyFaceMesh");
            context.WriteInt(66, 1);
            context.WriteCoordinates(10, 0, 0, 0);
            context.WriteInt(70, 64);
            context.WriteInt(71, vertexList.Count);
            context.WriteInt(72, FaceList.Count);
            for (int i = 0; i < vertexList.Count; i++)
            {
                WriteDxfVertex(context, "AcDbPolyFaceMeshVertex", vertexList[i], 192);
            }
            foreach (Face3d face in FaceList)
            {
                WriteDxfVertex(context, "AcDbFaceRecord", new Point3D(0, 0, 0), 128);
                for (int i = 0; i < face.VertexIndices.Length; i++)
                {
                    int corner = face.VertexIndices[i] < 0 ? face.VertexIndices[i] - 1 : face.VertexIndices[i] + 1;
                    if (i == 0 || face.VertexIndices[i] != face.VertexIndices[i - 1])
                        context.WriteInt(71 + i, corner);
                }
            }
            WriteDxfEnd(context);
        }

        private void WriteDxfVertex(DxfWriteContext context, string subclass, Point3D point, int flags)
        {
            context.WriteString(0, "VERTEX");
            context.NextHandle();
            context.WriteString(100, "AcDbEntity");
            context.WriteString(8, LayerName);
            context.WriteString(100, "AcDbVertex");
            context.WriteString(100, subclass);
            context.WriteCoordinates(10, point.x, point.y, point.z);
            context.WriteInt(70, flags);
        }

        /// <summary>The faces by their corners, counted from zero, then whether shaded and how transparent.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(FaceList.Count);
            foreach (Face3d face in FaceList)
            {
                writer.Write(face.VertexIndices.Length);
                foreach (int corner in face.VertexIndices)
                    writer.Write(corner);
            }
            writer.Write(ShadedOn);
            writer.Write(Transparency);
        }

        /// <summary>Reads the faces over a vertex for each point, and their normals.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            Vertices = new List<sdVertex>();
            for (int i = 0; i < vertexList.Count; i++)
                Vertices.Add(new sdVertex(i, this));
            FaceList = new List<Face3d>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                List<int> corners = new List<int>();
                int cornerCount = reader.ReadInt32();
                for (int k = 0; k < cornerCount; k++)
                {
                    // AddFace takes corners counted from one.
                    int corner = reader.ReadInt32();
                    corners.Add(corner < 0 ? corner - 1 : corner + 1);
                }
                Face3d face = new Face3d(0, 0, 0, 0);
                face.VertexIndices = corners.ToArray();
                AddFace(face);
            }
            ShadedOn = reader.ReadBoolean();
            Transparency = reader.ReadInt32();
            ReComputeFaceAndVertexNormal();
        }

        /// <summary>Each face filled in the line colour, lit by its own normal.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawShadedObj(sdRender render)
        {
            render.sdin_Render_SetShadeModel();
            float[] colour = FaceColour();
            for (int i = 0; i < FaceList.Count; i++)
            {
                Face3d face = FaceList[i];
                render.DrawPolygon(new Point3DList(face.GetCorners()), face.GetNormal(), colour);
            }
        }

        /// <summary>Each face filled in the line colour, lit by the normals of its corners.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawGouroundObj(sdRender render)
        {
            render.sdin_Render_SetShadeModel();
            float[] colour = FaceColour();
            for (int i = 0; i < FaceList.Count; i++)
            {
                Face3d face = FaceList[i];
                Point3D[] normals = new Point3D[face.VertexIndices.Length];
                for (int j = 0; j < normals.Length; j++)
                    normals[j] = Vertices[Math.Abs(face.VertexIndices[j])].VertexNormal;
                render.DrawPolygon(face.GetCorners(), normals, colour);
            }
        }

        private float[] FaceColour()
        {
            float[] colour = (float[])LineColor.Components.Clone();
            colour[3] = 1f - Transparency / 255f;
            return colour;
        }

        public void DrawWireEx(sdRender render)
        {
            DrawWireObj(render);
        }

        /// <summary>Fills each face lit by its own normal; false when there is no face to draw.</summary>
        public bool DrawPolyfaceFast(sdRender render)
        {
            if (FaceList.Count == 0)
                return false;
            DrawShadedObj(render);
            return true;
        }

        /// <summary>The mesh mirrored in the floor it stands on, the plane through its lowest point.</summary>
        public void DrawReflection(sdRender render)
        {
            double floor = FloorLevel();
            float[] colour = FaceColour();
            for (int i = 0; i < FaceList.Count; i++)
            {
                Point3D[] corners = FaceList[i].GetCorners();
                Array.Reverse(corners);
                for (int k = 0; k < corners.Length; k++)
                    corners[k] = new Point3D(corners[k].x, corners[k].y, 2 * floor - corners[k].z);
                Point3D normal = FaceList[i].GetNormal();
                render.DrawPolygon(new Point3DList(corners), new Point3D(normal.x, normal.y, -normal.z), colour);
            }
        }

        /// <summary>The faces that face upwards, laid flat on the floor in a dark half-transparent grey.</summary>
        public void DrawShadow(sdRender render)
        {
            float[] shadow = new float[] { 0.2f, 0.2f, 0.2f, 0.5f };
            foreach (Point3D[] outline in ShadowOutlines())
                render.FillPolygon(outline, shadow);
        }

        /// <summary>Writes the shadow into the stencil buffer, so that what follows is drawn only where it falls.</summary>
        public void DrawShadowStencil(sdRender render)
        {
            render.BeginDrawStencilFloor();
            foreach (Point3D[] outline in ShadowOutlines())
                render.DrawPolygon(new Point3DList(outline));
            render.EndDrawStencilFloor();
        }

        /// <summary>The lowest z of the mesh points, 0 when there are none.</summary>
        private double FloorLevel()
        {
            if (vertexList.Count == 0)
                return 0;
            double floor = double.MaxValue;
            for (int i = 0; i < vertexList.Count; i++)
                floor = Math.Min(floor, vertexList[i].z);
            return floor;
        }

        private List<Point3D[]> ShadowOutlines()
        {
            double floor = FloorLevel();
            List<Point3D[]> outlines = new List<Point3D[]>();
            for (int i = 0; i < FaceList.Count; i++)
            {
                if (FaceList[i].GetNormal().z <= 0)
                    continue;
                Point3D[] corners = FaceList[i].GetCorners();
                for (int k = 0; k < corners.Length; k++)
                    corners[k] = new Point3D(corners[k].x, corners[k].y, floor);
                outlines.Add(corners);
            }
            return outlines;
        }
    }
}
