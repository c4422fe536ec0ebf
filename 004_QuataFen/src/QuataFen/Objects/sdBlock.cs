using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdBlock
    {
        /// <summary>
        /// The block's name, the same as Name.
        /// </summary>
        public string jt { get { return Name; } set { Name = value; } }
        public void Move(Point3D a0) { throw new NotImplementedException(); }
        public string Name { get; set; }
        public bool PR5QKQkym { get; set; }
        public List<sdBase> blockP { get; set; }
        public List<sdBase> Entities { get; set; }
    }
}
