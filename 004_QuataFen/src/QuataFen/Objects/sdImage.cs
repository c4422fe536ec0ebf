using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A picture placed in the drawing: VertexList holds its corners, counter-clockwise from the
    /// insertion point at the lower left, and the texture is drawn over them.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdImage : sdBase
    {
        private sdTextureItem texture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdImage()
        {
            LicenseManager.Validate(typeof(sdImage));
            Closed = true;
        }

        /// <summary>
        /// The picture at insertion, width wide along the direction rotation degrees from X, and as
        /// high as the picture's aspect makes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal sdImage(sdTextureItem texture, Point3D insertion, double width, double rotation)
            : this()
        {
            this.texture = texture;
            double height = width * texture.Height / texture.Width;
            double angle = rotation * Math.PI / 180.0;
            Point3D along = new Point3D(Math.Cos(angle) * width, Math.Sin(angle) * width, 0);
            Point3D up = new Point3D(-Math.Sin(angle) * height, Math.Cos(angle) * height, 0);
            vertexList.Add(insertion);
            vertexList.Add(insertion + along);
            vertexList.Add(insertion + along + up);
            vertexList.Add(insertion + up);
        }

        public sdTextureItem Texture
        {
            get { return texture; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWireObj(sdRender render)
        {
            render.DrawTexture(texture.textureIds[0], vertexList.ToArray());
        }

        /// <summary>Draws the picture over its corners.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AqaUpGLQd(sdRender render)
        {
            DrawWireObj(render);
        }
    }
}
