/*
 * Runs the chapter map screen. When the controller reports the screen shown, it reads the player's
 * last solved chapter number and sets one sprite and one glow flag for each of 22 chapter slots.
 * It also sets the map scroll position and plays the opening sound and animation. A tap on an
 * unlocked chapter stores its number in GameManager.SelectedChapterNumber and starts a coroutine
 * that closes the map and then opens the levels view. Back and close clear every glow and open the
 * main menu. The coroutine sets _isOpeningLevels and the shown callback clears it, which links the
 * two across visits.
 */
using System.Collections;
using Controllers;
using DataServices;
using Hellmade.Sound;
using Infrastructure;
using Menu.Controllers;
using Models.Constants;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

namespace Menu.ViewModels
{
	/// <summary>
	/// Slot numbers run 1 to 22 in the order First to Twentysecond. That number is what GetFlag,
	/// the glow checks and the click handlers compare against.
	/// </summary>
	public class ChaptersBindingViewModel : OblanixViewModel<ChaptersController>
	{
		// Set while the levels view is being opened, and cleared when the map is shown again.
		private bool _isOpeningLevels;
		/// <summary>
		/// Recomputed on each show from the tutorial step. The class only writes this value and
		/// never reads it.
		/// </summary>
		private readonly OblanixProp<bool> _showTutorialHand = new OblanixProp<bool>{};
		/// <summary>
		/// May be bound before or after the screen is shown. The MapAnimator setter covers the late
		/// case so OpenMap still fires.
		/// </summary>
		private readonly OblanixProp<Animator> _mapAnimator = new OblanixProp<Animator>{};
		private readonly OblanixProp<ScrollRect> _mapScroll = new OblanixProp<ScrollRect>{};
		/// <summary>
		/// Each slot's sprite is one of three states chosen by GetFlag on every show. Before the
		/// first show it holds the placeholder set in Awake.
		/// </summary>
		private readonly OblanixProp<Sprite> _firstFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _secondFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _thirdFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _forthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _fifthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _sixthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _seventhFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _eighthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _ninthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _tenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _eleventhFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _twelfthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _thirteenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _fourteenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _fifteenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _sixteenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _seventeenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _eighteenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _nineteenthFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _twentiethFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _twentyfirstFlag = new OblanixProp<Sprite>{};
		private readonly OblanixProp<Sprite> _twentysecondFlag = new OblanixProp<Sprite>{};
		/// <summary>
		/// After a show, at most one of these is true: the slot whose number equals the last solved
		/// chapter. With a last solved number of 0 or above 22, none is.
		/// </summary>
		private readonly OblanixProp<bool> _firstFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _secondFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _thirdFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _forthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _fifthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _sixthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _seventhFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _eighthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _ninthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _tenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _eleventhFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _twelfthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _thirteenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _fourteenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _fifteenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _sixteenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _seventeenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _eighteenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _nineteenthFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _twentiethFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _twentyfirstFlagGlow = new OblanixProp<bool>{};
		private readonly OblanixProp<bool> _twentysecondFlagGlow = new OblanixProp<bool>{};

		/// <summary>
		/// Written in OnIsShownChanged only; the getter just returns the stored value.
		/// </summary>
		public bool ShowTutorialHand
		{
			get => _showTutorialHand.Value;
			set => _showTutorialHand.Value = value;
		}

		/// <summary>
		/// Assigning this property can start the OpenMap animation, so assigning it is not a plain
		/// store.
		/// </summary>
		public Animator MapAnimator
		{
			get => _mapAnimator.Value;
			set
			{
				// Fires OpenMap only when a live animator replaces a missing one while the screen
				// is already shown. In that case OnIsShownChanged ran before the animator existed
				// and skipped its own trigger. Unity's bool test on an Object is false for null
				// and for destroyed objects.
				if (value && !_mapAnimator.Value && IsShown)
				{
					value.SetTrigger("OpenMap");
				}

				// The store comes after the check on purpose. Storing first would make the
				// old-value test always false for a non-null value, and the late OpenMap would
				// never fire.
				_mapAnimator.Value = value;
			}
		}

