/*
 * Runs one crossword level of the word game, from building the grid and letter ring to scoring
 * swipes, hints, rewards and the win screen. Start chooses the daily or the normal path. Both
 * paths call InitializeScene to reset shared state and hide every grid and ring, then activate the
 * grid and ring whose capacity matches the level and start GenerateCrossWord to fill cells over
 * time. Letter holders call PushLetter and PopLetter during a swipe and CheckForScore when it
 * ends, which matches the word and starts a solve coroutine. Solves and hints record letters
 * through GameDataService and finish with a save and a check that calls EndLevel once every word
 * model is solved.
 */
using System;
using System.Linq;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hellmade.Sound;
using Models;
using Models.Constants;
using Constraints = Models.Constraints;
using Utilities;
using Controllers;
using DataServices;
using Extensions;
using Infrastructure;
using OblanixComponents;
using UnityEngine.UI;

namespace GameplayScripts
{
    public class GameplayManager : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Animators taken in Awake from the shuffle button, the two special ad buttons and the
        /// background. EndLevel fires hide triggers on the button animators. The background
        /// animator gets a darken trigger in InitializeScene and the matching brighten trigger in
        /// EndLevel.
        /// </summary>
        private Animator _shuffleButtonAnimator;
        private Animator _adsButton1Animator;
        private Animator _adsButton2Animator;
        private Animator _backgroundAnimator;

        /// <summary>
        /// Seconds counted toward the next special ad button. Update adds frame time to it only
        /// while AllowShowNativeButton is set. ShowSpecialAdsButton and ShowSpecialNativeAds move
        /// it back.
        /// </summary>
        private float DueTime;
        /// <summary>
        /// Interval in seconds between special ad buttons: 4 * 60 = 240.
        /// </summary>
        private float AdsIntervalTime = 4 * 60;
        /// <summary>
        /// Turned on by StartGame only from chapter 2 level 10 onward or in any later chapter, and
        /// turned off by EndLevel. It gates the ad timer in Update, so the timer never runs in
        /// daily play or after a level is won.
        /// </summary>
        private bool AllowShowNativeButton;

        // How many word correct word you give in current combo 
        private int _comboCount;

        // Tutorial Step 1
        private string _firstTutorialLetter;
        /// <summary>
        /// The three tutorial letters and _tutorialWord are filled together from the first unsolved
        /// three-letter word of level 1. They are read only to build the text of the second
        /// tutorial popup.
        /// </summary>
        private string _secondTutorialLetter;
        private string _thirdTutorialLetter;
        /// <summary>
        /// While this holds a word in tutorial step one, CheckForScore accepts no other swipe. The
        /// solve coroutines empty it once the word is revealed, which turns that filter off.
        /// </summary>
        private string _tutorialWord;

        // Tutorial Step 7
        private bool _isFirstTutorialFinished;

        // Set by EndLevel, so a level ends only once.
        private bool _isLevelEnded;
        
        #endregion

        #region Properties

        /// <summary>
        /// Shop popup that the three hint methods open when the player lacks coins and packages can
        /// be bought.
        /// </summary>
        public GameObject PopUpShopCoin { 
            get { return _popUpShopCoin; }
            set { _popUpShopCoin = value; } 
        }

        /// <summary>
        /// Word models of the current level. StartGame and StartDailyGame replace this list, and
        /// every solve, hint and end-of-level check reads it.
        /// </summary>
        private List<WordModel> WordModels { get; set; } = new List<WordModel>();
        /// <summary>
        /// Extra words of the level. CheckForScore tries them only when no word model matches the
        /// swipe. Only StartGame assigns this list.
        /// </summary>
        private List<string> Chest { get; set; } = new List<string>();
        /// <summary>
        /// Each cell animated during advanced-hint selection, paired with the two tweeners its
        /// StartSelectAnimation returned, so StopSelectAnimation can hand the same pair back to
        /// that cell.
        /// </summary>
        private Queue<Tuple<CrossWordCell, Tuple<Tweener, Tweener>>> ScaleTweeners { get; set; } = new Queue<Tuple<CrossWordCell, Tuple<Tweener, Tweener>>>();
        /// <summary>
        /// The level's letters in shuffled order. In a normal fill, holder i receives the letter at
        /// index i.
        /// </summary>
        private List<char> LettersList { get; set; } = new List<char>();
        /// <summary>
        /// Maps each shuffled position to its letter. ShuffleRing draws its keys to reassign the
        /// letters. For example, letters shuffled to [x, y, z] give {0: x, 1: y, 2: z}.
        /// </summary>
        private Dictionary<int, char> LettersDictionary { get; set; } = new Dictionary<int, char>();
        /// <summary>
        /// Holders in the current swipe, with the last one touched on top. Enumerating a stack
        /// yields the newest first, so the methods that build the word reverse it.
        /// </summary>
        public Stack<LetterDataHolder> SwipedLetters { get; set; } = new Stack<LetterDataHolder>();
        /// <summary>
        /// True when the level was solved before this play. It selects the "Solved" analytics event
        /// names and sets the level reward and the special-cell coins to zero in EndLevel.
        /// </summary>
        private bool IsSolvedBefore { get; set; }
        private Line CellLine { get; set; }
        /// <summary>
        /// Wrong guesses in the daily challenge. It is loaded from and saved to
        /// DailyChallengeDataService, it sets the star count, and it is logged with the end event.
        /// </summary>
        private int TryCount { get; set; }
        /// <summary>
        /// Set while a paid advanced hint waits for the player to tap a cell. While set, all three
        /// hint methods return at once and Update raycasts each tap.
        /// </summary>
        public bool IsAdvancedHintActivated { get; set; }

        #endregion

        #region Serialized Fields

        /// <summary>
        /// Grids of different capacities. A start path activates the one whose Capacity equals the
        /// level's TableSize, and InitializeScene hides all the others.
        /// </summary>
        [SerializeField] private List<CrossWord> _crossWords;
        /// <summary>
        /// Letter rings of different capacities. The one whose Capacity equals the number of level
        /// letters is used.
        /// </summary>
        [SerializeField] private List<LettersRing> _lettersHolders;
        /// <summary>
        /// Holders of the active ring, rebuilt at each level start.
        /// </summary>
        [SerializeField] private List<LetterDataHolder> _letters;
        /// <summary>
        /// Cells of the active grid in random order. This order is also the order in which
        /// GenerateCrossWord reveals them.
        /// </summary>
        [SerializeField] private List<CrossWordCell> _crossWordCells;

        [SerializeField] private SpriteRenderer _background;
        /// <summary>
        /// State machine for the chest icon. It receives the events ActiveChest_&lt;level&gt; with
        /// an optional _Full, OpenChest, OpenChestFull and EmptyChest.
        /// </summary>
        [SerializeField] private PlayMakerFSM _chestFsm;
        /// <summary>
        /// Sprites showing the first three letters of a chest word that has just been added.
        /// </summary>
        [SerializeField] private SpriteRenderer _firstChestLetter;
        [SerializeField] private SpriteRenderer _secondChestLetter;
        [SerializeField] private SpriteRenderer _thirdChestLetter;
        /// <summary>
        /// Box above the ring that shows the letters swiped so far. SetWordPreview colours it by
        /// result and hides it.
        /// </summary>
        [SerializeField] private GameObject _wordPreview;
        [SerializeField] private OblanixText _wordPreviewText;
        [SerializeField] private Image _wordPreviewBackground;

        [SerializeField] private OblanixButton _chestButton;
        [SerializeField] private OblanixButton _simpleHintButton;
        [SerializeField] private OblanixButton _advancedHintButton;
        [SerializeField] private OblanixButton _multiHintButton;
        [SerializeField] private OblanixButton _shuffleRingButton;
        [SerializeField] private OblanixText _simpleHintCount;
        [SerializeField] private OblanixText _advancedHintCount;
        [SerializeField] private OblanixText _multiHintCount;
        [SerializeField] private OblanixText _simpleHintCost;
        [SerializeField] private OblanixText _advancedHintCost;
        [SerializeField] private OblanixText _multiHintCost;

        [SerializeField] private ToastController _notification;
        [SerializeField] private PlayMakerFSM _levelAnimator;
        [SerializeField] private NormalWinboard _normalWinboard;
        [SerializeField] private EndChapterWinboard _endChapterWinboard;
        [SerializeField] private DailyChallengeWinboard _dailyChallengeWinboard;
        [SerializeField] private ChestProgressPopup _chestPopup;
        [SerializeField] private GameplayHud _hud;
        [SerializeField] private ComboMessageManager _comboMessageManager;
        [SerializeField] private DailyChallengeProgress _dailyChallenge;
        [SerializeField] private GameplayTutorialManager _tutorialManager;

        
        /// <summary>
        /// Banner that ShowSpecialNativeAds fills with the ad's title, text, image and button text.
        /// </summary>
        [SerializeField] private GameObject _specialNativeAds;
        /// <summary>
        /// Special ad buttons. ShowSpecialAdsButton shows the first on even level numbers and the
        /// second on odd ones.
        /// </summary>
        [SerializeField] private OblanixButton _specialAdsButton1;
        [SerializeField] private OblanixButton _specialAdsButton2;
        [SerializeField] private OblanixText _specialAdsCounter2;

        [SerializeField] private GameObject _popUpShopCoin;
        #endregion

        #region Getters/Setters

        /// <summary>
        /// These public accessors expose the serialized references one to one and add no logic of
        /// their own.
        /// </summary>
        public List<CrossWord> CrossWords
        {
            get => _crossWords;
            set => _crossWords = value;
        }

        public List<LettersRing> LettersHolders
        {
            get => _lettersHolders;
            set => _lettersHolders = value;
        }

        public List<LetterDataHolder> Letters
        {
            get => _letters;
            set => _letters = value;
        }

        public List<CrossWordCell> CrossWordCells
        {
            get => _crossWordCells;
            set => _crossWordCells = value;
        }

        public SpriteRenderer Background
        {
            get => _background;
            set => _background = value;
        }

        public PlayMakerFSM ChestFsm
        {
            get => _chestFsm;
            set => _chestFsm = value;
        }

        public SpriteRenderer FirstChestLetter
        {
            get => _firstChestLetter;
            set => _firstChestLetter = value;
        }

        public SpriteRenderer SecondChestLetter
        {
            get => _secondChestLetter;
            set => _secondChestLetter = value;
        }

        public SpriteRenderer ThirdChestLetter
        {
            get => _thirdChestLetter;
            set => _thirdChestLetter = value;
        }

        public GameObject WordPreview
        {
            get => _wordPreview;
            set => _wordPreview = value;
        }

        public OblanixText WordPreviewText
        {
            get => _wordPreviewText;
            set => _wordPreviewText = value;
        }

        public Image WordPreviewBackground
        {
            get => _wordPreviewBackground;
            set => _wordPreviewBackground = value;
        }

        public OblanixButton ChestButton
        {
            get => _chestButton;
            set => _chestButton = value;
        }

        public OblanixButton SimpleHintButton
        {
            get => _simpleHintButton;
            set => _simpleHintButton = value;
        }

