/*
 * Seven numbered tutorial steps, with zero as Undefined and Finished at 100.
 */
namespace Models.Constants
{
	public enum TutorialStep
	{
		Undefined = 0,
		FirstStep = 1,
		SecondStep = 2,
		ThirdStep = 3,
		FourthStep = 4,
		FifthStep = 5,
		SixthStep = 6,
		SeventhStep = 7,
		Finished = 100
	}
}