		/// <summary>
		/// Assigning a live ScrollRect jumps it straight to the position for the current progress.
		/// A scroll bound after the show is placed right away, not left at its default until the
		/// next show.
		/// </summary>
		public ScrollRect MapScroll
		{
			get => _mapScroll.Value;
			set
			{
				_mapScroll.Value = value;
				if (value)
				{
					// verticalNormalizedPosition runs from 0 at the bottom to 1 at the top.
					// GetScrollPosition's bands move the view upward as more chapters are solved.
					value.verticalNormalizedPosition = GetScrollPosition();
				}
			}
		}

		/// <summary>
		/// Each Flag property passes straight through to its OblanixProp. The getters return the
		/// Value stored there, and the setters replace it.
		/// </summary>
		public Sprite FirstFlag
		{
			get => _firstFlag.Value;
			set => _firstFlag.Value = value;
		}

		public Sprite SecondFlag
		{
			get => _secondFlag.Value;
			set => _secondFlag.Value = value;
		}

		public Sprite ThirdFlag
		{
			get => _thirdFlag.Value;
			set => _thirdFlag.Value = value;
		}

		public Sprite ForthFlag
		{
			get => _forthFlag.Value;
			set => _forthFlag.Value = value;
		}

		public Sprite FifthFlag
		{
			get => _fifthFlag.Value;
			set => _fifthFlag.Value = value;
		}

		public Sprite SixthFlag
		{
			get => _sixthFlag.Value;
			set => _sixthFlag.Value = value;
		}

		public Sprite SeventhFlag
		{
			get => _seventhFlag.Value;
			set => _seventhFlag.Value = value;
		}

		public Sprite EighthFlag
		{
			get => _eighthFlag.Value;
			set => _eighthFlag.Value = value;
		}

		public Sprite NinthFlag
		{
			get => _ninthFlag.Value;
			set => _ninthFlag.Value = value;
		}

		public Sprite TenthFlag
		{
			get => _tenthFlag.Value;
			set => _tenthFlag.Value = value;
		}

		public Sprite EleventhFlag
		{
			get => _eleventhFlag.Value;
			set => _eleventhFlag.Value = value;
		}

		public Sprite TwelfthFlag
		{
			get => _twelfthFlag.Value;
			set => _twelfthFlag.Value = value;
		}

		public Sprite ThirteenthFlag
		{
			get => _thirteenthFlag.Value;
			set => _thirteenthFlag.Value = value;
		}

		public Sprite FourteenthFlag
		{
			get => _fourteenthFlag.Value;
			set => _fourteenthFlag.Value = value;
		}

		public Sprite FifteenthFlag
		{
			get => _fifteenthFlag.Value;
			set => _fifteenthFlag.Value = value;
		}

		public Sprite SixteenthFlag
		{
			get => _sixteenthFlag.Value;
			set => _sixteenthFlag.Value = value;
		}

		public Sprite SeventeenthFlag
		{
			get => _seventeenthFlag.Value;
			set => _seventeenthFlag.Value = value;
		}

		public Sprite EighteenthFlag
		{
			get => _eighteenthFlag.Value;
			set => _eighteenthFlag.Value = value;
		}

		public Sprite NineteenthFlag
		{
			get => _nineteenthFlag.Value;
			set => _nineteenthFlag.Value = value;
		}

		public Sprite TwentiethFlag
		{
			get => _twentiethFlag.Value;
			set => _twentiethFlag.Value = value;
		}

		public Sprite TwentyfirstFlag
		{
			get => _twentyfirstFlag.Value;
			set => _twentyfirstFlag.Value = value;
		}

		/// <summary>
		/// Slot 22 is the last slot. GetScrollPosition's top band and the glow checks stop at 22 as
		/// well.
		/// </summary>
		public Sprite TwentysecondFlag
		{
			get => _twentysecondFlag.Value;
			set => _twentysecondFlag.Value = value;
		}

