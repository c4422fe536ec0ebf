/*
 * Struct holding one name; the constructor ignores its int argument and starts Name as null.
 */
namespace Records
{
    internal struct NameHolder
   {
       public string Name;

       public NameHolder(int ignored)
       {
           Name = null;
       }
   }
}
