/*
 * Enumerations for drawing and editing settings: tool and selection modes, object snaps, line
 * types and weights, code pages, dimension layout, text justification and view control. None of
 * them holds logic. Where no value is written, each member takes the int one above the member
 * before it, starting at 0. Inserting or reordering members therefore shifts every later value and
 * changes the meaning of any integer already kept or cast from them.
 */
using System;

namespace QuataFen.Objects.Constants
{
    public enum AddBlockType
    {
        retain,
        convert,
        delete,
    }

    public enum ByType
    {
        ByOwn,
        ByLayer,
        ByBlock,
    }

    /// <summary>
    /// The numbers in the member names are not their values: ANSI_1252 is 21 and DrawingDefault is
    /// 32, so a code page number cannot be cast straight to this enum.
    /// </summary>
    public enum CodePageEnum
    {
        SYSTEM,
        ASCII,
        ISO8859_1,
        ISO8859_2,
        ISO8859_3,
        ISO8859_4,
        DOS437,
        DOS850,
        DOS852,
        DOS855,
        DOS857,
        DOS860,
        DOS861,
        DOS863,
        MAC_ROMAN,
        BIG5,
        KSC5601,
        JOHAB,
        DOS866,
        ANSI_1250,
        ANSI_1251,
        ANSI_1252,
        GB2312,
        ANSI_1253,
        ANSI_1254,
        ANSI_1255,
        ANSI_1256,
        ANSI_1257,
        ANSI_874,
        ANSI_932,
        ANSI_1200,
        ANSI_1258,
        DrawingDefault,
    }

    public enum DimAngularType
    {
        normal,
        _3p,
    }

    public enum DimFitEnum
    {
        TextAndArrows,
        Arrows,
        Text,
        BestFit,
    }

    public enum DimTextHorJust
    {
        Align,
        Horizontal,
    }

    public enum DimTextVerJust
    {
        Center,
        Above,
    }

    public enum DimType
    {
        aligned,
        Rotated,
        Radial,
        Dimeter,
    }

    /// <summary>
    /// Numbering starts at 1, so a zero-initialised DimentionUnit field or default(DimentionUnit)
    /// holds 0, which matches no member, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum DimentionUnit
    {
        Scientific = 1,
        Decimal = 2,
        Engineering = 3,
        Architectural = 4,
        Fractional = 5,
        WinDesk = 6,
    }

    /// <summary>
    /// NumberOfDrawTools is a count sentinel equal to 48, the number of members before it including
    /// none. New tools must go before it, or the count is wrong.
    /// </summary>
    public enum DrawToolType
    {
        none,
        Arc,
        Circle,
        Select,
        Rectangle,
        Ellipse,
        Line,
        Polyline,
        Polygon,
        Point,
        Image,
        Dim,
        DimAlign,
        DimX,
        DimY,
        DimensionAngular,
        DimRadius,
        DimDiameter,
        DimLinear,
        ZoomWindow,
        Zoom,
        RubberBand,
        Text,
        lwPolyline,
        Curve,
        MainEx,
        Rotate,
        Revolve,
        Cloud,
        Donut,
        Ray,
        ConstructionLine,
        Extend,
        Fillet,
        Chamfer,
        Offset,
        Multiline,
        UCS,
        Paste,
        InsertBlock,
        Print,
        AddBlock,
        Trim,
        Pan,
        zoomRealtime,
        Orbit3D,
        Walk3D,
        Multiple_Select,
        NumberOfDrawTools,
    }

    /// <summary>
    /// NumberOfState follows the same count pattern as NumberOfDrawTools: it equals 3, the number
    /// of states before it.
    /// </summary>
    public enum DrawingState
    {
        DrawSelectObjectOnly,
        ucsIcon,
        RubberbandRect,
        NumberOfState,
    }

