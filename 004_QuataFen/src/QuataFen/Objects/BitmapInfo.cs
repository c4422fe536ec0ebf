/*
 * Plain settable bitmap header values, such as size, planes and compression, with no behaviour of
 * their own.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public class BitmapInfo
    {
        public int BitCount { get; set; }
        public int Compression { get; set; }
        public int Height { get; set; }
        public int Planes { get; set; }
        public int Size { get; set; }
        public int SizeImage { get; set; }
        public int Width { get; set; }
    }
}
