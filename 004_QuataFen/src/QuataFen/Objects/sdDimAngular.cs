using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    public partial class sdDimAngular : QuataFen.Objects.sdDimBase
    {
        public DimAngularType DimAngType { get; set; }
    }
}
