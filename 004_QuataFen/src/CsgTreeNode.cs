/*
 * Declares a node type whose only member is a one-value operation enumeration.
 */
using System;
using System.Collections.Generic;

public class CsgTreeNode
{

    public enum CSG_Operation
    {
        ANDOPT,
    }
}
