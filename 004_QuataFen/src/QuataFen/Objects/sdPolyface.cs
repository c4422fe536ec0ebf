using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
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
            if (drawArea != null && drawArea.shadeGouraud)
                geom.Y39vykXqn.Add(this);
            else if (ShadedOn || (drawArea != null && drawArea.shadeFlat))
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
            render.sdin_Render_SetShadeModel();
            float[] colour = FaceColour();
            for (int i = 0; i < FaceList.Count; i++)
            {
                Face3d face = FaceList[i];
                render.DrawPolygon(new Point3DList(face.GetCorners()), face.fz(), colour);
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
                Point3D[] normals = new Point3D[face.fy.Length];
                for (int j = 0; j < normals.Length; j++)
                    normals[j] = Vertices[Math.Abs(face.fy[j])].nQqF4vTZ8;
                render.DrawPolygon(face.GetCorners(), normals, colour);
            }
        }

        private float[] FaceColour()
        {
            float[] colour = (float[])LineColor.gAsDv5ac0.Clone();
            colour[3] = 1f - Transparency / 255f;
            return colour;
        }

        public void DrawWireEx(sdRender render) { throw new NotImplementedException(); }
        public bool DrawPolyfaceFast(sdRender render) { throw new NotImplementedException(); }
        public void DrawReflection(sdRender render) { throw new NotImplementedException(); }
        public void DrawShadow(sdRender render) { throw new NotImplementedException(); }
        public void DrawShadowStencil(sdRender render) { throw new NotImplementedException(); }
    }
}
