using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using SurfaceShading;

namespace QuataFen.Objects
{
    /// <summary>
    /// A mesh of faces over shared vertices: VertexList holds the points, Vertices one sdVertex
    /// for each, and every face lists its corners by index into both. Shaded, it is drawn with
    /// its faces filled and lit; otherwise as the outlines of its faces.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdPolyface : sdBase, ShadedObject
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
            for (int i = 0; i < face.fy.Length; i++)
                face.fy[i] = face.fy[i] < 0 ? face.fy[i] + 1 : face.fy[i] - 1;
            face.Owner = this;
            FaceList.Add(face);
            for (int i = 0; i < face.fy.Length; i++)
            {
                sdVertex vertex = Vertices[Math.Abs(face.fy[i])];
                if (!vertex.GetFaces().Contains(face))
                    vertex.GetFaces().Add(face);
            }
        }

        /// <summary>Every vertex normal becomes the mean of the normals of the faces around it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReComputeFaceAndVertexNormal()
        {
            for (int i = 0; i < FaceList.Count; i++)
                FaceList[i].JlnPN7N1k();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void AddArrangeObject(Display.ArrangeContext geom)
        {
            if (ShadedOn)
                geom.KrErTykGF.Add(this);
            else
                base.AddArrangeObject(geom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWireObj(sdRender render)
        {
            for (int i = 0; i < FaceList.Count; i++)
                FaceList[i].BKaCKbMSx(render);
        }

        /// <summary>Each face filled in the line colour, lit by its own normal.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawShadedObj(sdRender render)
        {
            float[] colour = (float[])LineColor.gAsDv5ac0.Clone();
            colour[3] = 1f - Transparency / 255f;
            for (int i = 0; i < FaceList.Count; i++)
            {
                Face3d face = FaceList[i];
                render.DrawPolygon(new Point3DList(face.GetCorners()), face.fz(), colour);
            }
        }
    }
}
