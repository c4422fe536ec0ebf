using System.Collections.Generic;

namespace ModelParsing
{
    /// <summary>The sections read from a model file.</summary>
    public class ModelContainer
    {
        public List<ModelSection> Sections = new List<ModelSection>();
    }
}
