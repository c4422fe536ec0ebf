using System;
using System.Collections.Generic;

namespace SettingsStore
{
    public partial class SolidFace
    {
        public static double nomalLineLen { get; set; }
    }
}
