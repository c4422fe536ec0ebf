/*
 * Holds capture and image sizes as integers and a print extent as a double, with no logic.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public class PrinterAttribute
    {
        public int CaptureHeight { get; set; }
        public int ImageHeight { get; set; }
        public int ImageWidth { get; set; }
        public double PrintExtent { get; set; }
        public int CaptureWidth { get; set; }
    }
}