    /// <summary>
    /// count is 32, the number of line types before it. Shared names do not share values with
    /// LineTypeEnum: DASHED is 3 here but 0 there, because SOLID, ByLayer and ByBlock come first,
    /// so an integer cast between the two enums lands on a different line type.
    /// </summary>
    public enum EnumLineType
    {
        SOLID,
        ByLayer,
        ByBlock,
        DASHED,
        DASHED0,
        BORDER,
        BORDER2,
        BORDERX2,
        CENTER,
        CENTER2,
        CENTERX2,
        DASHDOT,
        DASHDOT0,
        DASHDOT2,
        DASHDOTDOT0,
        DASHDOTX2,
        DASHED2,
        DASHEDX2,
        DIVIDE,
        DIVIDE2,
        DIVIDEX2,
        DOT,
        DOT0,
        DOT2,
        DOTX2,
        HIDDEN,
        HIDDE2,
        HIDDENX2,
        INVISIBLE,
        PHANTOM,
        PHANTOM2,
        PHANTOMX2,
        count,
    }

    public enum HighLightConst
    {
        DASHED,
        Normal,
        Dot,
    }

    public enum LineTypeEnum
    {
        DASHED,
        DASHED0,
        BORDER,
        BORDER2,
        BORDERX2,
        CENTER,
        CENTER2,
        CENTERX2,
        DASHDOT,
        DASHDOT0,
        DASHDOT2,
        DASHDOTDOT0,
        DASHDOTX2,
        DASHED2,
        DASHEDX2,
        DIVIDE,
        DIVIDEX2,
        DOT,
        DOT0,
        DOT2,
        DOTX2,
        HIDDEN,
        HIDDEN2,
        INVISIBLE,
        PHANTOM,
        PHANTOM2,
        PHANTOMX2,
    }

    /// <summary>
    /// Unlike most enums here, the values are sparse and equal the number in each name, with
    /// ByBlock and ByLayer as negative values below lw_0. Adding 1 to a member does not give the
    /// next weight, so step through Enum.GetValues instead.
    /// </summary>
    public enum LineWeightEnum
    {
        ByBlock = -2,
        ByLayer = -1,
        lw_0 = 0,
        lw_5 = 5,
        lw_9 = 9,
        lw_13 = 13,
        lw_15 = 15,
        lw_18 = 18,
        lw_20 = 20,
        lw_25 = 25,
        lw_30 = 30,
        lw_35 = 35,
        lw_40 = 40,
        lw_50 = 50,
        lw_53 = 53,
        lw_60 = 60,
        lw_70 = 70,
        lw_80 = 80,
        lw_90 = 90,
        lw_100 = 100,
        lw_106 = 106,
        lw_120 = 120,
        lw_140 = 140,
        lw_158 = 158,
        lw_200 = 200,
        lw_211 = 211,
    }

    /// <summary>
    /// none is 0, so default(OSnapType) is none.
    /// </summary>
    public enum OSnapType
    {
        none,
        end,
        mid,
        center,
        perpendicular,
        intersection,
        Apparentintersect,
        tangent,
        nearest,
        insertion,
        node,
        quadrant,
    }

    /// <summary>
    /// Perspective is 0, so an unset ProjType field reads as Perspective.
    /// </summary>
    public enum ProjType
    {
        Perspective,
        Orthographic,
    }

    public enum SelectMode
    {
        none,
        netSelect,
        move,
        size,
    }

    public enum SelectionMode
    {
        All,
        AllInWindow,
        CrossWindow,
    }

    public enum SmoothSurType
    {
        NoFitted,
        QuadraticB,
        CubicB,
        BezierSur,
    }

    /// <summary>
    /// left, center, right and middle are 0 to 3, and the nine top, middle and bottom combinations
    /// follow as 4 to 12.
    /// </summary>
    public enum TextJustification
    {
        left,
        center,
        right,
        middle,
        topLeft,
        topCenter,
        topRight,
        middleLeft,
        middleCenter,
        middleRight,
        bottomLeft,
        bottomCenter,
        bottomRight,
    }

    public enum TextMoveEnum
    {
        KeepDimLineWithText,
        MoveTextAddLeader,
        MoveTextNoLeader,
    }

    public enum ViewMode
    {
        TOP,
        BOTTOM,
        LEFT,
        RIGHT,
        FRONT,
        REAR,
        SWISOMETRIC,
        SEISOMETRIC,
        NEISOMETRIC,
        NWISOMETRIC,
    }

    public enum ViewNavigation
    {
        NONE,
        ROTATE,
        ZOOM,
        PAN,
        WALK,
    }
}
