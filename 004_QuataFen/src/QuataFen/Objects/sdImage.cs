using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;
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
            internal set { texture = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWireObj(sdRender render)
        {
            render.DrawTexture(texture.textureIds[0], vertexList.ToArray());
        }

        /// <summary>Draws the picture over its corners.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawImage(sdRender render)
        {
            DrawWireObj(render);
        }

        /// <summary>
        /// An IMAGE record under the context's next handle, as WriteSections writes the images: the
        /// insertion point, the vectors of one pixel along the picture's width and height, its
        /// size in pixels and the handle of its texture's image definition, clipped to the
        /// whole picture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Handle = context.MaxHandle++;
            Point3D insertion = vertexList[0];
            Point3D u = sdMath.Vector(vertexList[1], insertion) * (1.0 / texture.Width);
            Point3D v = sdMath.Vector(vertexList[3], insertion) * (1.0 / texture.Height);
            WriteDxfHead(context, "IMAGE");
            context.WriteString(100, "AcDbRasterImage");
            context.WriteInt(90, 0);
            context.WriteCoordinates(10, insertion.x, insertion.y, insertion.z);
            context.WriteCoordinates(11, u.x, u.y, u.z);
            context.WriteCoordinates(12, v.x, v.y, v.z);
            context.WriteDouble(13, texture.Width);
            context.WriteDouble(23, texture.Height);
            context.WriteHexValue(340, drawArea.TextureMng.DefinitionHandle(texture, context));
            context.WriteInt(70, 3);
            context.WriteInt(280, 0);
            context.WriteInt(281, 50);
            context.WriteInt(282, 50);
            context.WriteInt(283, 0);
            context.WriteInt(71, 1);
            context.WriteInt(91, 2);
            context.WriteDouble(14, -0.5);
            context.WriteDouble(24, -0.5);
            context.WriteDouble(14, texture.Width - 0.5);
            context.WriteDouble(24, texture.Height - 0.5);
        }

        /// <summary>The picture's file; the corners are the entity's vertices.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(texture.FileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            texture = file.FindTexture(reader.ReadString());
        }
    }
}
