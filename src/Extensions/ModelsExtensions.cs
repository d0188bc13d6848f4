/*
 * Compares two UnityPoint values by column and row position; if either is null the result is
 * false, so two nulls are not equal.
 */
namespace Extensions
{
	using Models;

	public static class ModelsExtensions
	{
		public static bool IsEqual(this UnityPoint firstPoint, UnityPoint secondPoint)
		{
			if (firstPoint == null || secondPoint == null)
				return false;

			return firstPoint.PositionInColumn == secondPoint.PositionInColumn &&
				   firstPoint.PositionInRow == secondPoint.PositionInRow;
		}
	}
}
