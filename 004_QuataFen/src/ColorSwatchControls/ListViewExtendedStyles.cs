using System;
using System.Collections.Generic;

namespace ColorSwatchControls
{
    /// <summary>The list view extended styles (LVS_EX_*) that AddStyle and AddDefaultStyles send to the control.</summary>
    [Flags]
    public enum ListViewExtendedStyles
    {
        GridLines = 0x1,
        SubItemImages = 0x2,
        CheckBoxes = 0x4,
        TrackSelect = 0x8,
        HeaderDragDrop = 0x10,
        FullRowSelect = 0x20,
        OneClickActivate = 0x40,
        TwoClickActivate = 0x80,
        FlatScrollBars = 0x100,
        Regional = 0x200,
        InfoTip = 0x400,
        UnderlineHot = 0x800,
        UnderlineCold = 0x1000,
        MultiWorkAreas = 0x2000,
        LabelTip = 0x4000,
        BorderSelect = 0x8000,
        DoubleBuffer = 0x10000
    }
}
