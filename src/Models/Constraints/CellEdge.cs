/*
 * Eight directions around a cell, listed row by row from the upper row down, plus None.
 */
namespace Models.Constraints
{
	public enum CellEdge
	{
		None,
		UpperLeft,
		Upper,
		UpperRight,
		Left,
		Right,
		DownerLeft,
		Downer,
		DownerRight
	}
}
