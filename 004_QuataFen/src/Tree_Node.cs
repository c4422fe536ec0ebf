using System;
using System.Collections.Generic;

public partial class Tree_Node
{

    public enum CSG_Operation
    {
        ANDOPT,
    }
}
