/*
 * Runs menu flows through the TestGame harness. Each test creates a TestGame in a using
 * declaration, calls Start with an optional save setup such as Veteran or Finish, and then sends
 * scripted commands through Do. Do returns the current screen as text, and the assertions search
 * that text for scene, view, popup and item lines. Some tests also read GameManager and
 * sound-manager state directly, or restart through EngineLoop.Reset and Start to check what
 * carries across a restart.
 */
using System.Linq;
using Hellmade.Sound;
using Infrastructure;
using Models.Constants;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests.Jobs
{
    public class MenuJobsTests
    {
        [Fact]
        public void NewPlayerStartsOnTheMainMenuWithTheWelcomePopupAndMusic()
        {
            // The using declaration disposes the harness when the test method returns.
            using var game = new TestGame();

            // Start with no setup argument is the new-player path, and its screen text begins with
            // the menu scene and a coin count of 0.
            var screen = Start();
            Assert.Contains("scene scn_Menu | coins 0", screen);
            Assert.Contains("view MainMenu", screen);
            Assert.Contains("popup pre_FirstLoginPopup", screen);
            // The music entry must also loop, not merely be playing.
            Assert.Contains(OblanixSoundManager.Instance.Playing, x => x.Type == Audio.AudioType.Music && x.Loop);
            // Declining the first-login popup leads to the welcome popup, and only after closing
            // that popup does the menu show the tutorial hand.
            Assert.Contains("popup pre_WelcomePopup", Do("click GoogleDeny", "screen"));
            screen = Do("click CloseButton", "screen");
            Assert.DoesNotContain("popup", screen);
            Assert.Contains("view MainMenu: ShowTutorialHand", screen);
            Assert.Equal(TutorialStep.FirstStep, GameManager.Instance.PlayerSaveData.TutorialStep);
        }

        [Fact]
        public void BackOnTheMainMenuAsksBeforeExiting()
        {
            using var game = new TestGame();
            Start(Veteran);

            Assert.Contains("popup pre_ExitPopup", Do("back", "screen"));
            // Closing the exit popup must leave QuitRequested false; only ExitButton on a freshly
            // opened exit popup sets it.
            Assert.DoesNotContain("popup", Do("click ClosePopup", "screen"));
            Assert.False(EngineLoop.QuitRequested);
            Do("back", "click ExitButton");
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void SettingsSwitchMusicAndSoundOffAcrossARestart()
        {
            using var game = new TestGame();
            Start(Veteran);

            Assert.Contains("popup pre_SettingsPopup: MusicImage=spr_EnabledMusic SfxImage=spr_EnabledSfx", Do("click SettingsButton", "screen"));
            var screen = Do("click MusicButton", "click SfxButton", "screen");
            Assert.Contains("MusicImage=spr_DisabledMusic SfxImage=spr_DisabledSfx", screen);
            Assert.DoesNotContain(OblanixSoundManager.Instance.Playing, x => x.Type == Audio.AudioType.Music);
            Assert.DoesNotContain("popup", Do("click ClosePopup", "screen"));
            // EngineLoop.Reset followed by Start acts as a restart, so the muted state checked
            // below has to come from what was saved before the reset.
            EngineLoop.Reset();
            Start();
            Assert.False(OblanixSoundManager.Instance.MusicOn || OblanixSoundManager.Instance.SoundOn);
            Assert.Contains("MusicImage=spr_DisabledMusic SfxImage=spr_DisabledSfx", Do("click SettingsButton", "screen"));
        }

        [Fact]
        public void ChaptersMapOpensOnlyTheChaptersReached()
        {
            using var game = new TestGame();
            Start(x => Finish(x, 1, 1, 2, 3, 4, 5));
            // The value is set after Start and before the map is opened, and the map reads it on
            // opening: chapter 2 shows as current and chapter 3 as disabled.
            GameManager.Instance.PlayerSaveData.LastSolvedChapterNumber = 2;

            var screen = Do("click ShowChaptersButton", "screen");
            Assert.Contains("SecondFlag=spr_CurrentFlag ThirdFlag=spr_DisabledFlag", screen);
            // Clicking the disabled third chapter does nothing, so the Chapters view stays.
            Assert.Contains("view Chapters", Do("click ThirdChapter", "screen"));
            screen = Do("click SecondChapter", "screen");
            Assert.Contains("view Levels", screen);
            Assert.Contains("ChapterName=هند", screen);
            // Ten LevelItem lines match the ten chapter-2 levels that PlacementTests counts in the
            // shipped data.
            Assert.Equal(10, screen.Split('\n').Count(x => x.Contains("LevelItem")));
        }

        [Fact]
        public void LevelsGridOpensSolvedAndCurrentLevelsButNotLockedOnes()
        {
            using var game = new TestGame();
            // Finish is given chapter 1 and levels 1 and 2, which makes level 2 completed, level 3
            // current and level 4 locked in the asserts below.
            Start(x => Finish(x, 1, 1, 2));
            var screen = Do("click ShowChaptersButton", "click FirstChapter", "screen");

            Assert.Contains("LevelItem 2: LevelNumberImage=spr_Level_02 TotalLevelNumber=2 IsCompleted", screen);
            Assert.Contains("LevelItem 3: LevelNumberImage=spr_Level_03 TotalLevelNumber=3 IsCurrent", screen);
            Assert.Contains("LevelItem 4: LevelNumberImage=spr_Level_04 TotalLevelNumber=4 IsLocked", screen);
            // A locked cell leaves the grid in place, while a completed cell opens that level.
            Assert.Contains("view Levels", Do("click CellButton 4", "screen"));
            Assert.Contains("chapter 1 level 2", Do("click CellButton 2", "screen"));
        }
    }
}
