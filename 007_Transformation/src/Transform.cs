/*
 * Declares Transform, a public class that so far has no members.
 */
namespace Transformation
{
    public class Transform
    {
    }
}
