namespace Models
{
    /// <summary>
    /// A grid cell: PositionInRow is the row index, PositionInColumn the column index.
    /// </summary>
    public class UnityPoint
    {
        public int PositionInRow { get; set; }

        public int PositionInColumn { get; set; }
    }
}
