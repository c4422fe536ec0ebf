/*
 * Builds the drawing's line-like and simple entities. Each method fills the vertex list, and for
 * circles, arcs and ellipses also a frame of axis points around the centre. A Create method then
 * hands the entity to AttachEntity only, and its Add twin calls it and passes the result to
 * AddObject. The Add methods with no Create twin build the entity here and go straight to
 * AddObject. Create results, such as the grip's rubber line, can be drawn without joining the
 * entity list.
 */
using System;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// Factories of the line-like entities. A Create method gives an entity attached to the
    /// drawing, with the active layer, colour and line type, but not listed among its entities;
    /// the matching Add method lists it as well. Angles are in degrees.
    /// </summary>
    public partial class sdDrawArea
    {
        public sdLine CreateLine(Point3D start, Point3D end)
        {
            sdLine line = new sdLine();
            // Vertex 0 is the start and vertex 1 the end; the grip edit builds a line with the
            // same point twice and then moves vertex 1 to follow the cursor.
            line.VertexList.Add(start);
            line.VertexList.Add(end);
            AttachEntity(line);
            return line;
        }

        public sdLine AddLine(Point3D start, Point3D end)
        {
            // The Create step attaches the line before AddObject lists it, so both paths set the
            // same fields.
            sdLine line = CreateLine(start, end);
            AddObject(line);
            return line;
        }

        public sdCircle CreateCircle(Point3D centre, double radius)
        {
            sdCircle circle = new sdCircle();
            // The centre is written into the first vertex slot by index rather than appended, and
            // the frame is built around the same centre so the two agree.
            circle.VertexList[0] = centre;
            circle.Frame = sdCircle.UnitFrame(centre);
            circle.Radius = radius;
            AttachEntity(circle);
            return circle;
        }

        /// <summary>A circle in the object coordinate system of matrix: centre in its coordinates.</summary>
        public sdCircle CreateCircle(Point3D centre, double radius, sdMatrix matrix)
        {
            sdCircle circle = new sdCircle();
            circle.VertexList[0] = centre;
            circle.Frame = sdCircle.UnitFrame(centre);
            circle.Radius = radius;
            // ApplyMatrix runs once centre, frame and radius are set, so it sees the finished
            // circle in the matrix's coordinates, and before AttachEntity.
            circle.ApplyMatrix(matrix);
            AttachEntity(circle);
            return circle;
        }

        public sdCircle AddCircle(Point3D centre, double radius)
        {
            sdCircle circle = CreateCircle(centre, radius);
            AddObject(circle);
            return circle;
        }

        public sdArc AddArc(Point3D centre, double startAngle, double endAngle, double radius)
        {
            sdArc arc = new sdArc();
            arc.VertexList[0] = centre;
            arc.Frame = sdCircle.UnitFrame(centre);
            // Both angles are stored as given; nothing here orders or wraps them.
            arc.StartAngle = startAngle;
            arc.EndAngle = endAngle;
            arc.Radius = radius;
            AddObject(arc);
            return arc;
        }

        /// <summary>A whole ellipse with its first radius along the direction rotation degrees from the X axis.</summary>
        public sdEllipse AddEllipse(Point3D centre, double majorRadius, double minorRadius, double rotation)
        {
            sdEllipse ellipse = new sdEllipse();
            ellipse.VertexList[0] = centre;
            // Degrees to radians: rotation 90 gives cos 0 and sin 1, so the first axis point is
            // centre + (0, 1, 0) and the second is centre + (-1, 0, 0).
            double angle = rotation * Math.PI / 180.0;
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            // The frame holds points, not directions: the ends of unit X, Y and Z axes offset from
            // the centre, then the centre itself; X and Y stay at right angles for any rotation.
            ellipse.Frame = new Point3D[]
            {
                centre + new Point3D(cos, sin, 0),
                centre + new Point3D(-sin, cos, 0),
                centre + new Point3D(0, 0, 1),
                centre
            };
            ellipse.SetRadii(majorRadius, minorRadius);
            AddObject(ellipse);
            return ellipse;
        }

        public sdPolyline CreatePolyline()
        {
            sdPolyline polyline = new sdPolyline();
            AttachEntity(polyline);
            return polyline;
        }

        public sdPolyline AddPolyline()
        {
            sdPolyline polyline = CreatePolyline();
            AddObject(polyline);
            return polyline;
        }

        /// <summary>A polyline through a copy of points.</summary>
        public sdPolyline AddPolyline(Point3DList points)
        {
            sdPolyline polyline = new sdPolyline();
            // Points are appended in order; an empty list still yields a polyline, with no
            // vertices, that is added.
            polyline.VertexList.AddRange(points);
            AddObject(polyline);
            return polyline;
        }

        public sdLwPolyline CreateLwPolyline()
        {
            sdLwPolyline polyline = new sdLwPolyline();
            AttachEntity(polyline);
            return polyline;
        }

        public sdLwPolyline AddLwPolyline()
        {
            sdLwPolyline polyline = CreateLwPolyline();
            AddObject(polyline);
            return polyline;
        }

        /// <summary>A ray from basePoint through throughPoint.</summary>
        public sdRay AddRay(Point3D basePoint, Point3D throughPoint)
        {
            sdRay ray = new sdRay();
            // Vertex 0 is the base; vertex 1 only fixes the direction.
            ray.VertexList.Add(basePoint);
            ray.VertexList.Add(throughPoint);
            AddObject(ray);
            return ray;
        }

        public sdConstructionLine CreateConstructionLine(Point3D first, Point3D second)
        {
            sdConstructionLine line = new sdConstructionLine();
            line.VertexList.Add(first);
            line.VertexList.Add(second);
            AttachEntity(line);
            return line;
        }

        public sdConstructionLine AddConstructionLine(Point3D first, Point3D second)
        {
            sdConstructionLine line = CreateConstructionLine(first, second);
            AddObject(line);
            return line;
        }

        /// <summary>A point with the active point size and style.</summary>
        public sdPoint AddPoint(Point3D position)
        {
            sdPoint point = new sdPoint();
            point.VertexList.Add(position);
            // Both values are 0 until assigned, as the constructor leaves these auto-properties at
            // their defaults.
            point.PointSize = ActivePointSize;
            point.PointStyle = ActivePointStyle;
            AddObject(point);
            return point;
        }

        /// <summary>A solid on a copy of its three or four corners.</summary>
        public sdSolid AddSolid(Point3DList corners)
        {
            sdSolid solid = new sdSolid();
            solid.VertexList.AddRange(corners);
            AddObject(solid);
            return solid;
        }

        public void Add3DFace(Point3D p0, Point3D p1, Point3D p2, Point3D p3)
        {
            sd3DFace face = new sd3DFace();
            // The corners are stored in argument order; unlike the other Add methods, this one
            // returns nothing.
            face.VertexList.Add(p0);
            face.VertexList.Add(p1);
            face.VertexList.Add(p2);
            face.VertexList.Add(p3);
            AddObject(face);
        }
    }
}
