using System;
using System.Collections.Generic;

namespace StringTable
{
    public static class StringTable
    {
        public static string Get(int a0) { throw new NotImplementedException(); }
        public static string GetString(int a0) { throw new NotImplementedException(); }
        public static string aml(int a0) { throw new NotImplementedException(); }
    }
}
