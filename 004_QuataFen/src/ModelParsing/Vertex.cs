using System;
using System.Collections.Generic;

namespace ModelParsing
{
    public partial class Vertex
    {
        public Vertex(double a0, double a1, double a2) { }
    }
}
