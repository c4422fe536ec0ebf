using System.Drawing;

namespace QuataFen.Objects
{
    /// <summary>
    /// The cross is the pair of arms (primary colour, grid size); the pick box is the square
    /// (secondary colour, tick length).
    /// </summary>
    public partial class sdCursor
    {
        public Color CrossColor() { return GetPrimaryColor(); }
        public void SetCrossColor(Color value) { SetPrimaryColor(value); }
        public double CrossSize() { return GetGridSize(); }
        public void SetCrossSize(double value) { SetGridSize(value); }
        public Color PickBoxColor() { return GetSecondaryColor(); }
        public void SetPickBoxColor(Color value) { SetSecondaryColor(value); }
        public void SetPickBoxSize(double value) { SetTickLength(value); }
    }
}
