using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Defines block name from copies of objects, with basePoint as the block's origin. With
        /// retain the objects stay in the drawing, with delete they are taken out of it, with
        /// convert they are replaced by an insert of the new block at basePoint. A name the
        /// drawing has already is not defined again: the answer is null and the drawing is left
        /// as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdBlock AddBlock(List<sdBase> objects, string name, Point3D basePoint, AddBlockType type)
        {
            if (blocks.Find(name) != null)
                return null;
            sdBlock block = new sdBlock();
            block.Name = name;
            foreach (sdBase entity in objects)
            {
                sdBase copy = entity.Clone();
                copy.Move(basePoint.InverseVec());
                block.Entities.Add(copy);
            }
            blocks.Add(block);
            if (type != AddBlockType.retain)
            {
                foreach (sdBase entity in objects)
                    RemoveObj(entity);
            }
            if (type == AddBlockType.convert)
                AddInsert(block).Move(basePoint);
            return block;
        }

        /// <summary>An insert of block at the origin, unscaled and unturned, part of the drawing but not listed.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdInsert CreateInsert(sdBlock block)
        {
            sdInsert insert = new sdInsert();
            insert.InitializeOCSAxis(new Point3D(0, 0, 0));
            insert.VertexList.Add(new Point3D(0, 0, 0));
            insert.AssignBlock(block);
            AttachEntity(insert);
            return insert;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdInsert AddInsert(sdBlock block)
        {
            sdInsert insert = CreateInsert(block);
            AddObject(insert);
            return insert;
        }

        /// <summary>A leader through three points, its arrow at the first, sized by the active dimension style.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdLeader AddLeader(Point3D arrowPoint, Point3D middle, Point3D end)
        {
            sdLeader leader = new sdLeader();
            leader.dimStyle.Copy(currentDimStyle);
            leader.VertexList.Add(arrowPoint);
            leader.VertexList.Add(middle);
            leader.VertexList.Add(end);
            leader.Frame = PlaneFrame(arrowPoint, 0);
            AddObject(leader);
            return leader;
        }

        /// <summary>A multiline of the "Standard" style, without vertices yet.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdMline AddMline()
        {
            sdMline mline = new sdMline();
            mline.MlineStyle = multiLineStyles.Find(sdMLineStyle.Standard);
            mline.Frame = PlaneFrame(new Point3D(0, 0, 0), 0);
            AddObject(mline);
            return mline;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimRotated AddRotatedDimension(Point3D first, Point3D second, Point3D location, double rotation)
        {
            sdDimBase dimension = CreateRotatedDimension(first, second, location, new sdMatrix(), rotation, currentDimStyle.ArrowBlock1, currentDimStyle.ArrowBlock2);
            AddObject(dimension);
            return (sdDimRotated)dimension;
        }

        /// <summary>
        /// The angle at vertex between the legs to first and second, on the side of arcPoint,
        /// where the dimension's arc runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimAngular AddAngularDimension(Point3D first, Point3D vertex, Point3D second, Point3D arcPoint)
        {
            sdDimBase dimension = CreateAngularDimension(first, vertex, second, arcPoint, currentDimStyle.ArrowBlock1, currentDimStyle.ArrowBlock2);
            AddObject(dimension);
            return (sdDimAngular)dimension;
        }

        /// <summary>
        /// A dimension of the distance from first to second along the direction rotation degrees
        /// from the X axis, its dimension line through location; the points and the direction are
        /// taken in the plane of ocs, which then places the dimension in the drawing. The
        /// dimension has the active layer, colour and dimension and text styles but is not listed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimBase CreateRotatedDimension(Point3D first, Point3D second, Point3D location, sdMatrix ocs, double rotation, string arrowBlock1, string arrowBlock2)
        {
            sdDimRotated dimension = new sdDimRotated();
            dimension.VertexList.Add(first);
            dimension.VertexList.Add(second);
            dimension.VertexList.Add(location);
            dimension.Frame = PlaneFrame(first, rotation);
            PrepareDimension(dimension, arrowBlock1, arrowBlock2);
            dimension.ApplyMatrix(ocs);
            return dimension;
        }

        /// <summary>A dimension of the distance from first to second, measured along the line between them.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimBase CreateAlignDimension(Point3D first, Point3D second, Point3D location, string arrowBlock1, string arrowBlock2)
        {
            double angle = Math.Atan2(second.y - first.y, second.x - first.x) * 180 / Math.PI;
            return CreateRotatedDimension(first, second, location, new sdMatrix(), angle, arrowBlock1, arrowBlock2);
        }

        /// <summary>
        /// The angle at vertex between the legs to first and second, on the side of arcPoint; not
        /// listed, like CreateRotatedDimension.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimBase CreateAngularDimension(Point3D first, Point3D vertex, Point3D second, Point3D arcPoint, string arrowBlock1, string arrowBlock2)
        {
            sdDimAngular dimension = new sdDimAngular();
            dimension.VertexList.Add(first);
            dimension.VertexList.Add(vertex);
            dimension.VertexList.Add(second);
            dimension.VertexList.Add(arcPoint);
            dimension.Frame = PlaneFrame(vertex, 0);
            PrepareDimension(dimension, arrowBlock1, arrowBlock2);
            return dimension;
        }

        /// <summary>
        /// The radius from center to a point on the curve, measured along that line, which is
        /// also the dimension line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimBase CreateRadialDimension(Point3D center, Point3D curvePoint, Point3D textPoint, string textOverride)
        {
            sdDimBase dimension = CreateAlignDimension(center, curvePoint, center, currentDimStyle.ArrowBlock1, currentDimStyle.ArrowBlock2);
            dimension.TextOverride = textOverride;
            dimension.Regen();
            return dimension;
        }

        /// <summary>The diameter between two opposite points of the curve, on the line through them.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDimBase CreateDiameterDimension(Point3D first, Point3D opposite, Point3D textPoint, string textOverride)
        {
            sdDimBase dimension = CreateAlignDimension(first, opposite, first, currentDimStyle.ArrowBlock1, currentDimStyle.ArrowBlock2);
            dimension.TextOverride = textOverride;
            dimension.Regen();
            return dimension;
        }

        /// <summary>Arrow blocks, the active dimension and text styles, then the active layer and colour.</summary>
        private void PrepareDimension(sdDimBase dimension, string arrowBlock1, string arrowBlock2)
        {
            dimension.ArrowBlock1 = arrowBlock1;
            dimension.ArrowBlock2 = arrowBlock2;
            dimension.TextStyle.CopyFrom(currentTextStyle);
            AttachEntity(dimension);
            dimension.SetDimStyle(currentDimStyle);
        }

        /// <summary>
        /// A frame at origin in the XY plane, its X axis turned angle degrees counter-clockwise:
        /// the ends of the X, Y and Z axes, then the origin.
        /// </summary>
        private static Point3D[] PlaneFrame(Point3D origin, double angle)
        {
            double radians = angle * Math.PI / 180;
            Point3D xAxis = new Point3D(Math.Cos(radians), Math.Sin(radians), 0);
            Point3D yAxis = new Point3D(-Math.Sin(radians), Math.Cos(radians), 0);
            return new Point3D[] { origin + xAxis, origin + yAxis, origin + new Point3D(0, 0, 1), origin };
        }
    }
}