		/// <summary>
		/// Each Glow property passes straight through to its OblanixProp. OnBackPressed and
		/// ShowLevelViewModel set all of them to false before leaving the map.
		/// </summary>
		public bool FirstFlagGlow
		{
			get => _firstFlagGlow.Value;
			set => _firstFlagGlow.Value = value;
		}

		public bool SecondFlagGlow
		{
			get => _secondFlagGlow.Value;
			set => _secondFlagGlow.Value = value;
		}

		public bool ThirdFlagGlow
		{
			get => _thirdFlagGlow.Value;
			set => _thirdFlagGlow.Value = value;
		}

		public bool ForthFlagGlow
		{
			get => _forthFlagGlow.Value;
			set => _forthFlagGlow.Value = value;
		}

		public bool FifthFlagGlow
		{
			get => _fifthFlagGlow.Value;
			set => _fifthFlagGlow.Value = value;
		}

		public bool SixthFlagGlow
		{
			get => _sixthFlagGlow.Value;
			set => _sixthFlagGlow.Value = value;
		}

		public bool SeventhFlagGlow
		{
			get => _seventhFlagGlow.Value;
			set => _seventhFlagGlow.Value = value;
		}

		public bool EighthFlagGlow
		{
			get => _eighthFlagGlow.Value;
			set => _eighthFlagGlow.Value = value;
		}

		public bool NinthFlagGlow
		{
			get => _ninthFlagGlow.Value;
			set => _ninthFlagGlow.Value = value;
		}

		public bool TenthFlagGlow
		{
			get => _tenthFlagGlow.Value;
			set => _tenthFlagGlow.Value = value;
		}

		public bool EleventhFlagGlow
		{
			get => _eleventhFlagGlow.Value;
			set => _eleventhFlagGlow.Value = value;
		}

		public bool TwelfthFlagGlow
		{
			get => _twelfthFlagGlow.Value;
			set => _twelfthFlagGlow.Value = value;
		}

		public bool ThirteenthFlagGlow
		{
			get => _thirteenthFlagGlow.Value;
			set => _thirteenthFlagGlow.Value = value;
		}

		public bool FourteenthFlagGlow
		{
			get => _fourteenthFlagGlow.Value;
			set => _fourteenthFlagGlow.Value = value;
		}

		public bool FifteenthFlagGlow
		{
			get => _fifteenthFlagGlow.Value;
			set => _fifteenthFlagGlow.Value = value;
		}

		public bool SixteenthFlagGlow
		{
			get => _sixteenthFlagGlow.Value;
			set => _sixteenthFlagGlow.Value = value;
		}

		public bool SeventeenthFlagGlow
		{
			get => _seventeenthFlagGlow.Value;
			set => _seventeenthFlagGlow.Value = value;
		}

		public bool EighteenthFlagGlow
		{
			get => _eighteenthFlagGlow.Value;
			set => _eighteenthFlagGlow.Value = value;
		}

		public bool NineteenthFlagGlow
		{
			get => _nineteenthFlagGlow.Value;
			set => _nineteenthFlagGlow.Value = value;
		}

		public bool TwentiethFlagGlow
		{
			get => _twentiethFlagGlow.Value;
			set => _twentiethFlagGlow.Value = value;
		}

		public bool TwentyfirstFlagGlow
		{
			get => _twentyfirstFlagGlow.Value;
			set => _twentyfirstFlagGlow.Value = value;
		}

		public bool TwentysecondFlagGlow
		{
			get => _twentysecondFlagGlow.Value;
			set => _twentysecondFlagGlow.Value = value;
		}

		/// <summary>
		/// Runs once per object. It wires the show callback and sets neutral defaults, which
		/// OnIsShownChanged overwrites on every show.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			// initialize view

			Controller.OnIsShownChanged = OnIsShownChanged;

