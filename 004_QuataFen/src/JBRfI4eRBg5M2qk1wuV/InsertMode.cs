using System;
using System.Collections.Generic;

namespace JBRfI4eRBg5M2qk1wuV
{
    public enum InsertMode
    {
        definition,
        insert,
    }
}
