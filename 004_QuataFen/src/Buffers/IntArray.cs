/*
 * Holds an integer array together with a separate Length set to its allocated size.
 */
namespace Buffers
{
   internal class IntArray
   {
       public int[] Items;
       public int Length;
       public IntArray(int length)
        {
            Length = length;
            Items = new int[length];
        }
   }
}
