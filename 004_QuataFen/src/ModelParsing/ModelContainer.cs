using System;
using System.Collections.Generic;

namespace ModelParsing
{
    public partial class ModelContainer
    {
        public List<ModelSection> u1xtGGqB2 { get; set; }
    }
}
