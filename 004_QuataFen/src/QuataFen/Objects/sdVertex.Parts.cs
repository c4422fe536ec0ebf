using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdVertex
    {
        /// <summary>The vertex normal.</summary>
        public Point3D nQqF4vTZ8
        {
            get { return Normal; }
            set { Normal = value; }
        }
    }
}
