using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdLeader : QuataFen.Objects.sdBase
    {
        public string AnnotationHandle { get; set; }
        public void AssignAnnotation(sdBase a0) { throw new NotImplementedException(); }
    }
}
