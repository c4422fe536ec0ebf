using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    public partial class T_sd3dFace_Facets
    {
        public Point3DList GetFacetPoints() { throw new NotImplementedException(); }
    }
}