			// Placeholder sprite for every slot until the first show works out the real flag
			// states.
			FirstFlag = Singleton<GameManager>.Instance.NoImageSprite;
			SecondFlag = Singleton<GameManager>.Instance.NoImageSprite;
			ThirdFlag = Singleton<GameManager>.Instance.NoImageSprite;
			ForthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			FifthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			SixthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			SeventhFlag = Singleton<GameManager>.Instance.NoImageSprite;
			EighthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			NinthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			TenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			EleventhFlag = Singleton<GameManager>.Instance.NoImageSprite;
			TwelfthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			ThirteenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			FourteenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			FifteenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			SixteenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			SeventeenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			EighteenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			NineteenthFlag = Singleton<GameManager>.Instance.NoImageSprite;
			TwentiethFlag = Singleton<GameManager>.Instance.NoImageSprite;
			TwentyfirstFlag = Singleton<GameManager>.Instance.NoImageSprite;
			TwentysecondFlag = Singleton<GameManager>.Instance.NoImageSprite;

			// All glows start off so that no slot is highlighted before progress has been read.
			FirstFlagGlow = false;
			SecondFlagGlow = false;
			ThirdFlagGlow = false;
			ForthFlagGlow = false;
			FifthFlagGlow = false;
			SixthFlagGlow = false;
			SeventhFlagGlow = false;
			EighthFlagGlow = false;
			NinthFlagGlow = false;
			TenthFlagGlow = false;
			EleventhFlagGlow = false;
			TwelfthFlagGlow = false;
			ThirteenthFlagGlow = false;
			FourteenthFlagGlow = false;
			FifteenthFlagGlow = false;
			SixteenthFlagGlow = false;
			SeventeenthFlagGlow = false;
			EighteenthFlagGlow = false;
			NineteenthFlagGlow = false;
			TwentiethFlagGlow = false;
			TwentyfirstFlagGlow = false;
			TwentysecondFlagGlow = false;
		}

