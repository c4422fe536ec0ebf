using System;
using System.Collections.Generic;

namespace ModelParsing
{
    public partial class ModelSection
    {
    }
}
