/*
 * Bundles float coordinate and colour buffers with their vertex and index counts, a tolerance, an
 * origin and a transform.
 */
namespace Meshing.Data
{
   internal class MeshData
   {
       public float[] Coordinates,Colors;
       public int VertexCount, IndexCount;
       public double Tolerance;
       public QuataFen.sdGeometry.Point3D Origin;
       public QuataFen.sdGeometry.sdMatrix Transform;
   }
}
