using System;
using System.Collections.Generic;
using DxfOutput;
using QuataFen.Objects;
using System.IO;

namespace DxfImport
{
    public static class EntityWriter
    {
        internal static void Write(StreamWriter a0, DxfWriteContext a1, sdDrawArea a2) { throw new NotImplementedException(); }
    }
}
