/*
 * An empty class; it declares no members and has no behaviour.
 */
using System;
using System.Collections.Generic;

namespace Overlays
{
    public class SnapMarker
    {
    }
}
