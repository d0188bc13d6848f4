/*
 * Extension methods that build a Unity scene asset path from a Scenes value and load sprites from
 * resources for letter cells, wheel reward types and level numbers.
 */
namespace Extensions
{
	using Models.Constraints;
	using Models.Constants;
	using UnityEngine;
	using Infrastructure;
	using Utilities;

	public static class EnumExtensions
	{
		public static string GetPath(this Scenes scenes)
		{
			return $"Assets/Scenes/{scenes}.unity";
		}

		public static Sprite GetSprite(this CellValue cellValue)
		{
			// The :00 format pads the numeric value to two digits, so a cell value of 5 loads
			// spr_letter_05.
			return ResourceManager.LoadResource<Sprite>($"Sprites/Letters/spr_letter_{(int)cellValue:00}");
		}

		public static Sprite GetSprite(this WheelsFortuneRewardType rewardType)
		{
			return ResourceManager.LoadResource<Sprite>($"Sprites/Hints/spr_{rewardType}");
		}

		public static Sprite ToSprite(this int levelValue)
		{
			return ResourceManager.LoadResource<Sprite>($"Sprites/LevelNumbers/spr_Level_{levelValue:00}");
		}
	}
}
