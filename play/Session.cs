/*
 * Runs the game without a player, from text commands. Start registers the three scene builders and
 * the popup prefabs, loads the boot scene and steps frames until the menu scene is active, then
 * lets SettleSeconds of game time pass. Do splits a command into words and carries it out with
 * simulated input or a direct method call. It then advances game time so the effects finish and
 * returns any messages, followed by toasts not printed before. Screen and the finding helpers
 * describe what is shown by searching the live objects and reading view models' OblanixProp fields
 * through reflection. _toastsSeen is the one piece of state carried from command to command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Controllers;
using Extensions;
using GameplayScripts;
using Infrastructure;
using Menu.ViewModels;
using OblanixComponents;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CellValue = Models.Constraints.CellValue;
using Object = UnityEngine.Object;

namespace Play
{
    /// <summary>
    /// The engine's part: registers the scenes and prefabs, boots, runs typed commands on the
    /// frame loop and tells what is shown. Tests call Start after EngineLoop.Reset, then Do.
    /// </summary>
    public static class Session
    {
        private const string BootScene = "scn_Boot";

        /// <summary>Game seconds run after each command, so its waits and animations finish.</summary>
        public static float SettleSeconds { get; set; } = 3f;

        /// <summary>
        /// The number of toasts already printed. Start resets it, and Toasts prints only entries
        /// from this index on.
        /// </summary>
        private static int _toastsSeen;

        #region start and commands

        /// <summary>Points the stand-ins at the settings, registers everything, boots until the main menu is up.</summary>
        public static void Start()
        {
            ES3.Folder = StaticValues.SaveFolder;
            Resources.DataFolder = StaticValues.ResourcesFolder;
            // Scenes are registered by name with the method that builds them, so loading a scene
            // name runs its builder.
            SceneManager.RegisterScene(BootScene, Make.Boot);
            SceneManager.RegisterScene(Scenes.scn_Menu.ToString(), MenuScene.Build);
            SceneManager.RegisterScene(Scenes.scn_Gameplay.ToString(), GameplayScene.Build);
            Make.Prefabs();
            _toastsSeen = 0;
            SceneManager.LoadScene(BootScene);
            // Capped at 300 frames so a boot that never reaches the menu cannot hang. Start
            // settles and returns either way.
            for (var i = 0; i < 300 && SceneManager.GetActiveScene().name != Scenes.scn_Menu.ToString(); i++)
            {
                EngineLoop.Step();
            }

            EngineLoop.Advance(SettleSeconds);
        }

        /// <summary>Runs one command (screen, click NAME [N], swipe LETTERS, tap ROW COL, back, wait SECONDS, quit); returns its output.</summary>
        public static string Do(string command)
        {
            // Runs of spaces are dropped: "click  Play 2" gives the command "click" with arguments
            // Play and 2.
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var args = words.Skip(1).ToArray();
            var output = new StringBuilder();
            bool settle;
            switch (words.FirstOrDefault())
            {
                case "screen":
                    return Screen();
                // The guard sends a bare "click" to the default branch, which reports it as an
                // unknown command; "tap" needs two arguments in the same way.
                case "click" when args.Length > 0:
                    settle = Click(args[0], args.Length > 1 ? int.Parse(args[1]) : 0, output);
                    break;
                case "swipe":
                    // The arguments are joined, so "swipe A B C" and "swipe ABC" are the same.
                    settle = Swipe(string.Concat(args), output);
                    break;
                case "tap" when args.Length > 1:
                    settle = Tap(int.Parse(args[0]), int.Parse(args[1]), output);
                    break;
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    settle = true;
                    break;
                case "wait" when args.Length > 0:
                    // The invariant culture makes "0.5" read the same whatever the machine's
                    // locale. No settle follows, because the wait itself is the time step.
                    EngineLoop.Advance(float.Parse(args[0], CultureInfo.InvariantCulture));
                    settle = false;
                    break;
                case "quit":
                    // Program's read loop checks this flag and stops.
                    EngineLoop.QuitRequested = true;
                    return string.Empty;
                default:
                    return $"unknown command: {command}\n";
            }

            // Commands that found nothing to act on return false, so no game time passes for them.
            if (settle)
            {
                EngineLoop.Advance(SettleSeconds);
            }

            return output + Toasts();
        }

        /// <summary>The top popup's view model or button when a popup is open, else a shown view's, a list item's (N, from 1) or an active button.</summary>
        private static bool Click(string name, int index, StringBuilder output)
        {
            // The last entry of Popups is taken as the top popup. While one is open, only its view
            // models and buttons are searched.
            var popup = Popups().LastOrDefault();
            var viewModels = popup ? popup.GetComponentsInChildren<ViewModelBase>() : ShownViews().ToArray();
            // With N above 0, each view model's list properties holding at least N items give
            // their Nth item: "click Play 2" tries the second item of every such list.
            foreach (var target in viewModels.SelectMany(x => index > 0 ? Lists(x).Where(list => list.Count >= index).Select(list => list[index - 1]) : new[] { x }))
            {
                // On{name}ClickEvent is tried first, then a method named exactly name, both
                // without parameters; "click Shop" calls OnShopClickEvent if it exists.
                var method = target.GetType().GetMethod("On" + name + "ClickEvent", Type.EmptyTypes) ?? target.GetType().GetMethod(name, Type.EmptyTypes);
                // This leaves out methods declared on object, such as ToString, and special-name
                // methods such as property accessors.
                if (method != null && method.DeclaringType != typeof(object) && !method.IsSpecialName)
                {
                    method.Invoke(target, null);
                    return true;
                }
            }

            // Fallback: the first interactable button with this GameObject name, and while a popup
            // is open it must sit under that popup's root.
            var button = Object.FindObjectsOfType<Button>()
                .FirstOrDefault(x => x.name == name && x.interactable && (!popup || x.transform.root == popup.transform));
            if (!button)
            {
                output.AppendLine($"nothing named {name} to click");
                return false;
            }

            button.onClick.Invoke();
            return true;
        }

        /// <summary>Presses the ring holder of the first letter, moves over the others in order, releases; tells the preview it got.</summary>
        private static bool Swipe(string letters, StringBuilder output)
        {
            var manager = Object.FindObjectOfType<GameplayManager>();
            var chosen = new List<LetterDataHolder>();
            foreach (var letter in letters.ReplaceAeKolahdarWithA())
            {
                // A holder must be active, carry the letter and not be chosen already, so a
                // repeated letter needs as many holders: "swipe AA" needs two A holders.
                var holder = manager?.Letters?.FirstOrDefault(x => x && x.gameObject.activeInHierarchy &&
                                                                   x.CellValue == (CellValue) letter && !chosen.Contains(x));
                if (!holder)
                {
                    output.AppendLine($"no {letter} left on the ring");
                    return false;
                }

                chosen.Add(holder);
            }

            // The first holder is pressed and the rest are entered, with one frame stepped after
            // each so the drag sees every step.
            for (var i = 0; i < chosen.Count; i++)
            {
                if (i == 0)
                {
                    Input.PointerDown(chosen[i].gameObject);
                }
                else
                {
                    Input.PointerEnter(chosen[i].gameObject);
                }

                EngineLoop.Step();
            }

            Input.PointerUp();
            if (manager.WordPreview.activeInHierarchy)
            {
                var colour = manager.WordPreviewBackground.color;
                // The state is the name of the StaticValues colour field equal to the background
                // colour. If none matches, it is null and the parentheses print empty.
                var state = new[] { "Default", "Wrong", "Correct", "Chest", "Duplicate" }
                    .FirstOrDefault(x => typeof(StaticValues).GetField(x).GetValue(null).Equals(colour));
                output.AppendLine($"preview: {manager.WordPreviewText.text} ({state})");
            }

            return true;
        }

        private static bool Tap(int row, int column, StringBuilder output)
        {
            // Only cells of the first active grid count; a position outside it reports "no cell".
            var cell = ActiveCells().FirstOrDefault(x => x.PositionInRow == row && x.PositionInColumn == column);
            if (!cell)
            {
                output.AppendLine($"no cell {row} {column}");
                return false;
            }

            Input.Tap(cell.transform);
            return true;
        }

        private static string Toasts()
        {
            var toasts = ToastController.Instance.Toasts;
            var text = new StringBuilder();
            // Prints toasts from the first unseen one to the end of the list and leaves the
            // counter at the list's count.
            for (; _toastsSeen < toasts.Count; _toastsSeen++)
            {
                text.AppendLine("toast: " + OneLine(toasts[_toastsSeen]));
            }

            return text.ToString();
        }

        #endregion

        #region screen

        /// <summary>
        /// The scene, coins, shown views and open popups with their values and what click takes on
        /// them (on views only while no popup is open), and in gameplay the grid, ring, panels,
        /// buttons and texts.
        /// </summary>
        private static string Screen()
        {
            var text = new StringBuilder();
            var scene = SceneManager.GetActiveScene().name;
            var popups = Popups();
            text.AppendLine($"scene {scene} | coins {GameManager.Instance.PlayerSaveData?.PlayerCoin}");
            foreach (var view in ShownViews())
            {
                // Click names are listed on views only while no popup is open, matching how Click
                // only searches the top popup then.
                text.AppendLine($"view {view.name}: {Shown(view, popups.Count == 0)}".TrimEnd());
                Calendar(view, text);
                foreach (var list in Lists(view))
                {
                    for (var i = 0; i < list.Count; i++)
                    {
                        // Items are numbered from 1, the same N that "click NAME N" takes.
                        text.AppendLine($"  {list[i].GetType().Name.Replace("BindingViewModel", string.Empty)} {i + 1}: {Shown(list[i], popups.Count == 0)}");
                    }
                }
            }

            if (scene == Scenes.scn_Gameplay.ToString())
            {
                Gameplay(text);
            }

            foreach (var popup in popups)
            {
                text.AppendLine($"popup {popup.name.Replace("(Clone)", string.Empty)}: " +
                                string.Join(" ", popup.GetComponentsInChildren<ViewModelBase>().Select(x => Shown(x, true))));
            }

            return text.ToString();
        }

        private static void Gameplay(StringBuilder text)
        {
            var manager = Object.FindObjectOfType<GameplayManager>();
            if (!manager)
            {
                return;
            }

            var game = GameManager.Instance;
            text.AppendLine(game.IsDailyChallenge ? "daily challenge" : $"chapter {game.SelectedChapterNumber} level {game.SelectedLevelNumber}");
            var cells = ActiveCells();
            // The size is the largest row or column index plus one: cells up to Cell4_4 give a 5x5
            // grid, and no cells give a size of 0 with no rows printed.
            var size = cells.Count == 0 ? 0 : cells.Max(x => Math.Max(x.PositionInRow, x.PositionInColumn)) + 1;
            text.AppendLine($"grid {size}x{size} (row 0 at the top, column 0 at the left):");
            for (var row = 0; row < size; row++)
            {
                text.AppendLine("  " + string.Join(" ", Enumerable.Range(0, size).Select(column =>
                {
                    var cell = cells.First(x => x.PositionInRow == row && x.PositionInColumn == column);
                    // Values at or below Empty print as a blank, unsolved cells as ".", and solved
                    // cells as their letter.
                    return cell.CellValue <= CellValue.Empty ? " " : cell.IsSolved ? ((char) cell.CellValue).ToString() : ".";
                })));
            }

            // Only active holders with a letter are listed; with no ring, an empty list is
            // printed.
            var ring = manager.Letters?.Where(x => x && x.gameObject.activeInHierarchy && x.CellValue > CellValue.Empty);
            text.AppendLine("ring: " + string.Join(" ", ring?.Select(x => ((char) x.CellValue).ToString()) ?? new string[0]));
            if (manager.WordPreview.activeInHierarchy)
            {
                text.AppendLine("preview: " + manager.WordPreviewText.text);
            }

            text.AppendLine("panels: " + string.Join(" ", GameplayScene.Panels.Where(x => x && x.activeInHierarchy).Select(x => x.name)));
            // Components under the grid, the ring and the word preview are left out, so the
            // buttons and texts lines list only the rest of the UI.
            var shown = manager.transform.GetComponentsInChildren<Component>()
                .Where(x => !x.GetComponentInParent<CrossWord>() && !x.GetComponentInParent<LettersRing>() &&
                            x.gameObject != manager.WordPreview && x.transform.parent != manager.WordPreview.transform);
            text.AppendLine("buttons: " + string.Join(" ", shown.OfType<Button>().Select(x => x.name + (x.interactable ? string.Empty : "(off)"))));
            text.AppendLine("texts: " + string.Join(" | ", shown.OfType<OblanixText>()
                .Where(x => !string.IsNullOrEmpty(x.text)).Select(x => $"{x.name}={OneLine(x.text)}")));
        }

        /// <summary>The calendar of a view that has one: six weeks from Saturday; [today], a * per star.</summary>
        private static void Calendar(ViewModelBase view, StringBuilder text)
        {
            if (!(view is DailyChallengeBindingViewModel daily) || !daily.Calendar)
            {
                return;
            }

            var cells = daily.Calendar.CalendarCells.OrderBy(x => x.CellNumber).ToList();
            // Whole weeks of seven cells; 42 cells give six rows.
            for (var week = 0; week < cells.Count / 7; week++)
            {
                text.AppendLine("  " + string.Concat(cells.Skip(week * 7).Take(7).Select(cell =>
                {
                    // An unused cell prints as seven spaces, the same width as a used one.
                    if (!cell.CellContainer.gameObject.activeSelf)
                    {
                        return "       ";
                    }

                    var today = cell.CellBackground.enabled;
                    var stars = cell.Stars.Count(x => x.sprite && x.sprite.name.EndsWith("CalendarActiveStar"));
                    // Each cell is seven characters: a bracket or space, the day right-aligned in
                    // two, the stars left-aligned in three, then a bracket or space. Day 5, today,
                    // with two stars prints "[ 5** ]".
                    return $"{(today ? "[" : " ")}{cell.DayNumber.text,2}{new string('*', stars),-3}{(today ? "]" : " ")}";
                })));
            }
        }

        #endregion

        #region finding

        /// <summary>Open popups, oldest first: live instances of the pre_* prefabs that carry a view model.</summary>
        private static List<GameObject> Popups()
        {
            // A popup is the root object of any view model whose root name starts with "pre_";
            // Distinct lists a popup with several view models only once.
            return Object.FindObjectsOfType<ViewModelBase>().Select(x => x.transform.root.gameObject)
                .Where(x => x.name.StartsWith("pre_")).Distinct().ToList();
        }

        private static IEnumerable<ViewModelBase> ShownViews()
        {
            // List items, popup views and view models whose IsShown property is missing or not
            // true are left out.
            return Object.FindObjectsOfType<ViewModelBase>().Where(x => !x.IsListView && !x.transform.root.name.StartsWith("pre_") &&
                                                                        x.GetType().GetProperty("IsShown")?.GetValue(x) is true);
        }

        private static List<CrossWordCell> ActiveCells()
        {
            // Takes the first CrossWord that FindObjectsOfType returns; with none, the list is
            // empty.
            var crossWord = Object.FindObjectsOfType<CrossWord>().FirstOrDefault();
            return crossWord ? crossWord.GetComponentsInChildren<CrossWordCell>().ToList() : new List<CrossWordCell>();
        }

        /// <summary>A view model's values, then "| click:" and the names click takes on it: its On...ClickEvent methods and the active buttons under it.</summary>
        private static string Shown(ViewModelBase viewModel, bool clickable)
        {
            var props = Props(viewModel);
            if (!clickable)
            {
                return props;
            }

            // The name is cut to what click takes: "OnPlayClickEvent" has 16 characters, so
            // Substring(2, 16 - 12) gives "Play".
            var names = viewModel.GetType().GetMethods()
                .Where(x => x.Name.StartsWith("On") && x.Name.EndsWith("ClickEvent") && x.GetParameters().Length == 0)
                .Select(x => x.Name.Substring(2, x.Name.Length - "OnClickEvent".Length))
                .Concat(viewModel.GetComponentsInChildren<Button>().Where(x => x.interactable).Select(x => x.name))
                .ToList();
            return names.Count == 0 ? props : $"{props}{(props.Length == 0 ? string.Empty : " ")}| click: {string.Join(" ", names)}";
        }

        /// <summary>The OblanixProp values of a view model, by property name: true flags, set values, sprite names.</summary>
        private static string Props(ViewModelBase viewModel)
        {
            var values = new List<string>();
            foreach (var (name, value) in PropValues(viewModel))
            {
                // Unset values, false, integer zero, components, lists and empty strings are
                // skipped; true prints only the name, and a sprite prints its file name.
                switch (value)
                {
                    case null:
                    case false:
                    case 0:
                    case Component _:
                    case IList _:
                    case string s when s.Length == 0:
                        break;
                    case true:
                        values.Add(name);
                        break;
                    case Sprite sprite:
                        values.Add($"{name}={Path.GetFileName(sprite.name)}");
                        break;
                    default:
                        values.Add($"{name}={OneLine(value.ToString())}");
                        break;
                }
            }

            return string.Join(" ", values);
        }

        private static IEnumerable<List<ViewModelBase>> Lists(ViewModelBase viewModel)
        {
            return PropValues(viewModel).Select(x => x.Value).OfType<IList>().Select(x => x.OfType<ViewModelBase>().ToList());
        }

        private static IEnumerable<(string Name, object Value)> PropValues(ViewModelBase viewModel)
        {
            // Walks from the view model's own type up to, but not including, ViewModelBase.
            // DeclaredOnly makes each level return only its own fields, so no field is read twice.
            for (var type = viewModel.GetType(); type != typeof(ViewModelBase); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // Only OblanixProp<> fields count, and _isShown is skipped because ShownViews
                    // already uses it to pick views.
                    if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(OblanixProp<>) && field.Name != "_isShown")
                    {
                        // A field named "_coinCount" is reported as "CoinCount".
                        var name = field.Name.TrimStart('_');
                        yield return (char.ToUpperInvariant(name[0]) + name.Substring(1),
                            field.FieldType.GetProperty("Value").GetValue(field.GetValue(viewModel)));
                    }
                }
            }
        }

        private static string OneLine(string text)
        {
            // Platform line breaks are replaced first, then any bare "\n", so each value stays on
            // one output line.
            return text.Replace(Environment.NewLine, " ").Replace("\n", " ");
        }

        #endregion
    }
}
