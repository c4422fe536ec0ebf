/*
 * Gives sdVertex a second name for its normal: VertexNormal reads and writes Normal itself, so
 * both always hold one value.
 */
using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdVertex
    {
        /// <summary>The vertex normal.</summary>
        public Point3D VertexNormal
        {
            get { return Normal; }
            set { Normal = value; }
        }
    }
}