        public OblanixButton SpecialAdsButton1
        {
            get => _specialAdsButton1;
            set => _specialAdsButton1 = value;
        }

        public OblanixButton SpecialAdsButton2
        {
            get => _specialAdsButton2;
            set => _specialAdsButton2 = value;
        }

        public OblanixButton AdvancedHintButton
        {
            get => _advancedHintButton;
            set => _advancedHintButton = value;
        }

        public OblanixButton MultiHintButton
        {
            get => _multiHintButton;
            set => _multiHintButton = value;
        }

        public OblanixButton ShuffleRingButton
        {
            get => _shuffleRingButton;
            set => _shuffleRingButton = value;
        }

        public OblanixText SimpleHintCount
        {
            get => _simpleHintCount;
            set => _simpleHintCount = value;
        }

        public OblanixText AdvancedHintCount
        {
            get => _advancedHintCount;
            set => _advancedHintCount = value;
        }

        public OblanixText SpecialAdsCounter2
        {
            get => _specialAdsCounter2;
            set => _specialAdsCounter2 = value;
        }

        public OblanixText MultiHintCount
        {
            get => _multiHintCount;
            set => _multiHintCount = value;
        }

        public OblanixText SimpleHintCost
        {
            get => _simpleHintCost;
            set => _simpleHintCost = value;
        }

        public OblanixText AdvancedHintCost
        {
            get => _advancedHintCost;
            set => _advancedHintCost = value;
        }

        public OblanixText MultiHintCost
        {
            get => _multiHintCost;
            set => _multiHintCost = value;
        }

        public ToastController Notification
        {
            get => _notification;
            set => _notification = value;
        }

        public PlayMakerFSM LevelAnimator
        {
            get => _levelAnimator;
            set => _levelAnimator = value;
        }

        public NormalWinboard NormalWinboard
        {
            get => _normalWinboard;
            set => _normalWinboard = value;
        }

        public EndChapterWinboard EndChapterWinboard
        {
            get => _endChapterWinboard;
            set => _endChapterWinboard = value;
        }

        public DailyChallengeWinboard DailyChallengeWinboard
        {
            get => _dailyChallengeWinboard;
            set => _dailyChallengeWinboard = value;
        }

        public ChestProgressPopup ChestPopup
        {
            get => _chestPopup;
            set => _chestPopup = value;
        }

        public GameplayHud Hud
        {
            get => _hud;
            set => _hud = value;
        }

        public ComboMessageManager ComboMessageManager
        {
            get => _comboMessageManager;
            set => _comboMessageManager = value;
        }

        public DailyChallengeProgress DailyChallenge
        {
            get => _dailyChallenge;
            set => _dailyChallenge = value;
        }

        public GameplayTutorialManager TutorialManager
        {
            get => _tutorialManager;
            set => _tutorialManager = value;
        }

        public GameObject SpecialNativeAds
        {
            get => _specialNativeAds;
            set => _specialNativeAds = value;
        }

        #endregion

        #region Unity Actions

        /// <summary>
        /// Wires the hint, chest and shuffle buttons and sets the background and hint labels from
        /// saved data, before Start builds the level. Each reference is tested first, so a missing
        /// one only skips its own setup.
        /// </summary>
        private void Awake()
        {
            // Random.Range with int arguments excludes the upper bound, so this gives 240 minus 10
            // to 19, that is 221 to 230. The first ad button is then tried 10 to 19 seconds after
            // the timer starts counting.
            DueTime = AdsIntervalTime - UnityEngine.Random.Range(10, 20);

            if (Background)
            {
                _backgroundAnimator = Background.GetComponent<Animator>();
                // Daily play uses a fixed sprite and shows the daily progress widget. Otherwise
                // the selected chapter's background is used and the widget is hidden.
                if (GameManager.Instance.IsDailyChallenge)
                {
                    Background.sprite = OblanixResource.Sprites.spr_daily;
                    DailyChallenge.gameObject.SetActive(true);
                }
                else
                {
                    Background.sprite = GameDataService.Instance.GetChapterBackground(GameManager.Instance.SelectedChapterNumber);
                    DailyChallenge.gameObject.SetActive(false);
                }
            }

            if (ChestButton)
            {
                ChestButton.onClick.AddListener(OpenChestPopup);
            }

            if (SimpleHintButton)
            {
                SimpleHintButton.onClick.AddListener(SimpleHint);
            }

            if (AdvancedHintButton)
            {
                AdvancedHintButton.onClick.AddListener(AdvancedHint);
            }

            if (MultiHintButton)
            {
                MultiHintButton.onClick.AddListener(MultiHint);
            }

            // Count labels show the saved stock of each hint. GetHintCountString also decides
            // whether the count badge or the price badge is visible.
            if (SimpleHintCount && SimpleHintCost)
            {
                SimpleHintCount.text = GetHintCountString(GameManager.Instance.PlayerSaveData.SimpleHint,
                    SimpleHintCount.transform, SimpleHintCost.transform);
            }

            if (AdvancedHintCount && AdvancedHintCost)
            {
                AdvancedHintCount.text = GetHintCountString(GameManager.Instance.PlayerSaveData.AdvanceHint,
                    AdvancedHintCount.transform, AdvancedHintCost.transform);
            }

            if (MultiHintCount && MultiHintCost)
            {
                MultiHintCount.text = GetHintCountString(GameManager.Instance.PlayerSaveData.MultiHint,
                    MultiHintCount.transform, MultiHintCost.transform);
            }
            
            // Prices shown on the badges. They equal the coin amounts that SimpleHint,
            // AdvancedHint and MultiHint check and deduct (40, 80 and 200), so a price change must
            // be made in both places.
            if (SimpleHintCost) { SimpleHintCost.text = 40.ToString(); }
            if (AdvancedHintCost) { AdvancedHintCost.text = 80.ToString(); }
            if (MultiHintCost) { MultiHintCost.text = 200.ToString(); }
            

            if (ShuffleRingButton)
            {
                ShuffleRingButton.onClick.AddListener(ShuffleRing);
                _shuffleButtonAnimator = ShuffleRingButton.GetComponent<Animator>();
            }

            if (NormalWinboard)
            {
                // The normal winboard's next-level action restarts this same scene object through
                // StartGame without reloading it.
                NormalWinboard.StartNextLevelAction = StartNextLevel;
            }

            if (SpecialAdsButton1)
            {
                _adsButton1Animator = SpecialAdsButton1.GetComponent<Animator>();
            }

            if (SpecialAdsButton2)
            {
                _adsButton2Animator = SpecialAdsButton2.GetComponent<Animator>();
            }
        }

        /// <summary>
        /// Daily and normal levels take separate start paths. Only the normal path sets the chest
        /// word list, runs the numbered tutorial steps and turns on the ad timer.
        /// </summary>
        private void Start()
        {
            if (GameManager.Instance.IsDailyChallenge)
            {
                StartDailyGame();
            }
            else
            {
                StartGame();
            }
        }

        /// <summary>
        /// Sends the chest state machine an event built from the saved chest level plus "_Full"
        /// when the chest is full. For example, chest level 2 and full gives ActiveChest_2_Full. It
        /// then opens the chest popup, passing a callback that sends EmptyChest.
        /// </summary>
        private void OpenChestPopup()
        {
            if (ChestFsm)
            {
                ChestFsm.SendEvent($"ActiveChest_{GameManager.Instance.PlayerSaveData.ChestLevel}{(GameDataService.Instance.IsChestFull() ? "_Full" : string.Empty)}");
            }

            if (ChestPopup)
            {
                ChestPopup.ShowPopup(
                    () =>
                    {
                        if (ChestFsm)
                        {
                            ChestFsm.SendEvent("EmptyChest");
                        }
                    });
            }
        }

        /// <summary>
        /// Each frame this handles two things: a tap that completes a pending advanced hint, and
        /// the special ad timer.
        /// </summary>
        private void Update()
        {
            if (Input.GetMouseButtonDown(0) && IsAdvancedHintActivated)
            {
                // Casts a 2D ray from the tap position with no distance limit. Only a collider
                // that carries a CrossWordCell counts.
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                var hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);

                if (hit && hit.transform)
                {
                    var cell = hit.transform.GetComponent<CrossWordCell>();

                    // Only a real, unsolved cell completes the hint. Taps on empty, non-letter or
                    // solved cells leave the hint pending, and the coins or stored hint are
                    // already spent.
                    if (cell && cell.CellValue != Constraints.CellValue.NonCell && cell.CellValue != Constraints.CellValue.Null && !cell.IsSolved)
                    {
                        // The selection animation stops and the other two hints are re-enabled
                        // before the reveal, so they can be used again right away.
                        StopSelectAnimation();

                        IsAdvancedHintActivated = false;
                        SimpleHintButton.interactable = true;
                        MultiHintButton.interactable = true;

                        // The tapped cell is revealed with no delay, unlike word solves, which
                        // wait between cells. The save and end check follow at once.
                        SolveOneCell(cell);
                        GameDataService.Instance.SaveSolvedWords();
                        if (WordModels.All(x => x.IsSolved))
                        {
                            EndLevel();
                        }
                    }
                }
            }
            
