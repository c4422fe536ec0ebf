using System;
using System.Collections.Generic;

namespace RuntimeSupport
{
    public static class Bootstrapper
    {
        public static void Initialize() { throw new NotImplementedException(); }
        public static void JudgementCanRun() { throw new NotImplementedException(); }
        public static void YmHxBIozQysQa() { throw new NotImplementedException(); }
    }
}
