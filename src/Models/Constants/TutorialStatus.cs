/*
 * Tutorial state; Undefined is -1, so the zero default of this enum is Needed.
 */
namespace Models.Constants
{
	public enum TutorialStatus
	{
		Undefined = -1,
		Needed = 0,
		Finished = 1
	}
}