		/// <summary>
		/// Called by the controller on both show and hide. The data argument is not used here.
		/// </summary>
		private void OnIsShownChanged(bool shown, object data)
		{
			// Runs on every call, hide included, and before the shown check. Moving it inside the
			// if would skip it when the screen is hidden.
			Singleton<GameDataService>.Instance.UnlockFirstUpdateChapter();

			if (shown)
			{
				// Re-arms the chapter taps. Without this reset, after returning from the levels
				// view every tap would hit the early exit in ShowLevelViewModel and nothing would
				// open.
				_isOpeningLevels = false;
				// The hand shows only at TutorialStep.FirstStep. Any other step hides it.
				ShowTutorialHand = Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep;
				// The clip is fetched through a callback, and nothing after this line waits for
				// it. A null clip plays no sound.
				OblanixResource.AudioClips.chapters_in_async(clip =>
				{
					if(clip) Singleton<OblanixSoundManager>.Instance.StartPlay(clip, Audio.AudioType.UiSound);
				});

				// If the animator is not bound yet, nothing fires here; the MapAnimator setter
				// fires OpenMap when the binding arrives.
				if (MapAnimator)
				{
					MapAnimator.SetTrigger("OpenMap");
				}

				// Same late-binding split as the animator: the MapScroll setter handles a scroll
				// that is bound after this point.
				if (MapScroll)
				{
					MapScroll.verticalNormalizedPosition = GetScrollPosition();
				}

				// Read once so that all 22 sprites and glows are set from one consistent value.
				var lastSolvedChapterNumber = Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber();

				// Example with a last solved number of 5: slots 1 to 4 get the enabled flag, slot
				// 5 the current flag, and slots 6 to 22 the disabled flag.
				FirstFlag = GetFlag(lastSolvedChapterNumber, 1);
				SecondFlag = GetFlag(lastSolvedChapterNumber, 2);
				ThirdFlag = GetFlag(lastSolvedChapterNumber, 3);
				ForthFlag = GetFlag(lastSolvedChapterNumber, 4);
				FifthFlag = GetFlag(lastSolvedChapterNumber, 5);
				SixthFlag = GetFlag(lastSolvedChapterNumber, 6);
				SeventhFlag = GetFlag(lastSolvedChapterNumber, 7);
				EighthFlag = GetFlag(lastSolvedChapterNumber, 8);
				NinthFlag = GetFlag(lastSolvedChapterNumber, 9);
				TenthFlag = GetFlag(lastSolvedChapterNumber, 10);
				EleventhFlag = GetFlag(lastSolvedChapterNumber, 11);
				TwelfthFlag = GetFlag(lastSolvedChapterNumber, 12);
				ThirteenthFlag = GetFlag(lastSolvedChapterNumber, 13);
				FourteenthFlag = GetFlag(lastSolvedChapterNumber, 14);
				FifteenthFlag = GetFlag(lastSolvedChapterNumber, 15);
				SixteenthFlag = GetFlag(lastSolvedChapterNumber, 16);
				SeventeenthFlag = GetFlag(lastSolvedChapterNumber, 17);
				EighteenthFlag = GetFlag(lastSolvedChapterNumber, 18);
				NineteenthFlag = GetFlag(lastSolvedChapterNumber, 19);
				TwentiethFlag = GetFlag(lastSolvedChapterNumber, 20);
				TwentyfirstFlag = GetFlag(lastSolvedChapterNumber, 21);
				TwentysecondFlag = GetFlag(lastSolvedChapterNumber, 22);

				// With the same value of 5, only FifthFlagGlow becomes true; the other 21 are set
				// to false, clearing any glow left from an earlier show.
				FirstFlagGlow = lastSolvedChapterNumber == 1;
				SecondFlagGlow = lastSolvedChapterNumber == 2;
				ThirdFlagGlow = lastSolvedChapterNumber == 3;
				ForthFlagGlow = lastSolvedChapterNumber == 4;
				FifthFlagGlow = lastSolvedChapterNumber == 5;
				SixthFlagGlow = lastSolvedChapterNumber == 6;
				SeventhFlagGlow = lastSolvedChapterNumber == 7;
				EighthFlagGlow = lastSolvedChapterNumber == 8;
				NinthFlagGlow = lastSolvedChapterNumber == 9;
				TenthFlagGlow = lastSolvedChapterNumber == 10;
				EleventhFlagGlow = lastSolvedChapterNumber == 11;
				TwelfthFlagGlow = lastSolvedChapterNumber == 12;
				ThirteenthFlagGlow = lastSolvedChapterNumber == 13;
				FourteenthFlagGlow = lastSolvedChapterNumber == 14;
				FifteenthFlagGlow = lastSolvedChapterNumber == 15;
				SixteenthFlagGlow = lastSolvedChapterNumber == 16;
				SeventeenthFlagGlow = lastSolvedChapterNumber == 17;
				EighteenthFlagGlow = lastSolvedChapterNumber == 18;
				NineteenthFlagGlow = lastSolvedChapterNumber == 19;
				TwentiethFlagGlow = lastSolvedChapterNumber == 20;
				TwentyfirstFlagGlow = lastSolvedChapterNumber == 21;
				TwentysecondFlagGlow = lastSolvedChapterNumber == 22;
			}
		}

		/// <summary>
		/// Maps progress to one of four fixed scroll positions. It reads
		/// PlayerSaveData.LastSolvedChapterNumber directly, while the flags and click checks use
		/// GameDataService.GetLastSolvedChapterNumber().
		/// </summary>
		private float GetScrollPosition()
		{
			// Band for 0 to 5: the bottom of the map.
			if (0 <= Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber &&
			    Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber < 6)
			{
				return 0f;
			}

			// Band for 6 to 10. For example, a value of 8 fails the first test and passes this
			// one, giving 0.35.
			if (6 <= Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber &&
			    Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber < 11)
			{
				return 0.35f;
			}

			// Band for 11 to 16, giving 0.71.
			if (11 <= Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber &&
			    Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber < 17)
			{
				return 0.71f;
			}

			// Band for 17 to 22, giving the top of the map. This is the only band whose upper
			// bound is inclusive.
			if (17 <= Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber &&
			    Singleton<GameManager>.Instance.PlayerSaveData.LastSolvedChapterNumber <= 22)
			{
				return 1f;
			}

			// Negative values and values above 22 fall through every band and land at the bottom,
			// the same as a new player.
			return 0;
		}