            // The timer counts only while AllowShowNativeButton is set. When DueTime reaches the
            // 240-second interval, an ad button is requested.
            if (AllowShowNativeButton)
            {
                DueTime += Time.deltaTime;
                if (DueTime >= AdsIntervalTime)
                {
                    StartCoroutine("ShowSpecialAdsButton");
                }
            }
        }

        /// <summary>
        /// Requests a special native ad. If an ad with a non-empty id is held, it shows one of the
        /// two ad buttons and restarts the timer from 0. With no ad, it sets the timer to 220, 20
        /// seconds short of the interval, so the next try comes 20 seconds later instead of 240.
        /// </summary>
        private void ShowSpecialAdsButton()
        {
            // Even level numbers use the first button and odd ones the second. For example, level
            // 6 shows button 1 and level 7 shows button 2.
            if (GameManager.Instance.SelectedLevelNumber % 2 == 0)
            {
                AdvertiseController.Instance.RequestNativeBannerSpecial(null);

                if (AdvertiseController.Instance.specialTapsellAds != null &&
                    AdvertiseController.Instance.specialTapsellAds.adId != null &&
                    AdvertiseController.Instance.specialTapsellAds.adId != String.Empty)
                {
                    _specialAdsButton1.gameObject.SetActive(true);
                    _specialAdsButton2.gameObject.SetActive(false);
                    DueTime = 0f;
                }
                else
                {
                    DueTime = AdsIntervalTime - 20f;
                }
            }
            else
            {
                AdvertiseController.Instance.RequestNativeBannerSpecial(null);

                if (AdvertiseController.Instance.specialTapsellAds != null &&
                    AdvertiseController.Instance.specialTapsellAds.adId != null &&
                    AdvertiseController.Instance.specialTapsellAds.adId != String.Empty)
                {
                    _specialAdsButton1.gameObject.SetActive(false);
                    _specialAdsButton2.gameObject.SetActive(true);
                    DueTime = 0f;
                }
                else
                {
                    DueTime = AdsIntervalTime - 20f;
                }
            }
        }

        /// <summary>
        /// Removes the click listeners that Awake added to the chest, hint and shuffle buttons.
        /// </summary>
        private void OnDestroy()
        {
            if (ChestButton)
            {
                ChestButton.onClick.RemoveAllListeners();
            }

            if (SimpleHintButton)
            {
                SimpleHintButton.onClick.RemoveAllListeners();
            }

            if (AdvancedHintButton)
            {
                AdvancedHintButton.onClick.RemoveAllListeners();
            }

            if (MultiHintButton)
            {
                MultiHintButton.onClick.RemoveAllListeners();
            }

            if (ShuffleRingButton)
            {
                ShuffleRingButton.onClick.RemoveAllListeners();
            }
        }

        #endregion

        #region Start Game

        /// <summary>
        /// Called by the normal winboard. It always replays the normal path, never the daily one.
        /// </summary>
        private void StartNextLevel()
        {
            StartGame();
        }

        /// <summary>
        /// Builds a normal level. It resets the scene, shuffles the letters, picks the grid and
        /// ring by size, starts the cell reveal, fills the ring and schedules any tutorial popup
        /// for the current step. The next-level action calls it again on the same object, so all
        /// per-level state must be reset in InitializeScene.
        /// </summary>
        private void StartGame()
        {
            //
            // Restoring default values
            //
            InitializeScene();

            //
            // Start Winboard Animation
            //

            if (LevelAnimator)
            {
                LevelAnimator.SendEvent("StartLevel");
            }

            if (Hud)
            {
                Hud.ShowHud();
            }

            //
            // Generate Current Level
            //
            IsSolvedBefore = GameDataService.Instance.IsCurrentLevelSolved();

            // Try To Load Saved Data
            GameDataService.Instance.LoadSavedWords();

            // Generate Level
            var levelData = GameDataService.Instance.GetLevelData(GameManager.Instance.SelectedChapterNumber,
                GameManager.Instance.SelectedLevelNumber);
            // The word models and chest words come from level data for the selected chapter and
            // level. Saved words were loaded just before, so the saved-letter checks in
            // GenerateCrossWord run after that load.
            WordModels = levelData.WordModelList;
            Chest = levelData.Chest;

            // Ordering by fresh Guids shuffles the letters, so the ring layout differs on each
            // start.
            LettersList = levelData.Letters.OrderBy(x => Guid.NewGuid()).ToList();
            // Rebuilt on each start so that ShuffleRing draws only this level's letters.
            LettersDictionary = new Dictionary<int, char>();
            for (var index = 0; index < LettersList.Count; index++)
            {
                LettersDictionary.Add(index, LettersList[index]);
            }

            // Get Crossword
            var maxLen = levelData.TableSize;
            // If no grid matches TableSize, the method returns here. Every grid and ring stays
            // hidden and the ad timer is not turned on.
            var crossword = CrossWords.FirstOrDefault(x => x.Capacity == maxLen);
            if (!crossword)
            {
                return;
            }

            // Inactive cells are included (true) because the grid is still inactive at this point.
            // Shuffling the list randomises the reveal order in GenerateCrossWord.
            CrossWordCells = crossword.GetComponentsInChildren<CrossWordCell>(true).OrderBy(x => Guid.NewGuid()).ToList();
            crossword.gameObject.SetActive(true);
            // The reveal runs as a coroutine, so the ring and the tutorial below are set up while
            // cells are still appearing.
            StartCoroutine(GenerateCrossWord());


            // Get Letters Holder
            var ring = LettersHolders.FirstOrDefault(x => x.Capacity == LettersList.Count);
            // If no ring's Capacity equals the letter count, the method stops here. The grid is
            // still revealed, but no letters can be swiped.
            if (!ring)
            {
                return;
            }

            ring.gameObject.SetActive(true);
            // Holders are sorted by TutorialFillOrder, so the tutorial word below lands in a fixed
            // layout. The normal fill uses the same order with shuffled letters.
            Letters = ring.GetComponentsInChildren<LetterDataHolder>().OrderBy(x => x.TutorialFillOrder).ToList();

            if (!IsSolvedBefore)
            {
                // Tutorial step one runs only on level 1 of a level not solved before. The chapter
                // number is not checked here.
                if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FirstStep && GameManager.Instance.SelectedLevelNumber == 1)
                {
                    // Picks the first unsolved three-letter word. Its letters go into the first
                    // three holders after ReplaceAeKolahdarWithA, which is the same form
                    // CheckForScore compares the swipe with.
                    var finalWord = levelData.WordModelList.FirstOrDefault(x => !x.IsSolved && x.Word.Length == 3);

                    if (finalWord != null)
                    {
                        _tutorialWord = finalWord.Word;
                        _firstTutorialLetter = finalWord.Word[0].ToString();
                        _secondTutorialLetter = finalWord.Word[1].ToString();
                        _thirdTutorialLetter = finalWord.Word[2].ToString();

                        // In this branch the holders take only the tutorial word's letters; the
                        // shuffled LettersList is not applied.
                        for (var i = 0; i < finalWord.Word.Length; i++)
                        {
                            Letters[i].SetCellValue((Constraints.CellValue) finalWord.Word.ReplaceAeKolahdarWithA()[i]);
                        }
                    }

                    // Two popups are chained. The first popup's action loads the same asset again
                    // for a second popup that names the three letters and the word. That popup's
                    // action starts the swipe guide.
                    OblanixResource.GameObjects.TutorialStep1_async(result =>
                    {
                        if (result)
                        {
                            PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                                new Models.PopupData
                                {
                                    Data =
                                        "در هر مرحله از سفر بايد با استفاده از حروف موجود در پايين صفحه، يک جدول را حل کني...",
                                    FirstAction = () =>
                                    {
                                        OblanixResource.GameObjects.TutorialStep1_async(secondStepResult =>
                                        {
                                            if (secondStepResult)
                                            {
                                                PopupController.Instance.ShowPopup(
                                                    typeof(Menu.Controllers.TutorialPopupController), secondStepResult,
                                                    new Models.PopupData
                                                    {
                                                        Data =
                                                            $"حالا با حروف \"{_firstTutorialLetter}\" ، \"{_secondTutorialLetter}\" و \"{_thirdTutorialLetter}\" کلمه \"{_tutorialWord}\" را درست کن.",
                                                        FirstAction = () =>
                                                        {
                                                            if (TutorialManager)
                                                            {
                                                                TutorialManager.StartSwiping();
                                                            }
                                                        }
                                                    });
                                            }
                                        });
                                    }
                                });
                        }
                    });
                }
                else
                {
                    // Each later tutorial step fires on one level. Step three on level 2 gives a
                    // simple hint and moves to step four. Step five on level 4 gives an advanced
                    // hint and moves to step six. Step six on level 5 moves to step seven. Step
                    // seven on chapter 2 level 9 gives a multi hint and marks the tutorial
                    // finished.
                    if (GameDataService.Instance.GetTutorialStep() == TutorialStep.ThirdStep && GameManager.Instance.SelectedLevelNumber == 2)
                    {
                        OblanixResource.GameObjects.TutorialSimpleHint_async(result =>
                        {
                            if (result)
                            {
                                PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                                    new Models.PopupData
                                    {
                                        ExtraValue = 1,
                                        FirstAction = () =>
                                        {
                                            // The hint goes through the normal SimpleHint path, so
                                            // it uses a stored hint or coins just as a tap would.
                                            // The step advances afterwards.
                                            SimpleHint();
                                            GameDataService.Instance.SetTutorialStep(TutorialStep.FourthStep);
                                        }
                                    });
                            }
                        });
                    }
                    else if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FifthStep && GameManager.Instance.SelectedLevelNumber == 4)
                    {
                        OblanixResource.GameObjects.TutorialSelectiveHint_async(result =>
                        {
                            if (result)
                            {
                                PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                                    new Models.PopupData
                                    {
                                        ExtraValue = 2,
                                        FirstAction = () =>
                                        {
                                            AdvancedHint();
                                            GameDataService.Instance.SetTutorialStep(TutorialStep.SixthStep);
                                        }
                                    });
                            }
                        });
                    }
                    else if (GameDataService.Instance.GetTutorialStep() == TutorialStep.SixthStep && GameManager.Instance.SelectedLevelNumber == 5)
                    {
                        OblanixResource.GameObjects.TutorialExtraCoin_async(result =>
                        {
                            if (result)
                            {
                                PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                                    new Models.PopupData
                                    {
                                        FirstAction = () =>
                                        {
                                            GameDataService.Instance.SetTutorialStep(TutorialStep.SeventhStep);
                                        }
                                    });
                            }
                        });
                    }
                    else if (GameDataService.Instance.GetTutorialStep() == TutorialStep.SeventhStep && GameManager.Instance.SelectedChapterNumber == 2 && GameManager.Instance.SelectedLevelNumber == 9)
                    {
                        OblanixResource.GameObjects.TutorialMultipleHint_async(result =>
                        {
                            if (result)
                            {
                                PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                                    new Models.PopupData
                                    {
                                        ExtraValue = 3,
                                        FirstAction = () =>
                                        {
                                            MultiHint();
                                            GameDataService.Instance.SetTutorialStep(TutorialStep.Finished);
                                        }
                                    });
                            }
                        });
                    }

                    // Outside tutorial step one, holder i gets LettersList[i], after any tutorial
                    // popup has been requested.
                    for (var i = 0; i < Letters.Count; i++)
                    {
                        Letters[i].SetCellValue((Constraints.CellValue) LettersList[i]);
                    }
                }
            }
            else
            {
                for (var i = 0; i < Letters.Count; i++)
                {
                    Letters[i].SetCellValue((Constraints.CellValue) LettersList[i]);
                }
            }


            // The ring's animator is enabled and its show animation played only after every holder
            // carries a letter.
            ring.EnableAnimator();
            ring.ShowAnimation();

            // The special ad timer starts from chapter 2 level 10. For example, chapter 2 level 9
            // leaves it off and chapter 3 level 1 turns it on. Nothing in this class turns it on
            // in daily play.
            if (((GameManager.Instance.SelectedChapterNumber == 2 && GameManager.Instance.SelectedLevelNumber >= 10) ||
                GameManager.Instance.SelectedChapterNumber > 2))
            {
                AllowShowNativeButton = true;
            }
        }

        /// <summary>
        /// Builds the daily level held by GameManager, with the same grid and ring selection as
        /// StartGame. The try count and stars are restored first. The chest list, tutorial steps
        /// and ad timer are not set here.
        /// </summary>
        private void StartDailyGame()
        {
            //
            // Restoring default values
            //
            InitializeScene();

            // Restores the saved wrong-guess count, so the stars shown match guesses already made
            // in this challenge.
            TryCount = DailyChallengeDataService.Instance.GetTryCount();
            if (DailyChallenge)
            {
                DailyChallenge.CheckDailyChallengeStars(TryCount);
            }

            //
            // Start Winboard Animation
            //

            if (LevelAnimator)
            {
                LevelAnimator.SendEvent("StartLevel");
            }

            if (Hud)
            {
                Hud.ShowHud();
            }

            //
            // Get Current Level
            //
            var levelData = GameManager.Instance.DailyLevel;
            WordModels = levelData.WordModelList;

            LettersList = levelData.Letters.OrderBy(x => Guid.NewGuid()).ToList();
            LettersDictionary = new Dictionary<int, char>();
            for (var index = 0; index < LettersList.Count; index++)
            {
                LettersDictionary.Add(index, LettersList[index]);
            }

            // Get Crossword
            var maxLen = levelData.TableSize;
            var crossword = CrossWords.FirstOrDefault(x => x.Capacity == maxLen);
            if (!crossword)
            {
                return;
            }

            CrossWordCells = crossword.GetComponentsInChildren<CrossWordCell>(true).OrderBy(x => Guid.NewGuid()).ToList();
            crossword.gameObject.SetActive(true);
            StartCoroutine(GenerateCrossWord());


            // Get Letters Holder
            var ring = LettersHolders.FirstOrDefault(x => x.Capacity == LettersList.Count);
            if (!ring)
            {
                return;
            }

            ring.gameObject.SetActive(true);
            // Holders keep their scene order here, unlike StartGame, which sorts them by
            // TutorialFillOrder.
            Letters = ring.GetComponentsInChildren<LetterDataHolder>().ToList();

            for (var i = 0; i < Letters.Count; i++)
            {
                Letters[i].SetCellValue((Constraints.CellValue) LettersList[i]);
            }

            ring.EnableAnimator();
            ring.ShowAnimation();
            
            // The daily tutorial shows when the player has no daily challenges and no solved
            // words, or exactly one challenge and no solved words. For example, counts 1 and 0
            // show it, while 1 and 2 do not.
            if ((GameManager.Instance.PlayerSaveData.PlayerDailyChallenges.Count <= 0 &&
                GameManager.Instance.DailyChallengeSavedWords.SolvedWords.Count <= 0) ||
                GameManager.Instance.PlayerSaveData.PlayerDailyChallenges.Count == 1 && 
                GameManager.Instance.DailyChallengeSavedWords.SolvedWords.Count == 0)
            {
                // Tutorial Daily
                OblanixResource.GameObjects.TutorialDailyGameplay_async(result =>
                {
                    if (result)
                    {
                        PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                            new Models.PopupData { });
                    }
                });
            }

        }

        /// <summary>
        /// Resets the per-level state shared by the swipe, hint and solve code, hides every grid
        /// and ring, restores the chest icon, starts the music and logs the start event. Both start
        /// paths call it before choosing a grid.
        /// </summary>
        private void InitializeScene()
        {
            // Button visibility is set first, from tutorial progress and the selected chapter and
            // level.
            ManageGameItems();

            _comboCount = 0;
            _isLevelEnded = false;
            // Read here for the start-level analytics below; StartGame reads it again for the
            // level.
            IsSolvedBefore = GameDataService.Instance.IsCurrentLevelSolved();
            IsAdvancedHintActivated = false;
            // Clears any advanced hint still pending from the previous level and re-enables the
            // other two hints.
            SimpleHintButton.interactable = true;
            MultiHintButton.interactable = true;
            WordPreview.SetActive(false);
            WordPreviewText.text = string.Empty;

            // New containers drop the swipe and selection state left by the previous level.
            SwipedLetters = new Stack<LetterDataHolder>();
            CellLine = null;
            ScaleTweeners = new Queue<Tuple<CrossWordCell, Tuple<Tweener, Tweener>>>();

            if (_backgroundAnimator)
            {
                // Darkens the background for play; EndLevel later brightens it with the matching
                // trigger.
                _backgroundAnimator.SetTrigger(GameManager.Instance.IsDailyChallenge ? "DarkenDaily" : "Darken");
            }

            //
            // Clearing Game Scene
            //
            foreach (var crossword in CrossWords)
            {
                // Inactive cells are included, so cells of hidden grids are reset too. Every grid
                // and ring ends up hidden, and the start path reactivates only the matching pair.
                var cells = crossword.GetComponentsInChildren<CrossWordCell>(true).ToList();
                foreach (var cell in cells)
                {
                    cell.ResetCell();
                }

                crossword.gameObject.SetActive(false);
            }

            foreach (var ring in LettersHolders)
            {
                var holders = ring.GetComponentsInChildren<LetterDataHolder>().ToList();
                foreach (var holder in holders)
                {
                    holder.ClearCell();
                }

                ring.gameObject.SetActive(false);
            }

            if (ChestFsm)
            {
                // The chest icon is restored only from tutorial step three onward and never on
                // chapter 1 level 1. The event name is built the same way as in OpenChestPopup.
                if (GameDataService.Instance.GetTutorialStep() == TutorialStep.Finished || GameDataService.Instance.GetTutorialStep() >= TutorialStep.ThirdStep)
                {
                    if (GameManager.Instance.SelectedChapterNumber == 1 &&
                        GameManager.Instance.SelectedLevelNumber == 1)
                    {
                        // Do Nothing
                    }
                    else
                    {
                        ChestFsm.SendEvent($"ActiveChest_{GameManager.Instance.PlayerSaveData.ChestLevel}{(GameDataService.Instance.IsChestFull() ? "_Full" : string.Empty)}");
                    }
                }
            }

            OblanixResource.AudioClips.gameplay_async(gameplay =>
            {
                //
                // Play Current Level Music
                //
                if (gameplay)
                {
                    // Plays the loaded clip on the music channel at volume 0.6.
                    OblanixSoundManager.Instance.StartPlay(gameplay, Audio.AudioType.Music, true, 0.6f);
                }
            });

            // Each analytics call has its own try block, so a failure logs its message and inner
            // message and the other calls still run. The outer block catches anything else, such
            // as a failing data service call.
            try
            {
                if (GameManager.Instance.IsDailyChallenge)
                {
                    try
                    {
                        if (GameManager.Instance.FirebaseInitialised)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("StartDailyChallenge",
                                new Firebase.Analytics.Parameter("Year",
                                    DailyChallengeDataService.Instance.GetCurrentYear()),
                                new Firebase.Analytics.Parameter("Month",
                                    DailyChallengeDataService.Instance.GetCurrentMonth()),
                                new Firebase.Analytics.Parameter("Day", DailyChallengeDataService.Instance.GetCurrentDay())
                            );
                        }
                    }
                    catch (Exception err)
                    {
                        Debug.LogError(err.Message);
                        if (err.InnerException != null)
                        {
                            Debug.LogError($"InnerException: {err.InnerException.Message}");
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (GameManager.Instance.FirebaseInitialised)
                        {
                            // For example, chapter 3 level 4 played for the first time logs
                            // StartLevel with Chapter 3 and Level 4; a replay logs
                            // StartSolvedLevel.
                            Firebase.Analytics.FirebaseAnalytics.LogEvent(
                                IsSolvedBefore ? "StartSolvedLevel" : "StartLevel",
                                new Firebase.Analytics.Parameter("Chapter", GameManager.Instance.SelectedChapterNumber),
                                new Firebase.Analytics.Parameter("Level", GameManager.Instance.SelectedLevelNumber)
                            );
                        }
                    }
                    catch (Exception err)
                    {
                        Debug.LogError(err.Message);
                        if (err.InnerException != null)
                        {
                            Debug.LogError($"InnerException: {err.InnerException.Message}");
                        }
                    }

                    // On the last level of a chapter a second event names the chapter, for example
                    // StartChapter3 or StartSolvedChapter3.
                    if (GameDataService.Instance.IsLastLevelOfChapter())
                    {
                        try
                        {
                            if (GameManager.Instance.FirebaseInitialised)
                            {
                                Firebase.Analytics.FirebaseAnalytics.LogEvent(
                                    IsSolvedBefore
                                        ? $"StartSolvedChapter{GameManager.Instance.SelectedChapterNumber}"
                                        : $"StartChapter{GameManager.Instance.SelectedChapterNumber}");
                            }
                        }
                        catch (Exception err)
                        {
                            Debug.LogError(err.Message);
                            if (err.InnerException != null)
                            {
                                Debug.LogError($"InnerException: {err.InnerException.Message}");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Shows the hint, chest, shuffle and ad buttons according to progress. While the tutorial
        /// is unfinished in chapter 1, levels 1 to 5 unlock them step by step: none on level 1,
        /// simple hint and shuffle on level 2, chest and ad on level 3, advanced hint on levels 4
        /// and 5. Other chapter 1 levels with the tutorial unfinished keep the buttons as they
        /// were. Chapter 2 before level 9 hides only the multi hint, and every other case shows all
        /// buttons.
        /// </summary>
        private void ManageGameItems()
        {
            if (GameDataService.Instance.GetTutorialStep() != TutorialStep.Finished &&
                GameManager.Instance.SelectedChapterNumber == 1)
            {
                switch (GameManager.Instance.SelectedLevelNumber)
                {
                    case 1:
                        ChestButton.gameObject.SetActive(false);
                        SimpleHintButton.gameObject.SetActive(false);
                        AdvancedHintButton.gameObject.SetActive(false);
                        MultiHintButton.gameObject.SetActive(false);
                        ShuffleRingButton.gameObject.SetActive(false);
                        Hud.DisableAdvertiseButton();
                        break;
                    case 2:
                        ChestButton.gameObject.SetActive(false);
                        SimpleHintButton.gameObject.SetActive(true);
                        AdvancedHintButton.gameObject.SetActive(false);
                        MultiHintButton.gameObject.SetActive(false);
                        ShuffleRingButton.gameObject.SetActive(true);
                        Hud.DisableAdvertiseButton();
                        break;
                    case 3:
                        ChestButton.gameObject.SetActive(true);
                        SimpleHintButton.gameObject.SetActive(true);
                        AdvancedHintButton.gameObject.SetActive(false);
                        MultiHintButton.gameObject.SetActive(false);
                        ShuffleRingButton.gameObject.SetActive(true);
                        Hud.EnableAdvertiseButton();
                        break;
                    case 4:
                        ChestButton.gameObject.SetActive(true);
                        SimpleHintButton.gameObject.SetActive(true);
                        AdvancedHintButton.gameObject.SetActive(true);
                        MultiHintButton.gameObject.SetActive(false);
                        ShuffleRingButton.gameObject.SetActive(true);
                        Hud.EnableAdvertiseButton();
                        break;
                    case 5:
                        ChestButton.gameObject.SetActive(true);
                        SimpleHintButton.gameObject.SetActive(true);
                        AdvancedHintButton.gameObject.SetActive(true);
                        MultiHintButton.gameObject.SetActive(false);
                        ShuffleRingButton.gameObject.SetActive(true);
                        Hud.EnableAdvertiseButton();
                        break;
                }
            }
            else if (GameManager.Instance.SelectedChapterNumber == 2 &&
                GameManager.Instance.SelectedLevelNumber < 9)
            {
                ChestButton.gameObject.SetActive(true);
                SimpleHintButton.gameObject.SetActive(true);
                AdvancedHintButton.gameObject.SetActive(true);
                MultiHintButton.gameObject.SetActive(false);
                ShuffleRingButton.gameObject.SetActive(true);
                Hud.EnableAdvertiseButton();
            }
            else
            {
                ChestButton.gameObject.SetActive(true);
                SimpleHintButton.gameObject.SetActive(true);
                AdvancedHintButton.gameObject.SetActive(true);
                MultiHintButton.gameObject.SetActive(true);
                ShuffleRingButton.gameObject.SetActive(true);
                Hud.EnableAdvertiseButton();
            }
        }

        /// <summary>
        /// Returns the label for a hint count and toggles the parents of the count and price texts,
        /// so exactly one badge shows. At 0 or less the price shows and the label is empty. From 1
        /// to 9 the number is shown. Above 9 the label is "+9", so 12 shows +9.
        /// </summary>
        private string GetHintCountString(int count, Transform countText, Transform costText)
        {
            if (count <= 0)
            {
                costText.parent.gameObject.SetActive(true);
                countText.parent.gameObject.SetActive(false);
                return string.Empty;
            }

            costText.parent.gameObject.SetActive(false);
            countText.parent.gameObject.SetActive(true);

            if (count > 9)
            {
                return "+9";
            }

            return count.ToString();
        }

        #endregion

        #region Game Action Functions

        /// <summary>
        /// Scores a finished swipe. The swiped letters become a word in swipe order, which is
        /// checked against the level words and then the chest words, and the preview shows the
        /// result. The swipe stack and line are cleared at the end, except on the tutorial early
        /// return, which clears them itself.
        /// </summary>
        public void CheckForScore()
        {
            var stackedChars = string.Empty;
            // Reversing the stack yields the first letter swiped first. Swiping a, b, c enumerates
            // c, b, a, so the reversed walk builds "abc". Each holder is also released from the
            // stack here.
            foreach (var holder in SwipedLetters.Reverse())
            {
                holder.IsInStack = false;
                stackedChars = $"{stackedChars}{(char) holder.CellValue}";
            }
            
            // It's for tutroial
            if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FirstStep && !string.IsNullOrWhiteSpace(_tutorialWord))
            {
                // In tutorial step one only the tutorial word counts. A match stops the swipe
                // guide and then goes on to normal scoring. Any other swipe is discarded with a
                // plain preview, no combo reset and no try counted.
                if (stackedChars.Equals(_tutorialWord.ReplaceAeKolahdarWithA()))
                {
                    if (TutorialManager)
                    {
                        TutorialManager.StopSwiping();
                    }
                }
                else
                {
                    StartCoroutine(SetWordPreview(WordPreviewState.Default));
                    SwipedLetters.Clear();

                    if (CellLine)
                    {
                        CellLine.gameObject.SetActive(false);
                    }

                    CellLine = null;

                    return;
                }
            }
            
            // Level and chest words are normalised with ReplaceAeKolahdarWithA before a
            // case-insensitive comparison.
            var matchedWord = WordModels.FirstOrDefault(x => string.Equals(x.Word.ReplaceAeKolahdarWithA(), stackedChars, StringComparison.InvariantCultureIgnoreCase));

            if (matchedWord != null)
            {
                // An unsolved word scores and raises the combo, and a solved one shows the
                // duplicate preview. Either way the solve coroutine runs; for a solved word it
                // finds no unsolved cells and only saves and checks the level end.
                if (!matchedWord.IsSolved)
                {
                    StartCoroutine(SetWordPreview(WordPreviewState.Correct));

                    // Special words also play the extra coin sound. Their coins come from the
                    // special cells counted in EndLevel.
                    if (matchedWord.IsSpecial)
                    {
                        OblanixResource.AudioClips.extraCoin_async(special =>
                        {
                            if (special)
                            {
                                OblanixSoundManager.Instance.StartPlay(special, Audio.AudioType.UiSound);
                            }
                        });
                    }
                }
                else
                {
                    StartCoroutine(SetWordPreview(WordPreviewState.WordDuplicate));
                }

                // Vertical words run down the rows, and horizontal words run along decreasing
                // columns.
                if (matchedWord.IsVertical)
                {
                    StartCoroutine(SolveVerticalWord(matchedWord));
                }
                else
                {
                    StartCoroutine(SolveHorizontalWord(matchedWord));
                }
            }
            else
            {
                // Chest words are tried only when no level word matches, using the same
                // normalised, case-insensitive comparison.
                var chestWord = Chest.FirstOrDefault(x => string.Equals(x.ReplaceAeKolahdarWithA(), stackedChars, StringComparison.InvariantCultureIgnoreCase));

                if (chestWord != null)
                {
                    // The open-chest tutorial is scheduled for 1.5 seconds later, only when the
                    // saved chest is empty before this word is added.
                    if (GameManager.Instance.PlayerSaveData.PlayerChest.Count <= 0)
                    {
                        StartCoroutine(ShowOpenChestTutorialWithDelay());
                    }

                    // AddToChest decides the outcome. Only a newly added word (the Chest state)
                    // shows its letters and animates the chest.
                    var chestState = GameDataService.Instance.AddToChest(chestWord);

                    if (chestState == WordPreviewState.ChestDuplicate)
                    {
                        StartCoroutine(SetWordPreview(WordPreviewState.ChestDuplicate));
                    }
                    else if (chestState == WordPreviewState.ChestFull)
                    {
                        StartCoroutine(SetWordPreview(WordPreviewState.ChestFull));
                    }
                    else if (chestState == WordPreviewState.Chest)
                    {
                        StartCoroutine(SetWordPreview(WordPreviewState.Chest));

                        // The three letter sprites show the first three characters and use
                        // NoImageSprite for missing ones. A two-letter word gets NoImageSprite in
                        // the third slot, and longer words show only their first three letters.
                        var chars = chestWord.ToCharArray();
                        if (FirstChestLetter)
                        {
                            if (chars.Length >= 1)
                            {
                                FirstChestLetter.sprite = ((Constraints.CellValue) chars[0]).GetSprite();
                            }
                            else
                            {
                                FirstChestLetter.sprite = GameManager.Instance.NoImageSprite;
                            }
                        }

                        if (SecondChestLetter)
                        {
                            if (chars.Length >= 2)
                            {
                                SecondChestLetter.sprite = ((Constraints.CellValue) chars[1]).GetSprite();
                            }
                            else
                            {
                                SecondChestLetter.sprite = GameManager.Instance.NoImageSprite;
                            }
                        }

                        if (ThirdChestLetter)
                        {
                            if (chars.Length >= 3)
                            {
                                ThirdChestLetter.sprite = ((Constraints.CellValue) chars[2]).GetSprite();
                            }
                            else
                            {
                                ThirdChestLetter.sprite = GameManager.Instance.NoImageSprite;
                            }
                        }

                        if (ChestFsm)
                        {
                            // The full variant is chosen when the chest is full after this word
                            // was added.
                            ChestFsm.SendEvent(GameDataService.Instance.IsChestFull() ? "OpenChestFull" : "OpenChest");
                        }
                    }

                }
                else if (stackedChars.Length <= 1)
                {
                    // A swipe of one letter or none is not a guess. It gets the plain preview,
                    // keeps the combo and adds no daily try.
                    StartCoroutine(SetWordPreview(WordPreviewState.Default));
                }
                else // if it is wrong
                {
                    // Longer swipes that match nothing count as wrong. SetWordPreview resets the
                    // combo and, in daily play, adds and saves a try.
                    StartCoroutine(SetWordPreview(WordPreviewState.Wrong));
                }
            }

            // Cleared after every scored swipe, so the next PushLetter starts a new word.
            SwipedLetters.Clear();

            if (CellLine)
            {
                CellLine.gameObject.SetActive(false);
            }

            CellLine = null;
        }

        /// <summary>
        /// Waits 1.5 seconds after the first chest word, then shows the chest tutorial. Its action
        /// opens the chest popup with the same EmptyChest callback that OpenChestPopup uses.
        /// </summary>
        private IEnumerator ShowOpenChestTutorialWithDelay()
        {
            yield return new WaitForSeconds(1.5f);
            
            OblanixResource.GameObjects.TutorialChestOpen_async(chestResult =>
            {
                if (chestResult)
                {
                    PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), chestResult,
                        new Models.PopupData {
                            FirstAction = () =>
                            {
                                ChestPopup.ShowPopup(
                                    () =>
                                    {
                                        if (ChestFsm)
                                        {
                                            ChestFsm.SendEvent("EmptyChest");
                                        }
                                    });
                            }
                        });
                }
            });
            
        }

        /// <summary>
        /// Adds a holder to the swipe and refreshes the preview. The select sound rises with the
        /// swipe length for 1 to 8 letters; longer swipes play no sound. The preview text is
        /// rebuilt from scratch each time.
        /// </summary>
        public void PushLetter(LetterDataHolder letterDataHolder)
        {
            // Resetting the colour clears a colour left on the preview by the previous result.
            WordPreviewBackground.color = StaticValues.Default;
            WordPreview.SetActive(true);
            SwipedLetters.Push(letterDataHolder);

            switch (SwipedLetters.Count)
            {
                case 1:
                    OblanixResource.AudioClips.select_1_async(select1 =>
                    {
                        if (select1)
                        {
                            OblanixSoundManager.Instance.StartPlay(select1, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 2:
                    OblanixResource.AudioClips.select_2_async(select2 =>
                    {
                        if (select2)
                        {
                            OblanixSoundManager.Instance.StartPlay(select2, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 3:
                    OblanixResource.AudioClips.select_3_async(select3 =>
                    {
                        if (select3)
                        {
                            OblanixSoundManager.Instance.StartPlay(select3, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 4:
                    OblanixResource.AudioClips.select_4_async(select4 =>
                    {
                        if (select4)
                        {
                            OblanixSoundManager.Instance.StartPlay(select4, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 5:
                    OblanixResource.AudioClips.select_5_async(select5 =>
                    {
                        if (select5)
                        {
                            OblanixSoundManager.Instance.StartPlay(select5, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 6:
                    OblanixResource.AudioClips.select_6_async(select6 =>
                    {
                        if (select6)
                        {
                            OblanixSoundManager.Instance.StartPlay(select6, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 7:
                    OblanixResource.AudioClips.select_7_async(select7 =>
                    {
                        if (select7)
                        {
                            OblanixSoundManager.Instance.StartPlay(select7, Audio.AudioType.UiSound);
                        }
                    });
                    break;
                case 8:
                    OblanixResource.AudioClips.select_8_async(select8 =>
                    {
                        if (select8)
                        {
                            OblanixSoundManager.Instance.StartPlay(select8, Audio.AudioType.UiSound);
                        }
                    });
                    break;
            }

            // Built oldest first, the same order CheckForScore uses, so the preview shows exactly
            // the word that will be scored.
            var preview = string.Empty;
            foreach (var holder in SwipedLetters.Reverse())
            {
                preview = $"{preview}{(char) holder.CellValue}";
            }

            
            if (WordPreviewText)
            {
                WordPreviewText.text = preview;
            }
        }

        /// <summary>
        /// Removes the last holder when the swipe backs off it, then rebuilds the preview.
        /// Stack.Pop throws InvalidOperationException on an empty stack, so each call must follow a
        /// PushLetter.
        /// </summary>
        public void PopLetter()
        {
            WordPreviewBackground.color = StaticValues.Default;
            WordPreview.SetActive(true);
            SwipedLetters.Pop();
            var preview = string.Empty;
            foreach (var holder in SwipedLetters.Reverse())
            {
                preview = $"{preview}{(char) holder.CellValue}";
            }

            if (WordPreviewText)
            {
                WordPreviewText.text = preview;
            }
        }

        /// <summary>
        /// Fills every cell of the active grid with its letter, its words and its saved solved
        /// state, one cell at a time in the shuffled order of CrossWordCells. A cell with a letter
        /// waits 0.15 seconds after it is set, while empty or non-letter cells wait zero seconds. A
        /// grid of 20 letter cells therefore takes about 3 seconds.
        /// </summary>
        private IEnumerator GenerateCrossWord()
        {
            foreach (var crossWordCell in CrossWordCells)
            {
                // A word covers the cell when the cell lies in the box from the word's start to
                // its end position. Rows grow and columns shrink from start to end, so a
                // horizontal word from column 5 to column 2 covers columns 5, 4, 3 and 2 of its
                // row.
                var words = WordModels.Where(x => x.StartPosition.PositionInRow <= crossWordCell.PositionInRow && crossWordCell.PositionInRow <= x.EndPosition.PositionInRow
                                                                                                                 && x.EndPosition.PositionInColumn <= crossWordCell.PositionInColumn
                                                                                                                 && crossWordCell.PositionInColumn <= x.StartPosition.PositionInColumn).ToList();
                var cellPosition = new UnityPoint
                {
                    PositionInColumn = crossWordCell.PositionInColumn,
                    PositionInRow = crossWordCell.PositionInRow
                };

                foreach (var word in words)
                {
                    // Offset of the cell from the word's start, in rows for vertical words and in
                    // columns for horizontal ones. Horizontal offsets are zero or negative, so
                    // Mathf.Abs turns them into an index. For example, start column 5 and cell
                    // column 3 give -2, which selects word[2].
                    var difference = word.IsVertical ? crossWordCell.PositionInRow - word.StartPosition.PositionInRow : crossWordCell.PositionInColumn - word.StartPosition.PositionInColumn;
                    crossWordCell.IsSpecial = crossWordCell.IsSpecial || word.IsSpecial;
                    // The cell keeps the letter model of every word through it, so a later solve
                    // can mark that letter on each word.
                    var letter = word.Letters.FirstOrDefault(x => x.LetterPosition.IsEqual(cellPosition));
                    if (letter != null)
                    {
                        crossWordCell.LettersList.Add(letter);
                    }

                    // Cell.Words records every word through the cell. Solving the cell later saves
                    // its letter under each of these words.
                    crossWordCell.Words.Add(word.Word);
                    // Where a vertical and a horizontal word cross, the word processed last decides
                    // CellValue; the cell is special or solved if either word makes it so. A cell
                    // that a swipe or hint solved before the reveal reached it stays solved, saved
                    // under this word too.
                    crossWordCell.CellValue = (Constraints.CellValue) word.Word[Mathf.Abs(difference)];
                    if (crossWordCell.IsSolved)
                    {
                        GameDataService.Instance.SaveSolvedLetter(word.Word, cellPosition);
                    }

                    crossWordCell.IsSolved = crossWordCell.IsSolved || GameDataService.Instance.IsLetterSolvedBefore(word.Word, cellPosition);
                }

                yield return new WaitForSeconds(crossWordCell.CellValue == Constraints.CellValue.Null || crossWordCell.CellValue == Constraints.CellValue.NonCell ? 0f : 0.15f);
            }
        }

        /// <summary>
        /// Reveals a vertical word row by row, from its start row to its end row in its start
        /// column, waiting 0.15 seconds after each newly revealed cell. Each revealed cell is saved
        /// under every word it belongs to, so crossing words share it. After the tutorial checks it
        /// waits half a second, saves, and ends the level if all words are solved.
        /// </summary>
        private IEnumerator SolveVerticalWord(WordModel wordModel)
        {
            for (var row = wordModel.StartPosition.PositionInRow; row <= wordModel.EndPosition.PositionInRow; row++)
            {
                var cell = CrossWordCells.FirstOrDefault(x =>
                    x.PositionInRow == row && !x.IsSolved && x.PositionInColumn == wordModel.StartPosition.PositionInColumn);

                if (cell)
                {
                    var cellPosition = new UnityPoint
                    {
                        PositionInColumn = cell.PositionInColumn,
                        PositionInRow = cell.PositionInRow
                    };

                    foreach (var cellWord in cell.Words)
                    {
                        GameDataService.Instance.SaveSolvedLetter(cellWord, cellPosition);
                    }

                    cell.IsSolved = true;
                    yield return new WaitForSeconds(0.15f);
                }
                else
                {
                    // Cells already solved are skipped with a zero wait, which still yields, so
                    // each skipped cell costs one frame.
                    yield return new WaitForSeconds(0f);
                }
            }

            // It's For Tutorial Step 1
            if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FirstStep && !string.IsNullOrWhiteSpace(_tutorialWord))
            {
                // Emptying the word turns off CheckForScore's tutorial filter and keeps this block
                // from running twice. EndLevel later moves step two to step three.
                _tutorialWord = string.Empty;
                GameDataService.Instance.SetTutorialStep(TutorialStep.SecondStep);
                OblanixResource.GameObjects.TutorialStep2_async(result =>
                {
                    if (result)
                    {
                        PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                            new Models.PopupData
                            {
                               
                            });
                    }
                });
            }

            // It's For Tutorial Step 7
            if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FourthStep && GameManager.Instance.SelectedLevelNumber == 2)
            {
                // While the step is FourthStep on level 2, every solved word requests this popup
                // until its action moves the step to FifthStep and enables the ad button.
                OblanixResource.GameObjects.TutorialChest_async(chestResult =>
                {
                    if (chestResult)
                    {
                        PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), chestResult,
                            new Models.PopupData
                            {
                                FirstAction = () =>
                                {
                                    GameDataService.Instance.SetTutorialStep(TutorialStep.FifthStep);
                                    Hud.EnableAdvertiseButton();
                                }
                            });
                    }
                });
            }
            

            // The save and end check run half a second after the last cell and after any tutorial
            // popup has been requested.
            yield return new WaitForSeconds(0.5f);

            GameDataService.Instance.SaveSolvedWords();
            if (WordModels.All(x => x.IsSolved))
            {
                EndLevel();
            }
        }

        /// <summary>
        /// Works like SolveVerticalWord for a horizontal word, walking its row from the start
        /// column down to the end column. A word from column 6 to column 3 visits columns 6, 5, 4
        /// and 3.
        /// </summary>
        private IEnumerator SolveHorizontalWord(WordModel wordModel)
        {
            for (var column = wordModel.StartPosition.PositionInColumn; column >= wordModel.EndPosition.PositionInColumn; column--)
            {
                var cell = CrossWordCells.FirstOrDefault(x =>
                    x.PositionInColumn == column && !x.IsSolved && x.PositionInRow == wordModel.StartPosition.PositionInRow);
                if (cell)
                {
                    var cellPosition = new UnityPoint
                    {
                        PositionInColumn = cell.PositionInColumn,
                        PositionInRow = cell.PositionInRow
                    };

                    foreach (var cellWord in cell.Words)
                    {
                        GameDataService.Instance.SaveSolvedLetter(cellWord, cellPosition);
                    }

                    cell.IsSolved = true;
                    yield return new WaitForSeconds(0.15f);
                }
                else
                {
                    yield return new WaitForSeconds(0f);
                }
            }

            // It's For Tutorial Step 1
            if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FirstStep && !string.IsNullOrWhiteSpace(_tutorialWord))
            {
                _tutorialWord = string.Empty;
                GameDataService.Instance.SetTutorialStep(TutorialStep.SecondStep);
                OblanixResource.GameObjects.TutorialStep2_async(result =>
                {
                    if (result)
                    {
                        PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), result,
                            new Models.PopupData
                            {
                                
                            });
                    }
                });
            }
            
            // It's For Tutorial Step 7
            if (GameDataService.Instance.GetTutorialStep() == TutorialStep.FourthStep && GameManager.Instance.SelectedLevelNumber == 2)
            {
                OblanixResource.GameObjects.TutorialChest_async(chestResult =>
                {
                    if (chestResult)
                    {
                        PopupController.Instance.ShowPopup(typeof(Menu.Controllers.TutorialPopupController), chestResult,
                            new Models.PopupData
                            {
                                FirstAction = () =>
                                {
                                    GameDataService.Instance.SetTutorialStep(TutorialStep.FifthStep);
                                    Hud.EnableAdvertiseButton();
                                }
                            });
                    }
                });
            }

            yield return new WaitForSeconds(0.5f);

            GameDataService.Instance.SaveSolvedWords();
            if (WordModels.All(x => x.IsSolved))
            {
                EndLevel();
            }
        }

        /// <summary>
        /// Reveals one cell for the simple and advanced hints. With no cell given it picks a random
        /// unsolved letter cell, and with none left it does nothing. The cell is marked solved, and
        /// for every word whose box covers it the letter model is marked solved and the letter
        /// saved.
        /// </summary>
        private void SolveOneCell(CrossWordCell hintCell = null)
        {
            if (!hintCell)
            {
                // Ordering by fresh Guids and taking the first picks one eligible cell at random.
                hintCell = CrossWordCells.Where(x => x.CellValue != Constraints.CellValue.NonCell && x.CellValue != Constraints.CellValue.Null && !x.IsSolved).OrderBy(x => Guid.NewGuid()).FirstOrDefault();
            }


            if (hintCell)
            {
                // The cell is marked solved with no delay, unlike the word solve coroutines. The
                // caller saves the words and checks the level end afterwards.
                hintCell.IsSolved = true;
                var words = WordModels.Where(x => x.StartPosition.PositionInRow <= hintCell.PositionInRow && hintCell.PositionInRow <= x.EndPosition.PositionInRow
                                                                                                          && x.EndPosition.PositionInColumn <= hintCell.PositionInColumn
                                                                                                          && hintCell.PositionInColumn <= x.StartPosition.PositionInColumn).ToList();
                var cellPosition = new UnityPoint
                {
                    PositionInColumn = hintCell.PositionInColumn,
                    PositionInRow = hintCell.PositionInRow
                };

                foreach (var word in words)
                {
                    var letter = word.Letters.FirstOrDefault(x => x.LetterPosition.IsEqual(cellPosition));
                    if (letter != null)
                    {
                        letter.IsSolved = true;
                    }

                    GameDataService.Instance.SaveSolvedLetter(word.Word, cellPosition);
                }
            }
        }

        /// <summary>
        /// Reveals the unsolved cell at a position for the multi hint; a solved or absent cell is
        /// skipped. Unlike the other overload, it finds words through the names stored in the
        /// cell's Words. It then marks the letter at that position on every model whose normalised
        /// word equals that name, case-insensitively.
        /// </summary>
        private void SolveOneCell(UnityPoint position)
        {
            var hintCell = CrossWordCells.FirstOrDefault(x => x.PositionInColumn == position.PositionInColumn && x.PositionInRow == position.PositionInRow && !x.IsSolved);

            if (hintCell)
            {
                var cellPosition = new UnityPoint
                {
                    PositionInColumn = hintCell.PositionInColumn,
                    PositionInRow = hintCell.PositionInRow
                };
                foreach (var cellWord in hintCell.Words)
                {
                    GameDataService.Instance.SaveSolvedLetter(cellWord, cellPosition);
                    var words = WordModels.Where(x => string.Equals(x.Word.ReplaceAeKolahdarWithA(), cellWord.ReplaceAeKolahdarWithA(), StringComparison.InvariantCultureIgnoreCase));
                    foreach (var word in words)
                    {
                        var letter = word.Letters.FirstOrDefault(x => x.LetterPosition.IsEqual(cellPosition));
                        if (letter != null)
                        {
                            letter.IsSolved = true;
                        }
                    }
                }

                // The cell is flagged solved only after its letter has been saved under each of
                // its words.
                hintCell.IsSolved = true;
            }
        }

        /// <summary>
        /// Colours the preview and plays the sound for a swipe result, updates the combo and the
        /// daily tries, and hides the preview half a second later. Only Correct raises the combo
        /// and shows a combo message. Wrong resets it to 0, and the other states leave it
        /// unchanged, so three correct words in a row show the message for 3.
        /// </summary>
        private IEnumerator SetWordPreview(WordPreviewState wordPreviewState)
        {
            var isCorrect = false;
            switch (wordPreviewState)
            {
                case WordPreviewState.Default:
                    WordPreviewBackground.color = StaticValues.Default;
                    break;
                case WordPreviewState.Wrong:
                    _comboCount = 0;
                    WordPreviewBackground.color = StaticValues.Wrong;
                    OblanixResource.AudioClips.wrongAnswer_async(wrongAnswer =>
                    {
                        if (wrongAnswer)
                        {
                            OblanixSoundManager.Instance.StartPlay(wrongAnswer, Audio.AudioType.UiSound);
                        }
                    });
                    // Daily wrong guesses are saved right away and the stars are recomputed from
                    // the new count.
                    if (GameManager.Instance.IsDailyChallenge)
                    {
                        TryCount++;
                        DailyChallengeDataService.Instance.SetTryCount(TryCount);

                        if (DailyChallenge)
                        {
                            DailyChallenge.CheckDailyChallengeStars(TryCount);
                        }
                    }

                    break;
                case WordPreviewState.Correct:
                    OblanixResource.AudioClips.correctAnswer_async(correctAnswer =>
                    {
                        if (correctAnswer)
                        {
                            OblanixSoundManager.Instance.StartPlay(correctAnswer, Audio.AudioType.UiSound);
                        }
                    });
                    _comboCount++;
                    isCorrect = true;
                    WordPreviewBackground.color = StaticValues.Correct;
                    break;
                case WordPreviewState.Chest:
                    OblanixResource.AudioClips.chestAnswer_async(chestAnswer =>
                    {
                        if (chestAnswer)
                        {
                            OblanixSoundManager.Instance.StartPlay(chestAnswer, Audio.AudioType.UiSound);
                        }
                    });
                    WordPreviewBackground.color = StaticValues.Chest;
                    break;
                case WordPreviewState.WordDuplicate:
                case WordPreviewState.ChestDuplicate:
                    OblanixResource.AudioClips.duplicateAnswer_async(duplicateAnswer =>
                    {
                        if (duplicateAnswer)
                        {
                            OblanixSoundManager.Instance.StartPlay(duplicateAnswer, Audio.AudioType.UiSound);
                        }
                    });
                    WordPreviewBackground.color = StaticValues.Duplicate;
                    break;
                case WordPreviewState.ChestFull:
                    OblanixResource.AudioClips.fullChest_async(fullChest =>
                    {
                        if (fullChest)
                        {
                            OblanixSoundManager.Instance.StartPlay(fullChest, Audio.AudioType.UiSound);
                        }
                    });
                    WordPreviewBackground.color = StaticValues.Chest;
                    // A full chest also shows a toast in addition to the sound and colour.
                    ToastController.Instance.ShowToast("جیب پر شده است!");
                    break;
            }

            yield return new WaitForSeconds(0.5f);

            WordPreview.SetActive(false);

            if (ComboMessageManager && isCorrect)
            {
                ComboMessageManager.ShowComboMessage(_comboCount);
            }
        }

        /// <summary>
        /// Finishes a level. It logs analytics, fades the music out over 1.5 seconds, hides the HUD
        /// and side buttons, pays rewards and shows a winboard. Update, the solve coroutines and
        /// the hints can all reach it for the same level, and the guard below stops a second call
        /// from paying again.
        /// </summary>
        private void EndLevel()
        {
            if (_isLevelEnded)
            {
                return;
            }

            _isLevelEnded = true;
            try
            {
                if (GameManager.Instance.IsDailyChallenge)
                {
                    try
                    {
                        if (GameManager.Instance.FirebaseInitialised)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent("EndDailyChallenge",
                                new Firebase.Analytics.Parameter("Year",
                                    DailyChallengeDataService.Instance.GetCurrentYear()),
                                new Firebase.Analytics.Parameter("Month",
                                    DailyChallengeDataService.Instance.GetCurrentMonth()),
                                new Firebase.Analytics.Parameter("Day", DailyChallengeDataService.Instance.GetCurrentDay()),
                                new Firebase.Analytics.Parameter("TryCount", TryCount)
                            );
                        }
                    }
                    catch (Exception err)
                    {
                        Debug.LogError(err.Message);
                        if (err.InnerException != null)
                        {
                            Debug.LogError($"InnerException: {err.InnerException.Message}");
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (GameManager.Instance.FirebaseInitialised)
                        {
                            Firebase.Analytics.FirebaseAnalytics.LogEvent(
                                IsSolvedBefore ? "EndSolvedLevel" : "EndLevel",
                                new Firebase.Analytics.Parameter("Chapter", GameManager.Instance.SelectedChapterNumber),
                                new Firebase.Analytics.Parameter("Level", GameManager.Instance.SelectedLevelNumber)
                            );
                        }
                    }
                    catch (Exception err)
                    {
                        Debug.LogError(err.Message);
                        if (err.InnerException != null)
                        {
                            Debug.LogError($"InnerException: {err.InnerException.Message}");
                        }
                    }

                    if (GameDataService.Instance.IsLastLevelOfChapter())
                    {
                        try
                        {
                            if (GameManager.Instance.FirebaseInitialised)
                            {
                                Firebase.Analytics.FirebaseAnalytics.LogEvent(
                                    IsSolvedBefore
                                        ? $"EndSolvedChapter{GameManager.Instance.SelectedChapterNumber}"
                                        : $"EndChapter{GameManager.Instance.SelectedChapterNumber}");
                            }
                        }
                        catch (Exception err)
                        {
                            Debug.LogError(err.Message);
                            if (err.InnerException != null)
                            {
                                Debug.LogError($"InnerException: {err.InnerException.Message}");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

            OblanixSoundManager.Instance.StopAllMusic(1.5f);
            // Stops the ad timer until StartGame turns it on again.
            AllowShowNativeButton = false;

            if (Hud)
            {
                Hud.HideHud();
            }

            if (_shuffleButtonAnimator)
            {
                _shuffleButtonAnimator.SetTrigger("HideShuffle");
            }

            if (_adsButton1Animator)
            {
                _adsButton1Animator.SetTrigger("Hide");
            }

            if (_adsButton2Animator)
            {
                _adsButton2Animator.SetTrigger("Disabled");
            }

            if (_backgroundAnimator)
            {
                _backgroundAnimator.SetTrigger(GameManager.Instance.IsDailyChallenge ? "BrightenDaily" : "Brighten");
            }

            // Both rewards stay zero on a replay. On a first solve the chapter reward is added to
            // one coin per solved special cell. For example, a reward of 10 and 3 special cells
            // show 13 on the winboard, while SaveEndLevel gets 10 and 3 separately.
            var levelReward = 0;
            var specialCellsCount = 0;

            if (!IsSolvedBefore)
            {
                levelReward = GameDataService.Instance.GetLevelReward(GameManager.Instance.SelectedChapterNumber);
                var specials = CrossWordCells.Where(x => x.IsSolved && x.IsSpecial).ToList();
                specialCellsCount = specials.Count;
            }

            if (GameManager.Instance.IsDailyChallenge)
            {
                // Daily play pays a fixed 20 coins plus the special-cell count; the chapter reward
                // is not added.
                CoinDataService.Instance.IncreasePlayerCoin(20, "CompleteDailyChallenge");
                CoinDataService.Instance.IncreasePlayerCoin(specialCellsCount, "SpecialWords");
                DailyChallengeDataService.Instance.SolveDailyChallenge(TryCount);
                if (DailyChallengeWinboard)
                {
                    StartCoroutine(ShowDailyChallengeWinboardWithDelay());
                }
            }
            else
            {
                // Only the first solve of a chapter's last level shows the end-chapter board. A
                // replay of that level gets the normal board with zero reward.
                if (!IsSolvedBefore && GameDataService.Instance.IsLastLevelOfChapter())
                {
                    GameDataService.Instance.SaveEndLevel(IsSolvedBefore, true, levelReward, specialCellsCount);
                    if (EndChapterWinboard)
                    {
                        StartCoroutine(ShowEndChapterWinboardWithDelay(levelReward + specialCellsCount));
                    }
                }
                else
                {
                    GameDataService.Instance.SaveEndLevel(IsSolvedBefore, false, levelReward, specialCellsCount);
                    if (NormalWinboard)
                    {
                        StartCoroutine(ShowNormalWinboardWithDelay(levelReward + specialCellsCount));
                    }
                }

                // Finishing a level during step two moves the tutorial to step three, which
                // InitializeScene then uses to show the chest icon.
                if (GameDataService.Instance.GetTutorialStep() == TutorialStep.SecondStep)
                {
                    GameDataService.Instance.SetTutorialStep(TutorialStep.ThirdStep);
                }
            }
        }

        /// <summary>
        /// The data is set before the one-second delay, so the board already holds its values when
        /// it appears.
        /// </summary>
        private IEnumerator ShowNormalWinboardWithDelay(int levelReward)
        {
            NormalWinboard.SetWinboardData(levelReward);
            yield return new WaitForSeconds(1.0f);
            NormalWinboard.ShowWinboard();
        }

        private IEnumerator ShowEndChapterWinboardWithDelay(int levelReward)
        {
            EndChapterWinboard.SetWinboardData(levelReward);
            yield return new WaitForSeconds(1.0f);
            EndChapterWinboard.ShowWinboard();
        }

        /// <summary>
        /// Stars come from the try count, and this board appears after 0.5 seconds instead of 1.
        /// </summary>
        private IEnumerator ShowDailyChallengeWinboardWithDelay()
        {
            DailyChallengeWinboard.SetWinboardData(DailyChallengeDataService.Instance.GetStarsCount(TryCount));
            yield return new WaitForSeconds(0.5f);
            DailyChallengeWinboard.ShowWinboard();
        }

        /// <summary>
        /// Reveals one random cell. A stored hint is used first. With none, the coin balance is
        /// fetched; 40 coins are spent if the player has at least 40, otherwise the shop popup
        /// opens, or a toast shows when packages cannot be bought. Both paid paths save progress,
        /// reveal, save the words and check the level end. The method does nothing while an
        /// advanced hint waits for a tap.
        /// </summary>
        private void SimpleHint()
        {
            if (IsAdvancedHintActivated)
            {
                return;
            }

            if (GameDataService.Instance.TryUseSimpleHint())
            {
                if (SimpleHintCount && SimpleHintCost)
                {
                    SimpleHintCount.text = GetHintCountString(GameManager.Instance.PlayerSaveData.SimpleHint,
                        SimpleHintCount.transform, SimpleHintCost.transform);
                }

                GameDataService.Instance.SaveProgress();
                SolveOneCell();
                GameDataService.Instance.SaveSolvedWords();
                if (WordModels.All(x => x.IsSolved))
                {
                    EndLevel();
                }
                
            }
            else
            {
                // The balance arrives through a callback, so the spend and the reveal run inside
                // it.
                CoinDataService.Instance.GetPlayerCoin(playerCoin =>
                {
                    if (playerCoin < 40)
                    {
                        if (Hud)
                        {
                            if (GameManager.Instance.CanPurchasePackages)
                            {
                                PopUpShopCoin.SetActive(true);
                            }
                            else
                            {
                                ToastController.Instance.ShowToast("عدم دسترسی به فروشگاه بازی");
                            }
                        }
                    }
                    else
                    {
                        if (Hud)
                        {
                            Hud.DecreasePlayerCoin(40, "Hint1");
                        }

                        GameDataService.Instance.SaveProgress();
                        SolveOneCell();
                        GameDataService.Instance.SaveSolvedWords();
                        if (WordModels.All(x => x.IsSolved))
                        {
                            EndLevel();
                        }                   
                    }
                });
            }
        }

        /// <summary>
        /// Reveals the first unsolved letter of every word. It costs a stored hint or 200 coins,
        /// following the same pattern as SimpleHint.
        /// </summary>
        private void MultiHint()
        {
            if (IsAdvancedHintActivated)
            {
                return;
            }

            if (GameDataService.Instance.TryUseMultiHint())
            {
                if (MultiHintCount && MultiHintCost)
                {
                    MultiHintCount.text = GetHintCountString(GameManager.Instance.PlayerSaveData.MultiHint,
                        MultiHintCount.transform, MultiHintCost.transform);
                }

                GameDataService.Instance.SaveProgress();
                foreach (var wordModel in WordModels)
                {
                    if (wordModel.IsVertical)
                    {
                        // Vertical words start at their lowest row, so ordering by row finds the
                        // first unsolved letter in reading order.
                        var letter = wordModel.Letters.OrderBy(x => x.LetterPosition.PositionInRow)
                            .FirstOrDefault(x => !x.IsSolved);
                        if (letter != null)
                        {
                            // A letter revealed for an earlier word is marked on every word
                            // through that cell, so a crossing word moves on to its next unsolved
                            // letter.
                            SolveOneCell(letter.LetterPosition);
                        }
                    }
                    else
                    {
                        // Horizontal words start at their highest column, so descending column
                        // order puts the start side first. With letters at columns 5, 4 and 3 and
                        // column 5 solved, column 4 is revealed.
                        var letter = wordModel.Letters.OrderByDescending(x => x.LetterPosition.PositionInColumn)
                            .FirstOrDefault(x => !x.IsSolved);
                        if (letter != null)
                        {
                            SolveOneCell(letter.LetterPosition);
                        }
                    }
                }

                GameDataService.Instance.SaveSolvedWords();
                if (WordModels.All(x => x.IsSolved))
                {
                    EndLevel();
                }
            }
            else
            {
                CoinDataService.Instance.GetPlayerCoin(playerCoin =>
                {
                    if (playerCoin < 200)
                    {
                        if (Hud)
                        {
                            if (GameManager.Instance.CanPurchasePackages)
                            {
                                PopUpShopCoin.SetActive(true);
                            }
                            else
                            {
                                ToastController.Instance.ShowToast("عدم دسترسی به فروشگاه بازی");
                            }
                        }
                    }
                    else
                    {
                        if (Hud)
                        {
                            Hud.DecreasePlayerCoin(200, "Hint3");
                        }

                        GameDataService.Instance.SaveProgress();
                        foreach (var wordModel in WordModels)
                        {
                            if (wordModel.IsVertical)
                            {
                                var letter = wordModel.Letters.OrderBy(x => x.LetterPosition.PositionInRow)
                                    .FirstOrDefault(x => !x.IsSolved);
                                if (letter != null)
                                {
                                    SolveOneCell(letter.LetterPosition);
                                }
                            }
                            else
                            {
                                var letter = wordModel.Letters.OrderByDescending(x => x.LetterPosition.PositionInColumn)
                                    .FirstOrDefault(x => !x.IsSolved);
                                if (letter != null)
                                {
                                    SolveOneCell(letter.LetterPosition);
                                }
                            }
                        }

                        GameDataService.Instance.SaveSolvedWords();
                        if (WordModels.All(x => x.IsSolved))
                        {
                            EndLevel();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Pays for a chosen-cell hint with a stored hint or 80 coins, then enters selection mode.
        /// The other two hints are disabled and unsolved cells animate until Update receives a tap
        /// on one.
        /// </summary>
        private void AdvancedHint()
        {
            if (IsAdvancedHintActivated)
            {
                return;
            }

            if (GameDataService.Instance.TryUseAdvanceHint())
            {
                if (AdvancedHintCount && AdvancedHintCost)
                {
                    AdvancedHintCount.text = GetHintCountString(GameManager.Instance.PlayerSaveData.AdvanceHint,
                        AdvancedHintCount.transform, AdvancedHintCost.transform);
                }

                GameDataService.Instance.SaveProgress();
                // Payment and the save happen now; the cell itself is revealed later in Update.
                IsAdvancedHintActivated = true;
                SimpleHintButton.interactable = false;
                MultiHintButton.interactable = false;
                StartSelectAnimation();
            }
            else
            {
                CoinDataService.Instance.GetPlayerCoin(playerCoin =>
                {
                    if (playerCoin < 80)
                    {
                        if (Hud)
                        {
                            if (GameManager.Instance.CanPurchasePackages)
                            {
                                PopUpShopCoin.SetActive(true);
                            }
                            else
                            {
                                ToastController.Instance.ShowToast("عدم دسترسی به فروشگاه بازی");
                            }
                        }
                    }
                    else
                    {
                        if (Hud)
                        {
                            Hud.DecreasePlayerCoin(80, "Hint2");
                        }

                        GameDataService.Instance.SaveProgress();
                        IsAdvancedHintActivated = true;
                        SimpleHintButton.interactable = false;
                        MultiHintButton.interactable = false;
                        StartSelectAnimation();
                    }
                });
            }
        }

        /// <summary>
        /// Reassigns the level letters to the holders in a new random order. Each key appears 20
        /// times and the list is shuffled, and once a key is taken all its copies are removed, so
        /// no letter is used twice. With 4 letters, 20 * (4 - i) entries remain after i picks,
        /// always more than index i, so keys[index] exists for each holder.
        /// </summary>
        private void ShuffleRing()
        {
            var keys = new List<int>();
            for (var i = 0; i < 20; i++)
            {
                keys.AddRange(LettersDictionary.Keys);
            }

            keys = keys.OrderBy(x => Guid.NewGuid()).ToList();

            for (var index = 0; index < Letters.Count; index++)
            {
                var selectedKey = keys[index];
                // Keys come from LettersDictionary itself, so this lookup succeeds.
                if (LettersDictionary.TryGetValue(selectedKey, out var value))
                {
                    Letters[index].CellValue = (Constraints.CellValue) value;
                    keys.RemoveAll(x => x == selectedKey);
                }
            }
        }

        /// <summary>
        /// Starts the selection animation on every unsolved letter cell and queues each cell with
        /// its tweeners for StopSelectAnimation.
        /// </summary>
        private void StartSelectAnimation()
        {
            var cells = CrossWordCells.Where(x => x.CellValue != Constraints.CellValue.NonCell && x.CellValue != Constraints.CellValue.Null && !x.IsSolved);
            foreach (var cell in cells)
            {
                if (cell)
                {
                    ScaleTweeners.Enqueue(new Tuple<CrossWordCell, Tuple<Tweener, Tweener>>(cell,
                        cell.StartSelectAnimation()));
                }
            }
        }

        /// <summary>
        /// Drains the queue, stopping each cell's animation with the tweeners it returned. With an
        /// empty queue it does nothing.
        /// </summary>
        public void StopSelectAnimation()
        {
            while (ScaleTweeners.Count > 0)
            {
                var tween = ScaleTweeners.Dequeue();
                tween.Item1.StopSelectAnimation(tween.Item2);
            }
        }

        /// <summary>
        /// Shows a toast through the assigned notification controller, and does nothing if none is
        /// set.
        /// </summary>
        private void ShowNotification(string message)
        {
            if (Notification)
            {
                Notification.ShowToast(message);
            }
        }
        #endregion

        /// <summary>
        /// Hides both ad buttons and restarts the timer from 0, so the next button comes a full 240
        /// seconds later. It then asks for the special banner. A null banner is only logged;
        /// otherwise the banner's texts and image are filled and the banner is shown.
        /// </summary>
        public void ShowSpecialNativeAds()
        {
            _specialAdsButton1.gameObject.SetActive(false);
            _specialAdsButton2.gameObject.SetActive(false);
            DueTime = 0f;
                

            AdvertiseController.Instance.ShowNativeBannerSpecial(bannerModel =>
            {
                if (bannerModel == null)
                {
                    Debug.Log("RequestNativeBannerSpecial/null");
                    return;
                }

                SpecialNativeBanner banner = SpecialNativeAds.GetComponent<SpecialNativeBanner>();
                Debug.Log("ShowSpecialNativeAds/" + bannerModel.Title);
                banner.ButtonText.text = bannerModel.ActionText;
                banner.Description.text = bannerModel.Text;
                banner.ImageBanner.sprite = bannerModel.Image;
                banner.Title.text = bannerModel.Title;

                SpecialNativeAds.SetActive(true);
            });
               
        }

        /// <summary>
        /// Forwards a click on the special banner to the ad controller.
        /// </summary>
        public void OnClickNativeBannerSpecial()
        {
            AdvertiseController.Instance.OnClickNativeBannerSpecial();
        }
    }
}
