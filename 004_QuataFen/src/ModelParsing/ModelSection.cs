namespace ModelParsing
{
    /// <summary>A section of a model file.</summary>
    public class ModelSection
    {
    }
}
