using System;
using System.Collections.Generic;
using JBRfI4eRBg5M2qk1wuV;
using QuataFen.Objects;
using QuataFen.Objects.Constants;

namespace BlockInsertion
{
    public partial class BlockTool
    {
        public string b1mSDxBWA { get; set; }
        public AddBlockType cyZgdcOtX { get; set; }
        public InsertMode gLbsJNCjT { get; set; }
        public void Initialize(sdDrawArea a0) { throw new NotImplementedException(); }
        public void InitializeDrawing(sdDrawArea a0) { throw new NotImplementedException(); }
    }
}
