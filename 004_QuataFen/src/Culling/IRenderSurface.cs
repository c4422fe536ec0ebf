using System;
using System.Collections.Generic;

namespace Culling
{
    public interface IRenderSurface
    {
        bool IntersectsSphere(double a0, double a1, double a2, double a3);
    }
}