		/// <summary>
		/// Compares a slot number with the last solved chapter number. An equal number gives the
		/// current flag, a lower slot gives the enabled flag, and a higher slot gives the disabled
		/// flag. With chapterNumber 0 every slot is disabled. With 23 or more every slot is enabled
		/// and none is current.
		/// </summary>
		private Sprite GetFlag(int chapterNumber, int flagNumber)
		{
			if (chapterNumber == flagNumber)
			{
				return OblanixResource.Sprites.spr_CurrentFlag;
			}

			if (chapterNumber > flagNumber)
			{
				return OblanixResource.Sprites.spr_EnabledFlag;
			}

			return OblanixResource.Sprites.spr_DisabledFlag;
		}

		/// <summary>
		/// Shared by the platform back action and the close button through OnCloseButtonClickEvent.
		/// </summary>
		protected override void OnBackPressed()
		{
			// Does nothing while the map is hidden or any popup is open, so back closes the popup
			// path first and never leaves the map underneath it.
			if (IsShown && !PopupController.Instance.IsAnyPopupShown)
			{
				FirstFlagGlow = false;
				SecondFlagGlow = false;
				ThirdFlagGlow = false;
				ForthFlagGlow = false;
				FifthFlagGlow = false;
				SixthFlagGlow = false;
				SeventhFlagGlow = false;
				EighthFlagGlow = false;
				NinthFlagGlow = false;
				TenthFlagGlow = false;
				EleventhFlagGlow = false;
				TwelfthFlagGlow = false;
				ThirteenthFlagGlow = false;
				FourteenthFlagGlow = false;
				FifteenthFlagGlow = false;
				SixteenthFlagGlow = false;
				SeventeenthFlagGlow = false;
				EighteenthFlagGlow = false;
				NineteenthFlagGlow = false;
				TwentiethFlagGlow = false;
				TwentyfirstFlagGlow = false;
				TwentysecondFlagGlow = false;
				// Glows are cleared before switching. They are recomputed on the next show, and
				// _isOpeningLevels is not touched here.
				Controller.ShowView(typeof(MainMenuController));
			}
		}

		/// <summary>
		/// Clears the highlights, plays the closing sound and animation, then waits 1.35 seconds
		/// before opening the levels view. Shortening the wait cuts off the CloseMap animation. The
		/// selected chapter is read from GameManager only after the wait, so a tap on another chapter
		/// in between picks the chapter that opens, and starts no second opening.
		/// </summary>
		IEnumerator ShowLevelViewModel()
		{
			// Runs when an earlier tap in this visit has already started the transition. The extra
			// coroutine ends at once, giving one CloseMap trigger and one ShowView per visit.
			if (_isOpeningLevels) yield break;
			// Set before the first yield, so a tap in the same frame already sees it.
			_isOpeningLevels = true;
			FirstFlagGlow = false;
			SecondFlagGlow = false;
			ThirdFlagGlow = false;
			ForthFlagGlow = false;
			FifthFlagGlow = false;
			SixthFlagGlow = false;
			SeventhFlagGlow = false;
			EighthFlagGlow = false;
			NinthFlagGlow = false;
			TenthFlagGlow = false;
			EleventhFlagGlow = false;
			TwelfthFlagGlow = false;
			ThirteenthFlagGlow = false;
			FourteenthFlagGlow = false;
			FifteenthFlagGlow = false;
			SixteenthFlagGlow = false;
			SeventeenthFlagGlow = false;
			EighteenthFlagGlow = false;
			NineteenthFlagGlow = false;
			TwentiethFlagGlow = false;
			TwentyfirstFlagGlow = false;
			TwentysecondFlagGlow = false;
			
			// Same callback pattern as the opening sound: a null clip plays nothing, and the wait
			// below starts without waiting for the load.
			OblanixResource.AudioClips.chapters_out_async(clip =>
			{
				if(clip) Singleton<OblanixSoundManager>.Instance.StartPlay(clip, Audio.AudioType.UiSound);
			});
			
			// With no animator bound, the screen still waits the full delay before switching.
			if (MapAnimator)
			{
				MapAnimator.SetTrigger("CloseMap");
			}

			yield return new WaitForSeconds(1.35f);

			// The chosen chapter goes to ShowView as its data argument and also stays in
			// GameManager.SelectedChapterNumber.
			Controller.ShowView(typeof(LevelsController), Singleton<GameManager>.Instance.SelectedChapterNumber);
		}
		
