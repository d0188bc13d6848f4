/*
 * Exercises the shop, socials and wheel-of-fortune flows through the TestGame harness. Each test
 * checks both screen text and saved player values read through Player(). Without
 * MarketUtility.PayForTests(true), a purchase ends in an error popup and changes nothing; with it,
 * purchases succeed.
 */
using System;
using System.Linq;
using DataServices;
using Infrastructure;
using Infrastructures;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests.Jobs
{
    public class ShopJobsTests
    {
        [Fact]
        public void ShopListsPackagesAndChestsAndAnUnpaidPurchaseShowsAnError()
        {
            using var game = new TestGame();
            Start(Veteran);

            var screen = Do("click HudCoinButton", "screen");
            // Only rows that start with two spaces and "ShopItem " are counted, so ShopChestItem
            // lines are excluded from the six.
            Assert.Equal(6, screen.Split('\n').Count(x => x.StartsWith("  ShopItem ")));
            Assert.Contains("ShopChestItem 1: Level=1 Capacity=15 EachWordPrize=8", screen);
            Assert.Contains("popup pre_InfoPopup: Message=خطا در خرید", Do("click BuyPackage 1", "screen"));
            Assert.DoesNotContain("popup", Do("click ConfirmButton", "screen"));
            // After the failed payment, the Veteran save still has 1000 coins and chest level 0.
            Assert.Equal((1000, 0), (Player().PlayerCoin, Player().ChestLevel));
        }

        [Fact]
        public void PaidPurchasesPayTheCoinsAndUpgradeTheChest()
        {
            using var game = new TestGame();
            Start(Veteran);
            MarketUtility.PayForTests(true);

            Do("click HudCoinButton", "click BuyPackage 1", "click BuyChest 1");
            Assert.DoesNotContain("popup", Do("screen"));
            // Coins go from 1000 to 1200, and the chest reaches level 1 with capacity 15, matching
            // the ShopChestItem 1 row listed in the first test.
            Assert.Equal((1200, 1), (Player().PlayerCoin, Player().ChestLevel));
            Assert.Equal(15, GameManager.Instance.ChestCapacity);
        }

        [Fact]
        public void SocialsPayForEachAdAndForEachVisitOnce()
        {
            using var game = new TestGame();
            Start(Veteran);
            Do("click HudCoinButton", "click SocialsButton");

            // Each ad pays every time: two clicks take 1000 to 1020.
            Do("click FreeCoin", "click FreeCoin");
            Assert.Equal(1020, GameManager.Instance.PlayerSaveData.PlayerCoin);
            // The repeated Telegram visit pays nothing more. The three once-only rewards take 1020
            // to the 1095 shown below, 75 in total.
            Do("click VisitTelegram", "click VisitTelegram", "click VisitInstagram", "click ShareGame");
            Assert.Contains("https://t.me/SampleGamesStudio", Application.OpenedURLs);
            var screen = Do("screen");
            Assert.Contains("ShareGameReward=دریافت شده VisitInstagramReward=دریافت شده VisitTelegramReward=دریافت شده", screen);
            Assert.Contains("coins 1095", screen);
            Assert.Contains("view Shop", Do("click CloseButton", "screen"));
        }

        [Fact]
        public void WheelOfFortuneSpinsOnceADayAndPays()
        {
            using var game = new TestGame(server: true);
            Start(x =>
            {
                Veteran(x);
                // The last spin is set 25 hours back, more than a day, so the wheel view opens at
                // start instead of the main menu.
                x.WheelsFortune = DateTime.Now.AddHours(-25);
            });
            var before = GameManager.Instance.PlayerSaveData;
            // The prize may be coins or any of the three hint kinds, so the check compares the
            // total of all four.
            var sum = before.PlayerCoin + before.SimpleHint + before.MultiHint + before.AdvanceHint;

            Assert.Contains("view WheelsFortune", Do("screen"));
            Assert.Contains("view WheelsFortune: ShowReward", Do("click SpinButton", "wait 1", "screen"));
            Assert.Contains("view MainMenu", Do("wait 3", "screen"));
            var after = Player();
            Assert.True(after.PlayerCoin + after.SimpleHint + after.MultiHint + after.AdvanceHint > sum);
            // The spin time is saved as the current time; the five-minute window only absorbs run
            // time.
            Assert.True(DateTime.Now - after.WheelsFortune < TimeSpan.FromMinutes(5));
            bool? again = null;
            // The server answers through a callback, so the test waits one step before reading it.
            // An answer of false means no further spin today.
            GameDataService.Instance.GetWheelsFortune(x => again = x);
            Do("wait 1");
            Assert.False(again);
            EngineLoop.Reset();
            // After the restart, the wheel does not open again and the main menu appears.
            Assert.Contains("view MainMenu", Start());
        }
    }
}
