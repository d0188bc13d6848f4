/*
 * Builds the menu scene. Each view is one root object carrying its binding context, view model and
 * controller. Where a view model needs components from its view, they are added as children named
 * after the member that takes them. The daily challenge view also gets three badge animators and a
 * 42-cell calendar, which Session prints as six weeks.
 */
using System.Linq;
using Controllers;
using Menu.Contexts;
using Menu.Controllers;
using Menu.ViewModels;
using OblanixComponents;
using UI.InGame;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// scn_Menu: every single view, with the components its view model takes from its view.
    /// </summary>
    internal static class MenuScene
    {
        internal static void Build()
        {
            Make.View<MainMenuBindingContext, MainMenuBindingViewModel, MainMenuController>("MainMenu");

            var chapters = Make.View<ChaptersBindingContext, ChaptersBindingViewModel, ChaptersController>("Chapters");
            // The child's name comes from the view model's member, so renaming MapAnimator or
            // MapScroll also renames these objects.
            Make.Add<Animator>(chapters, nameof(ChaptersBindingViewModel.MapAnimator));
            Make.Add<ScrollRect>(chapters, nameof(ChaptersBindingViewModel.MapScroll));

            var levels = Make.View<LevelsBindingContext, LevelsBindingViewModel, LevelsController>("Levels");
            Make.Add<Animator>(levels, nameof(LevelsBindingViewModel.LevelsAnimator));

            var daily = Make.View<DailyChallengeBindingContext, DailyChallengeBindingViewModel, DailyChallengeController>("DailyChallenge");
            // Gives three children: BronzeBadgeAnimator, SilverBadgeAnimator and
            // GoldBadgeAnimator.
            foreach (var badge in new[] { "Bronze", "Silver", "Gold" })
            {
                Make.Add<Animator>(daily, badge + "BadgeAnimator");
            }

            var calendar = Make.Add<CalendarController>(daily, nameof(DailyChallengeBindingViewModel.Calendar));
            // 42 cells are six rows of seven days, numbered 1 to 42. Session orders them by
            // CellNumber and prints them seven at a time.
            calendar.CalendarCells = Enumerable.Range(1, 42).Select(i => Cell(calendar.transform, i)).ToList();

            Make.View<ShopBindingContext, ShopBindingViewModel, ShopController>("Shop");
            Make.View<SocialsBindingContext, SocialsBindingViewModel, SocialsController>("Socials");
            Make.View<WheelsFortuneBindingContext, WheelsFortuneBindingViewModel, WheelsFortuneController>("WheelsFortune");
        }

        /// <summary>
        /// Each cell's parts sit in a Container child. Session reads the container's active state
        /// as whether the cell is used, the enabled state of the "Today" image as whether it is
        /// today, and the star images' sprites as the stars earned.
        /// </summary>
        private static CalendarCell Cell(Transform calendar, int number)
        {
            var cell = Make.Add<CalendarCell>(calendar, "Cell" + number);
            cell.CellNumber = number;
            cell.CellContainer = Make.Object(cell.transform, "Container").transform;
            cell.DayNumber = Make.Add<OblanixText>(cell.CellContainer, "DayNumber");
            cell.CellBackground = Make.Add<Image>(cell.CellContainer, "Today");
            cell.Stars = Enumerable.Range(1, 3).Select(i => Make.Add<Image>(cell.CellContainer, "Star" + i)).ToList();
            return cell;
        }
    }
}