		/// <summary>
		/// Chapters 1 and 2 skip the tutorial check that chapters 3 to 22 apply, so they can be
		/// opened while the tutorial is still running.
		/// </summary>
		public void OnFirstChapterClickEvent()
		{
			// A chapter opens only once the current chapter number has reached it.
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 1)
			{
				// Assigned before the coroutine starts. If a transition is already waiting, this
				// value becomes the chapter it opens, and the new coroutine exits at once.
				Singleton<GameManager>.Instance.SelectedChapterNumber = 1;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Same as chapter 1, with threshold 2 and no tutorial check.
		/// </summary>
		public void OnSecondChapterClickEvent()
		{
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 2)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 2;
				StartCoroutine(ShowLevelViewModel());
			}
		}
		
		/// <summary>
		/// From chapter 3 on, handlers first require TutorialStep.Finished, then the progress
		/// threshold.
		/// </summary>
		public void OnThirdChapterClickEvent()
		{
			// Any unfinished tutorial step makes the tap do nothing, even when the chapter's
			// progress threshold is met.
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			// Example: a last solved number of 3 opens this chapter; a value of 2 does not, even
			// after the tutorial.
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 3)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 3;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Same pattern as chapter 3 with threshold 4. Each handler from here to chapter 22 differs
		/// only in its number.
		/// </summary>
		public void OnForthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 4)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 4;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnFifthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 5)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 5;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnSixthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 6)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 6;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnSeventhChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 7)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 7;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnEighthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 8)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 8;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnNinthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 9)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 9;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Threshold 10; the same tutorial gate and SelectedChapterNumber assignment as the other
		/// handlers.
		/// </summary>
		public void OnTenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 10)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 10;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnEleventhChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 11)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 11;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnTwelfthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 12)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 12;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnThirteenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 13)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 13;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnFourteenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 14)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 14;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnFifteenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 15)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 15;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Threshold 16; a last solved number of 15 leaves this tap inert.
		/// </summary>
		public void OnSixteenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 16)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 16;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnSeventeenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 17)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 17;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnEighteenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 18)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 18;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnNineteenthChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 19)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 19;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		public void OnTwentiethChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 20)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 20;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Threshold 21, with the same tutorial gate and selection order as the earlier handlers.
		/// </summary>
		public void OnTwentyFirstChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 21)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 21;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Last slot. A last solved number of 22 or more opens it once the tutorial is finished.
		/// </summary>
		public void OnTwentySecondChapterClickEvent()
		{
			if(Singleton<GameDataService>.Instance.GetTutorialStep() != TutorialStep.Finished) return;
			
			// A value above 22 also passes, since the test is greater than or equal.
			if (Singleton<GameDataService>.Instance.GetLastSolvedChapterNumber() >= 22)
			{
				Singleton<GameManager>.Instance.SelectedChapterNumber = 22;
				StartCoroutine(ShowLevelViewModel());
			}
		}

		/// <summary>
		/// Routes to OnBackPressed, so the close button has the same shown and popup guards and
		/// does nothing while a popup is open.
		/// </summary>
		public void OnCloseButtonClickEvent()
		{
			OnBackPressed();
		}
	}
}
