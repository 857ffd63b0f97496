// Small replacement of the ComponentOne FlexGrid for WinForms (a commercial library not
// available here), written from the calls this project makes. This file: the enums.
using System;

namespace C1.Win.C1FlexGrid
{
    /// <summary>How cells may be merged. Stored only; this grid never merges cells.</summary>
    public enum AllowMergingEnum
    {
        None = 0,
        Free = 1,
        RestrictRows = 2,
        RestrictCols = 3,
        RestrictAll = 4,
        FixedOnly = 5,
        Spill = 6,
        Nodes = 7,
        Custom = 8,
        Fixed = 9,
        Restrict = 10,
        Cells = 11,
        ColumnsAndCells = 12
    }

    /// <summary>Column sorting by clicking headers. Stored only; this grid never sorts.</summary>
    public enum AllowSortingEnum
    {
        None = 0,
        SingleColumn = 1,
        MultiColumn = 2
    }

    /// <summary>Which frozen areas the user may set. Stored only.</summary>
    [Flags]
    public enum AllowFreezingEnum
    {
        None = 0,
        Columns = 1,
        Rows = 2,
        Both = 3
    }

    /// <summary>Whether the user may resize rows or columns. Stored only.</summary>
    public enum AllowResizingEnum
    {
        None = 0,
        Columns = 1,
        Rows = 2,
        Both = 3
    }

    /// <summary>What Enter or Tab does when no cell is being edited (and after an edit).</summary>
    public enum KeyActionEnum
    {
        /// <summary>Stay on the cell (Enter then starts editing).</summary>
        None = 0,
        /// <summary>Move to the cell below.</summary>
        MoveDown = 1,
        /// <summary>Move to the next cell on the right, wrapping to the next row.</summary>
        MoveAcross = 2,
        /// <summary>Like MoveAcross, but leaves the grid after the last cell.</summary>
        MoveAcrossOut = 3
    }

    /// <summary>What the user selects with mouse and keyboard.</summary>
    public enum SelectionModeEnum
    {
        Default = 0,
        Cell = 1,
        CellRange = 2,
        Row = 3,
        RowRange = 4,
        Column = 5,
        ColumnRange = 6,
        ListBox = 7
    }

    /// <summary>Outline tree look. Stored only.</summary>
    [Flags]
    public enum TreeStyleFlags
    {
        None = 0,
        Lines = 1,
        Symbols = 2,
        ButtonBar = 4,
        Leaf = 8,
        Simple = Lines | Symbols,
        Complete = Lines | Symbols | ButtonBar | Leaf
    }

    /// <summary>Where subtotal rows go. Stored only.</summary>
    public enum SubtotalPositionEnum
    {
        AboveData = 0,
        BelowData = 1
    }

    /// <summary>What Clear removes.</summary>
    [Flags]
    public enum ClearFlags
    {
        Content = 1,
        Style = 2,
        UserData = 4,
        All = Content | Style | UserData
    }

    /// <summary>Text alignment in a cell; General puts numbers right and text left.</summary>
    public enum TextAlignEnum
    {
        LeftTop = 0,
        LeftCenter = 1,
        LeftBottom = 2,
        CenterTop = 3,
        CenterCenter = 4,
        CenterBottom = 5,
        RightTop = 6,
        RightCenter = 7,
        RightBottom = 8,
        GeneralTop = 9,
        GeneralCenter = 10,
        GeneralBottom = 11
    }
}

namespace C1.Win.C1FlexGrid.Util
{
    /// <summary>Placeholder so that <c>using C1.Win.C1FlexGrid.Util;</c> compiles.</summary>
    internal static class UtilNamespace
    {
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    /// <summary>Border drawn around the grid.</summary>
    public enum BorderStyleEnum
    {
        None = 0,
        FixedSingle = 1,
        Fixed3D = 2,
        Light3D = 3,
        XpThemes = 4
    }
}
