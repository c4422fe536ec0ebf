using System;
using System.Collections.Generic;

public class Tree_Node
{

    public enum CSG_Operation
    {
        ANDOPT,
    }
}
