using System;
using System.Collections.Generic;

namespace fd9FcmvIVgZ5tRg0YiD
{
    public interface IRenderSurface
    {
        bool gLbsJNCjT(double a0, double a1, double a2, double a3);
    }
}
