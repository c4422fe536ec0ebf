/*
 * A surface that answers whether a sphere, given by centre and radius, intersects it.
 */
using System;
using System.Collections.Generic;

namespace Culling
{
    public interface IRenderSurface
    {
        bool IntersectsSphere(double x, double y, double z, double radius);
    }
}
