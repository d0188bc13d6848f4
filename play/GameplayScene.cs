/*
 * Builds the gameplay scene in code: one root GameplayManager with every grid, letter ring,
 * button, HUD part, winboard and popup it uses assigned to its fields. Build first reads all level
 * data, plus the daily level if there is one, to decide which grid sizes and ring sizes to create.
 * It then makes the rest of the UI under the manager's transform through the Make helpers. Private
 * helpers each build one sub-tree and return the component or object the manager keeps. Objects
 * that show and hide as a whole go into the static Panels list, which Session reads to report
 * which panels are active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameplayScripts;
using DataServices;
using GameplayScripts;
using Infrastructure;
using OblanixComponents;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// scn_Gameplay: GameplayManager with the grids, rings, HUD, winboards and popups it uses, and
    /// the listeners the scene sets.
    /// </summary>
    internal static class GameplayScene
    {
        /// <summary>The panels that show and hide as a whole, for the screen.</summary>
        internal static readonly List<GameObject> Panels = new List<GameObject>();

        internal static void Build()
        {
            // Panels is static and outlives any one scene, so it is emptied on each build;
            // otherwise it would keep objects from an earlier load of this scene next to the new
            // ones.
            Panels.Clear();
            // The manager is a root object and everything below is parented under its transform t,
            // so searching the manager's children finds the whole gameplay UI.
            var gm = new GameObject(nameof(GameplayManager)).AddComponent<GameplayManager>();
            var t = gm.transform;

            // A grid per table size and a ring per letter count of the shipped levels and today's.
            var levels = GameDataService.Instance.LevelsDataSet.LevelData
                .Select(x => GameDataService.Instance.GetLevelData(x.ChapterNumber, x.LevelNumber)).ToList();
            // Without a daily level, only the shipped levels decide which grids and rings exist.
            if (GameManager.Instance.DailyLevel != null)
            {
                levels.Add(GameManager.Instance.DailyLevel);
            }

            // Distinct gives one grid per table size, not one per level: levels of size 5, 5 and 7
            // give two grids, CrossWord5 and CrossWord7.
            gm.CrossWords = levels.Select(x => x.TableSize).Distinct().Select(size => CrossWord(t, size)).ToList();
            // Likewise one ring per distinct letter count: counts 4, 6 and 6 give LettersRing4 and
            // LettersRing6. The manager is passed in so each holder gets a reference back to it.
            gm.LettersHolders = levels.Select(x => x.Letters.Count).Distinct().Select(count => Ring(t, count, gm)).ToList();

            gm.Background = Make.Add<SpriteRenderer>(t, "Background");
            gm.Background.gameObject.AddComponent<Animator>();
            gm.LevelAnimator = Make.Add<PlayMakerFSM>(t, "LevelAnimator");
            gm.ChestFsm = Make.Add<PlayMakerFSM>(t, "Chest");
            gm.FirstChestLetter = Make.Add<SpriteRenderer>(gm.ChestFsm.transform, "FirstChestLetter");
            gm.SecondChestLetter = Make.Add<SpriteRenderer>(gm.ChestFsm.transform, "SecondChestLetter");
            gm.ThirdChestLetter = Make.Add<SpriteRenderer>(gm.ChestFsm.transform, "ThirdChestLetter");
            // WordPreview starts inactive; Session takes its active state to mean a preview is
            // shown, and reads the state of the word from the colour of WordPreviewBackground.
            gm.WordPreview = Make.Object(t, "WordPreview", false);
            gm.WordPreviewText = Make.Text(gm.WordPreview.transform, "WordPreviewText");
            gm.WordPreviewBackground = gm.WordPreview.AddComponent<Image>();

            gm.ChestButton = Make.Button(t, "ChestButton");
            gm.ShuffleRingButton = Make.Button(t, "ShuffleRingButton");
            // HintButton hands back its two labels through out parameters. The same count and cost
            // locals are reused by the next two calls, so each pair must be stored in the manager
            // before the next call overwrites them.
            gm.SimpleHintButton = HintButton(t, "SimpleHint", out var count, out var cost);
            gm.SimpleHintCount = count;
            gm.SimpleHintCost = cost;
            gm.AdvancedHintButton = HintButton(t, "AdvancedHint", out count, out cost);
            gm.AdvancedHintCount = count;
            gm.AdvancedHintCost = cost;
            gm.MultiHintButton = HintButton(t, "MultiHint", out count, out cost);
            gm.MultiHintCount = count;
            gm.MultiHintCost = cost;
            // The toast controller is not built here; the manager takes the existing
            // ToastController instance, which Boot adds under GameManager.
            gm.Notification = Controllers.ToastController.Instance;

            gm.Hud = Hud(t);
            // Each winboard is made through Panel, so it starts inactive, has an Animator and is
            // listed in Panels.
            gm.NormalWinboard = Panel<NormalWinboard>(t);
            gm.NormalWinboard.NextLevelButton = Make.Button(gm.NormalWinboard.transform, "NextLevelButton");
            gm.NormalWinboard.MenuButton = Make.Button(gm.NormalWinboard.transform, "MenuButton");
            gm.NormalWinboard.AdvertiseButton = Make.Button(gm.NormalWinboard.transform, "AdvertiseButton");
            gm.NormalWinboard.CoinRewardText = Make.Text(gm.NormalWinboard.transform, "CoinRewardText");
            gm.EndChapterWinboard = Panel<EndChapterWinboard>(t);
            gm.EndChapterWinboard.MenuButton = Make.Button(gm.EndChapterWinboard.transform, "MenuButton");
            gm.EndChapterWinboard.AdvertiseButton = Make.Button(gm.EndChapterWinboard.transform, "AdvertiseButton");
            gm.EndChapterWinboard.TitleText = Make.Text(gm.EndChapterWinboard.transform, "TitleText");
            gm.EndChapterWinboard.CoinRewardText = Make.Text(gm.EndChapterWinboard.transform, "CoinRewardText");
            // With ChestRewardEvent on the same object, every enable of this board starts the
            // delayed reward count-up.
            gm.EndChapterWinboard.gameObject.AddComponent<ChestRewardEvent>();
            gm.DailyChallengeWinboard = Panel<DailyChallengeWinboard>(t);
            gm.DailyChallengeWinboard.MenuButton = Make.Button(gm.DailyChallengeWinboard.transform, "MenuButton");
            gm.DailyChallengeWinboard.AdvertiseButton = Make.Button(gm.DailyChallengeWinboard.transform, "AdvertiseButton");
            // The daily winboard's FSM sits on the panel object itself, not on a child.
            gm.DailyChallengeWinboard.WinboardFsm = gm.DailyChallengeWinboard.gameObject.AddComponent<PlayMakerFSM>();
            gm.ChestPopup = ChestPopup(t);

            // The combo manager gets five Animator children, one for each of its combo fields.
            var combo = Make.Add<ComboMessageManager>(t, nameof(ComboMessageManager));
            combo.FirstCombo = Make.Add<Animator>(combo.transform, "FirstCombo");
            combo.SecondCombo = Make.Add<Animator>(combo.transform, "SecondCombo");
            combo.ThirdCombo = Make.Add<Animator>(combo.transform, "ThirdCombo");
            combo.ForthCombo = Make.Add<Animator>(combo.transform, "ForthCombo");
            combo.FifthCombo = Make.Add<Animator>(combo.transform, "FifthCombo");
            gm.ComboMessageManager = combo;

            gm.DailyChallenge = Make.Add<DailyChallengeProgress>(t, "DailyChallengeProgress");
            gm.DailyChallenge.StarsProgress = Make.Add<Slider>(gm.DailyChallenge.transform, "StarsProgress");
            gm.DailyChallenge.SecondStar = Make.Object(gm.DailyChallenge.transform, "SecondStar");
            gm.DailyChallenge.ThirdStar = Make.Object(gm.DailyChallenge.transform, "ThirdStar");
            // The progress bar starts active but is still listed in Panels, so the panel report
            // shows it while it is active.
            Panels.Add(gm.DailyChallenge.gameObject);
            gm.TutorialManager = Make.Add<GameplayTutorialManager>(t, nameof(GameplayTutorialManager));
            // The tutorial hand starts hidden and is listed in Panels so its appearance shows in
            // the report.
            gm.TutorialManager.SwipingGameObject = Make.Object(gm.TutorialManager.transform, "TutorialHand", false);
            Panels.Add(gm.TutorialManager.SwipingGameObject);

            // The special ad: two offer buttons, the banner with its action and close.
            gm.SpecialAdsButton1 = Make.Button(t, "SpecialAdsButton1", false);
            // Both offer buttons start hidden and call the same handler on the manager.
            gm.SpecialAdsButton2 = Make.Button(t, "SpecialAdsButton2", false);
            gm.SpecialAdsCounter2 = Make.Text(gm.SpecialAdsButton2.transform, "SpecialAdsCounter2");
            gm.SpecialAdsButton1.onClick.AddListener(gm.ShowSpecialNativeAds);
            gm.SpecialAdsButton2.onClick.AddListener(gm.ShowSpecialNativeAds);
            // The banner is a Panel, so it starts inactive and is listed with the other panels.
            var banner = Panel<SpecialNativeBanner>(t);
            banner.Title = Make.Text(banner.transform, "Title");
            banner.Description = Make.Text(banner.transform, "Description");
            banner.ImageBanner = Make.Add<Image>(banner.transform, "ImageBanner");
            var action = Make.Button(banner.transform, "BannerActionButton");
            // The text is the label Make.Button created as a child of the action button. The true
            // argument is needed because the banner is inactive, so the label is not active in the
            // hierarchy and would otherwise be skipped.
            banner.ButtonText = action.GetComponentInChildren<OblanixText>(true);
            action.onClick.AddListener(gm.OnClickNativeBannerSpecial);
            // The close button is not stored anywhere; only its listener, which closes the banner,
            // ties it in.
            Make.Button(banner.transform, "BannerCloseButton").onClick.AddListener(banner.CloseAds);
            // The manager keeps the banner's GameObject, not its component.
            gm.SpecialNativeAds = banner.gameObject;

            gm.PopUpShopCoin = ShopCoin(t);
        }

        /// <summary>
        /// Builds a size-by-size grid, filled row by row. Each cell knows its row and column and
        /// has a Letter text; size 3 makes nine cells, Cell0_0 to Cell2_2. Session later works out
        /// the grid size as the largest row or column plus one, so it counts on the grid being a
        /// full square.
        /// </summary>
        private static CrossWord CrossWord(Transform parent, int size)
        {
            var crossWord = Make.Add<CrossWord>(parent, "CrossWord" + size);
            crossWord.Capacity = size;
            for (var row = 0; row < size; row++)
            {
                for (var column = 0; column < size; column++)
                {
                    // Cell names carry their coordinates, so Cell2_0 is row 2, column 0.
                    var cell = Make.Add<CrossWordCell>(crossWord.transform, $"Cell{row}_{column}");
                    cell.PositionInRow = row;
                    cell.PositionInColumn = column;
                    cell.LetterText = Make.Text(cell.transform, "Letter");
                }
            }

            return crossWord;
        }

        /// <summary>
        /// Builds a ring of count letter holders, named Holder0 to Holder(count - 1).
        /// </summary>
        private static LettersRing Ring(Transform parent, int count, GameplayManager gm)
        {
            var ring = Make.Add<LettersRing>(parent, "LettersRing" + count);
            ring.Capacity = count;
            ring.Animator = ring.gameObject.AddComponent<Animator>();
            for (var i = 0; i < count; i++)
            {
                var holder = Make.Add<LetterDataHolder>(ring.transform, "Holder" + i);
                // The tutorial fill order follows creation order, 0 for the first holder up to
                // count - 1 for the last.
                holder.TutorialFillOrder = i;
                holder.LetterText = Make.Text(holder.transform, "Letter");
                // Each holder keeps a reference to the manager.
                holder.GameplayManager = gm;
            }

            return ring;
        }

        /// <summary>A hint button; its count and cost labels sit in badges that the manager shows by turns.</summary>
        private static OblanixButton HintButton(Transform parent, string name, out OblanixText count, out OblanixText cost)
        {
            // The name is a prefix: "SimpleHint" gives SimpleHintButton, with SimpleHintCountBadge
            // holding SimpleHintCount and SimpleHintCostBadge holding SimpleHintCost.
            var button = Make.Button(parent, name + "Button");
            // Both badges are created active.
            count = Make.Text(Make.Object(button.transform, name + "CountBadge").transform, name + "Count");
            cost = Make.Text(Make.Object(button.transform, name + "CostBadge").transform, name + "Cost");
            return button;
        }

        /// <summary>
        /// The HUD itself is active and gets an Animator; only its ads question popup is hidden and
        /// listed in Panels.
        /// </summary>
        private static GameplayHud Hud(Transform parent)
        {
            var hud = Make.Add<GameplayHud>(parent, nameof(GameplayHud));
            hud.gameObject.AddComponent<Animator>();
            hud.PlayerCoin = Make.Text(hud.transform, "PlayerCoin");
            hud.AddCoinButton = Make.Button(hud.transform, "AddCoinButton");
            hud.BackButton = Make.Button(hud.transform, "BackButton");
            // The Yes and No buttons are children of the question popup, so they show and hide
            // with it.
            hud.PopUpAdsQuestion = Make.Object(hud.transform, "PopUpAdsQuestion", false);
            hud.ButtonYes = Make.Button(hud.PopUpAdsQuestion.transform, "ButtonYes");
            hud.ButtonNo = Make.Button(hud.PopUpAdsQuestion.transform, "ButtonNo");
            Panels.Add(hud.PopUpAdsQuestion);
            return hud;
        }

        /// <summary>An inactive panel named after its component, with its Animator.</summary>
        private static T Panel<T>(Transform parent) where T : Component
        {
            // The object is named after the component type, so Panel<NormalWinboard> makes an
            // object named "NormalWinboard", and that name is what the panel report prints.
            var panel = Make.Add<T>(parent, typeof(T).Name, false);
            panel.gameObject.AddComponent<Animator>();
            Panels.Add(panel.gameObject);
            return panel;
        }

        /// <summary>
        /// The chest popup is a Panel, hidden at first. Its three chest items are built by
        /// ChestItem and their texts and images are copied into the popup's numbered fields.
        /// </summary>
        private static ChestProgressPopup ChestPopup(Transform parent)
        {
            var popup = Panel<ChestProgressPopup>(parent);
            var t = popup.transform;
            popup.ClaimButton = Make.Button(t, "ClaimButton");
            popup.CloseButton = Make.Button(t, "CloseButton");
            popup.ProgressText = Make.Text(t, "ProgressText");
            popup.Progress = Make.Add<Slider>(t, "Progress");
            popup.ChestImage = Make.Add<Image>(t, "ChestImage");
            // The reward object and the hint text start hidden inside the popup.
            popup.RewardGameObject = Make.Object(t, "Reward", false);
            popup.HintText = Make.Object(t, "HintText", false);
            popup.ButtonShowChestItem = Make.Button(t, "ButtonShowChestItem");
            // As with the hint buttons, the out locals are reused for items 2 and 3, so each
            // item's values are stored before the next call.
            popup.ChestItem1 = ChestItem(t, 1, out var capacity, out var reward, out var image);
            popup.TextCapacity1 = capacity;
            popup.TextReward1 = reward;
            popup.ImageChest1 = image;
            popup.ChestItem2 = ChestItem(t, 2, out capacity, out reward, out image);
            popup.TextCapacity2 = capacity;
            popup.TextReward2 = reward;
            popup.ImageChest2 = image;
            popup.ChestItem3 = ChestItem(t, 3, out capacity, out reward, out image);
            popup.TextCapacity3 = capacity;
            popup.TextReward3 = reward;
            popup.ImageChest3 = image;
            return popup;
        }

        /// <summary>
        /// Builds chest item number n with a Buy button, capacity and reward texts and an image,
        /// all named with n, for example BuyChest2Button and TextReward2.
        /// </summary>
        private static GameObject ChestItem(Transform parent, int number, out OblanixText capacity, out OblanixText reward, out Image image)
        {
            // Shown at first, as the popup's first wake looks into them; closing hides them.
            var item = Make.Object(parent, "ChestItem" + number);
            item.AddComponent<Animator>();
            // The buy button is neither returned nor stored; it can only be found by its name.
            Make.Button(item.transform, "BuyChest" + number + "Button");
            capacity = Make.Text(item.transform, "TextCapacity" + number);
            reward = Make.Text(item.transform, "TextReward" + number);
            image = Make.Add<Image>(item.transform, "ImageChest" + number);
            return item;
        }

        /// <summary>The coin shop popup carries its ShopCoinHud, so it wakes when the manager first opens it.</summary>
        private static GameObject ShopCoin(Transform parent)
        {
            // The shop starts inactive and its PopUp field is its own GameObject, so opening the
            // popup activates the object that carries ShopCoinHud.
            var shop = Make.Add<ShopCoinHud>(parent, "PopUpShopCoin", false);
            shop.PopUp = shop.gameObject;
            var t = shop.transform;
            shop.TextCoinCount1 = Make.Text(t, "TextCoinCount1");
            shop.ButtonByCoin1 = Make.Button(t, "ButtonByCoin1");
            shop.TextCoinCount2 = Make.Text(t, "TextCoinCount2");
            shop.ButtonByCoin2 = Make.Button(t, "ButtonByCoin2");
            shop.TextCoinCount3 = Make.Text(t, "TextCoinCount3");
            shop.ButtonByCoin3 = Make.Button(t, "ButtonByCoin3");
            shop.TextCoinCount4 = Make.Text(t, "TextCoinCount4");
            shop.ButtonByCoin4 = Make.Button(t, "ButtonByCoin4");
            shop.ButtonClose = Make.Button(t, "ButtonClose");
            // The shop is tracked in Panels through the same object the manager receives.
            Panels.Add(shop.PopUp);
            return shop.PopUp;
        }

        /// <summary>
        /// The end-chapter winboard's animation event: a second into the show, the chapter reward
        /// counts up on the board.
        /// </summary>
        private class ChestRewardEvent : MonoBehaviour
        {
            /// <summary>
            /// OnEnable runs each time the board is enabled, so every showing of the board starts
            /// its own count-up.
            /// </summary>
            private void OnEnable()
            {
                StartCoroutine(CountUp());
            }

            private IEnumerator CountUp()
            {
                // WaitForSeconds counts game time. Session advances SettleSeconds, 3 by default,
                // after each action, which is enough for this one-second wait to finish within the
                // same command.
                yield return new WaitForSeconds(1f);
                // The EndChapterWinboard is on the same object, because Build adds this component
                // to the board's own GameObject.
                GetComponent<EndChapterWinboard>().ShowChestRewardAnimation();
            }
        }
    }
}
