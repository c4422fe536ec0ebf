/*
 * Tells the block tool whether a click selects objects (definition) or picks the base point
 * (insert).
 */
using System;
using System.Collections.Generic;

namespace BlockInsertion
{
    public enum InsertMode
    {
        definition,
        insert,
    }
}
