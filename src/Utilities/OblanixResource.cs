/*
 * Gives typed access to fixed asset paths, so callers can fetch sprites, prefabs, audio clips and
 * fonts without writing path strings. OblanixResource holds one static instance of each nested
 * accessor class. For each asset, an accessor has a property that loads synchronously through the
 * static ResourceManager.LoadResource<T>, and a matching _async method that passes the same path
 * to ResourceManager.Instance.LoadResourceAsync together with a callback. Each accessor also has
 * GetByEnum, which builds a key from an enum value, looks up a path in a table and loads it
 * asynchronously, or sends a value named Url to a path the caller supplies. Nothing here changes
 * after construction, and nothing here keeps a loaded asset.
 */
using System;
using System.Collections.Generic;
using Infrastructure;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Utilities
{
    /// <summary>
    /// Acts only as a holder for the static accessor instances below and has no instance members of
    /// its own, so callers reach assets as OblanixResource.Sprites, OblanixResource.AudioClips and
    /// so on, never through a new OblanixResource.
    /// </summary>
    public class OblanixResource
    {
        /// <summary>
        /// Created once, when OblanixResource is first touched, and shared by every caller. The lookup
        /// tables below are therefore built only once per run.
        /// </summary>
        public static TrixSprite Sprites { get; } = new TrixSprite();
        /// <summary>
        /// Prefab accessor. Its enum table is empty, so GetByEnum here only returns something on
        /// the Url branch; its named properties are the only other way to reach its prefabs.
        /// </summary>
        public static TrixGameObject GameObjects { get; } = new TrixGameObject();
        /// <summary>
        /// This accessor has no named assets, only GetByEnum. Because its table is empty, that
        /// method answers null for every value except one whose name reads as Url.
        /// </summary>
        public static TrixAnimation Animations { get; } = new TrixAnimation();
        /// <summary>
        /// Like Animations, this exposes only GetByEnum over an empty table, so a non-Url enum
        /// value always leads to a null callback.
        /// </summary>
        public static TrixRuntimeAnimatorController RuntimeAnimatorControllers { get; } = new TrixRuntimeAnimatorController();
        /// <summary>
        /// Audio accessor holding both the music clips and the effect clips. Its enum table is
        /// empty, so each clip is reached through its own named member.
        /// </summary>
        public static TrixAudioClip AudioClips { get; } = new TrixAudioClip();
        /// <summary>
        /// Font accessor. Its seven fonts are reached by name; its enum table is empty.
        /// </summary>
        public static TrixFont Fonts { get; } = new TrixFont();
        /// <summary>
        /// Exposes no named shaders. GetByEnum is its only member, and with an empty table it
        /// answers null unless the value is Url.
        /// </summary>
        public static TrixShader Shaders { get; } = new TrixShader();
        /// <summary>
        /// Exposes no named materials. It behaves the same as Shaders: only the Url branch of
        /// GetByEnum can load anything.
        /// </summary>
        public static TrixMaterial Materials { get; } = new TrixMaterial();
        
        
        /// <summary>
        /// Sprite accessor, and the only accessor whose enum table has entries. Its members follow
        /// the folders under Sprites: Backgrounds, Cells, EnumPockets, Hints, Letters and Menu,
        /// each with a property and an _async twin.
        /// </summary>
        public class TrixSprite
        {
			/// <summary>
			/// Each key is the enum type's short name, an underscore and the member name, which
			/// matches the key GetByEnum builds. Each value is a load path. The default comparer is
			/// ordinal and case-sensitive, so a key must match the enum's spelling exactly. These
			/// four paths repeat the ones in the spr_Pocket0 to spr_Pocket3 properties, so moving a
			/// pocket sprite means editing both places.
			/// </summary>
			private readonly Dictionary<string, string> _spriteEnumPathDictionary = 
				new Dictionary<string, string>
				{
					{ "PocketsSprite_spr_Pocket0", "Sprites/EnumPockets/spr_Pocket0" },
					{ "PocketsSprite_spr_Pocket1", "Sprites/EnumPockets/spr_Pocket1" },
					{ "PocketsSprite_spr_Pocket2", "Sprites/EnumPockets/spr_Pocket2" },
					{ "PocketsSprite_spr_Pocket3", "Sprites/EnumPockets/spr_Pocket3" }
				};
			
			/// <summary>
			/// Loads a sprite chosen by an enum value and hands it to callback. The path argument
			/// is read only when the value's name is Url; otherwise it is ignored and the location
			/// comes from the table. A null enumValue throws at the first ToString call, before
			/// anything is loaded.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<Sprite> callback)
			{
				// The comparison ignores case, so members spelled Url, URL or url all take this
				// branch. This test runs before the table lookup, so a table entry for a member
				// named Url would never be reached. For a value that is not a defined member,
				// ToString yields its number, which can never equal Url.
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					// The literal Url goes where a resource path normally goes, and the caller's
					// path goes in the second argument. This is the reverse of the table branch
					// below; how that pair is read is decided inside ResourceManager.
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					// Returning here keeps the key lookup from also running, so callback is handed
					// over exactly once.
					return;
				}
				
				// Type.Name carries no namespace or declaring type. An enum PocketsSprite with
				// member spr_Pocket0 gives PocketsSprite_spr_Pocket0 wherever that enum is
				// declared, so two enums that share a short name also share keys.
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				// For the example key, the lookup finds Sprites/EnumPockets/spr_Pocket0. Any enum
				// type or member outside the four table entries misses.
				if (_spriteEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					// string.Empty fills the second argument here, as it does in every _async
					// method, because resPath already holds the full location.
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// A miss answers with null synchronously, inside this call, not later. A
					// caller must handle a null sprite and must not assume the callback runs after
					// GetByEnum returns. A null callback throws at this line.
					callback.Invoke(null);
				}
			}
			
			/// <summary>
			/// Each read calls ResourceManager.LoadResource again, and this class keeps no copy of
			/// the result. A caller that reads the property repeatedly should hold on to the sprite
			/// itself.
			/// </summary>
			public Sprite spr_brazil	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_brazil");
				}
			}
			
			/// <summary>
			/// Asynchronous twin of spr_brazil. The path string is written out again rather than
			/// shared, so renaming the asset means changing both members.
			/// </summary>
			public void spr_brazil_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_brazil", string.Empty, callback);
			}
			/// <summary>
			/// Same Backgrounds folder as spr_brazil. For sprites the member name equals the file
			/// name; the prefab, audio and font accessors instead drop a file prefix from their
			/// member names.
			/// </summary>
			public Sprite spr_china	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_china");
				}
			}
			
			public void spr_china_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_china", string.Empty, callback);
			}
			public Sprite spr_daily	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_daily");
				}
			}
			
			/// <summary>
			/// Loads the same path as spr_daily, but the sprite arrives through callback instead of
			/// a return value.
			/// </summary>
			public void spr_daily_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_daily", string.Empty, callback);
			}
			public Sprite spr_egypt	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_egypt");
				}
			}
			
			public void spr_egypt_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_egypt", string.Empty, callback);
			}
			public Sprite spr_france	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_france");
				}
			}
			
			public void spr_france_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_france", string.Empty, callback);
			}
			public Sprite spr_italy	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_italy");
				}
			}
			
			public void spr_italy_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_italy", string.Empty, callback);
			}
			/// <summary>
			/// Last of the Backgrounds sprites. Adding a background means adding both a property
			/// and an _async method with the same path.
			/// </summary>
			public Sprite spr_thailand	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Backgrounds/spr_thailand");
				}
			}
			
			public void spr_thailand_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Backgrounds/spr_thailand", string.Empty, callback);
			}
			/// <summary>
			/// First of the Cells folder. The folder name is part of each path, so moving a file
			/// between folders breaks the load until the string is edited here.
			/// </summary>
			public Sprite spr_cell_empty	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Cells/spr_cell_empty");
				}
			}
			
			public void spr_cell_empty_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Cells/spr_cell_empty", string.Empty, callback);
			}
			public Sprite spr_cell_full	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Cells/spr_cell_full");
				}
			}
			
			/// <summary>
			/// Asynchronous form of spr_cell_full, sharing its path.
			/// </summary>
			public void spr_cell_full_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Cells/spr_cell_full", string.Empty, callback);
			}
			public Sprite spr_cell_special	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Cells/spr_cell_special");
				}
			}
			
			public void spr_cell_special_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Cells/spr_cell_special", string.Empty, callback);
			}
			/// <summary>
			/// Also under Cells, although its name does not start with spr_cell.
			/// </summary>
			public Sprite spr_ring_letter	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Cells/spr_ring_letter");
				}
			}
			
			public void spr_ring_letter_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Cells/spr_ring_letter", string.Empty, callback);
			}
			/// <summary>
			/// Loads the same asset as the PocketsSprite_spr_Pocket0 table entry, so GetByEnum with
			/// that enum value and this property reach one file.
			/// </summary>
			public Sprite spr_Pocket0	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/EnumPockets/spr_Pocket0");
				}
			}
			
			/// <summary>
			/// Asynchronous form of spr_Pocket0. Its result matches
			/// GetByEnum(PocketsSprite.spr_Pocket0, ...) as long as the table and this path stay
			/// equal.
			/// </summary>
			public void spr_Pocket0_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/EnumPockets/spr_Pocket0", string.Empty, callback);
			}
			public Sprite spr_Pocket1	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/EnumPockets/spr_Pocket1");
				}
			}
			
			public void spr_Pocket1_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/EnumPockets/spr_Pocket1", string.Empty, callback);
			}
			public Sprite spr_Pocket2	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/EnumPockets/spr_Pocket2");
				}
			}
			
			public void spr_Pocket2_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/EnumPockets/spr_Pocket2", string.Empty, callback);
			}
			/// <summary>
			/// Last of the four pocket sprites. A fifth pocket would need a property, an _async
			/// method and a table entry; without the entry, GetByEnum answers null for it.
			/// </summary>
			public Sprite spr_Pocket3	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/EnumPockets/spr_Pocket3");
				}
			}
			
			public void spr_Pocket3_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/EnumPockets/spr_Pocket3", string.Empty, callback);
			}
			/// <summary>
			/// First of the Hints folder. These members are reachable only by name, since the enum
			/// table has no hint entries.
			/// </summary>
			public Sprite spr_AdvanceHint	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Hints/spr_AdvanceHint");
				}
			}
			
			public void spr_AdvanceHint_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Hints/spr_AdvanceHint", string.Empty, callback);
			}
			/// <summary>
			/// spr_Coin sits in the Hints folder, not Menu, and the path reflects that.
			/// </summary>
			public Sprite spr_Coin	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Hints/spr_Coin");
				}
			}
			
			public void spr_Coin_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Hints/spr_Coin", string.Empty, callback);
			}
			public Sprite spr_MultiHint	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Hints/spr_MultiHint");
				}
			}
			
			public void spr_MultiHint_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Hints/spr_MultiHint", string.Empty, callback);
			}
			public Sprite spr_SimpleHint	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Hints/spr_SimpleHint");
				}
			}
			
			public void spr_SimpleHint_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Hints/spr_SimpleHint", string.Empty, callback);
			}
			/// <summary>
			/// First of the Letters folder. The number in each letter name is part of the file name
			/// and is not computed anywhere here. A letter sprite is reached only through its own
			/// named member, since the table has no letter entries, so a caller holding a number
			/// must map it to a member itself.
			/// </summary>
			public Sprite spr_letter_1570	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1570");
				}
			}
			
			/// <summary>
			/// Asynchronous form of spr_letter_1570, using the same path.
			/// </summary>
			public void spr_letter_1570_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1570", string.Empty, callback);
			}
			public Sprite spr_letter_1575	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1575");
				}
			}
			
			public void spr_letter_1575_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1575", string.Empty, callback);
			}
			public Sprite spr_letter_1576	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1576");
				}
			}
			
			public void spr_letter_1576_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1576", string.Empty, callback);
			}
			/// <summary>
			/// The letter numbers are not consecutive: spr_letter_1577 has no member, so code that
			/// steps through the numbers must skip gaps.
			/// </summary>
			public Sprite spr_letter_1578	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1578");
				}
			}
			
			public void spr_letter_1578_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1578", string.Empty, callback);
			}
			public Sprite spr_letter_1579	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1579");
				}
			}
			
			public void spr_letter_1579_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1579", string.Empty, callback);
			}
			public Sprite spr_letter_1580	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1580");
				}
			}
			
			public void spr_letter_1580_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1580", string.Empty, callback);
			}
			public Sprite spr_letter_1581	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1581");
				}
			}
			
			public void spr_letter_1581_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1581", string.Empty, callback);
			}
			public Sprite spr_letter_1582	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1582");
				}
			}
			
			public void spr_letter_1582_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1582", string.Empty, callback);
			}
			public Sprite spr_letter_1583	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1583");
				}
			}
			
			public void spr_letter_1583_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1583", string.Empty, callback);
			}
			public Sprite spr_letter_1584	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1584");
				}
			}
			
			public void spr_letter_1584_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1584", string.Empty, callback);
			}
			public Sprite spr_letter_1585	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1585");
				}
			}
			
			public void spr_letter_1585_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1585", string.Empty, callback);
			}
			public Sprite spr_letter_1586	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1586");
				}
			}
			
			public void spr_letter_1586_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1586", string.Empty, callback);
			}
			public Sprite spr_letter_1587	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1587");
				}
			}
			
			public void spr_letter_1587_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1587", string.Empty, callback);
			}
			public Sprite spr_letter_1588	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1588");
				}
			}
			
			public void spr_letter_1588_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1588", string.Empty, callback);
			}
			public Sprite spr_letter_1589	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1589");
				}
			}
			
			public void spr_letter_1589_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1589", string.Empty, callback);
			}
			public Sprite spr_letter_1590	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1590");
				}
			}
			
			public void spr_letter_1590_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1590", string.Empty, callback);
			}
			public Sprite spr_letter_1591	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1591");
				}
			}
			
			public void spr_letter_1591_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1591", string.Empty, callback);
			}
			public Sprite spr_letter_1592	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1592");
				}
			}
			
			public void spr_letter_1592_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1592", string.Empty, callback);
			}
			public Sprite spr_letter_1593	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1593");
				}
			}
			
			public void spr_letter_1593_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1593", string.Empty, callback);
			}
			/// <summary>
			/// After spr_letter_1594, the next letter member is spr_letter_1601; the numbers in
			/// between have no sprite here.
			/// </summary>
			public Sprite spr_letter_1594	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1594");
				}
			}
			
			public void spr_letter_1594_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1594", string.Empty, callback);
			}
			public Sprite spr_letter_1601	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1601");
				}
			}
			
			public void spr_letter_1601_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1601", string.Empty, callback);
			}
			public Sprite spr_letter_1602	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1602");
				}
			}
			
			public void spr_letter_1602_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1602", string.Empty, callback);
			}
			public Sprite spr_letter_1604	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1604");
				}
			}
			
			public void spr_letter_1604_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1604", string.Empty, callback);
			}
			public Sprite spr_letter_1605	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1605");
				}
			}
			
			public void spr_letter_1605_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1605", string.Empty, callback);
			}
			public Sprite spr_letter_1606	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1606");
				}
			}
			
			public void spr_letter_1606_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1606", string.Empty, callback);
			}
			public Sprite spr_letter_1607	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1607");
				}
			}
			
			public void spr_letter_1607_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1607", string.Empty, callback);
			}
			public Sprite spr_letter_1608	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1608");
				}
			}
			
			public void spr_letter_1608_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1608", string.Empty, callback);
			}
			/// <summary>
			/// From here the letter numbers jump further apart: 1662, 1670, 1688, 1705, 1711 and
			/// 1740.
			/// </summary>
			public Sprite spr_letter_1662	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1662");
				}
			}
			
			public void spr_letter_1662_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1662", string.Empty, callback);
			}
			public Sprite spr_letter_1670	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1670");
				}
			}
			
			public void spr_letter_1670_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1670", string.Empty, callback);
			}
			public Sprite spr_letter_1688	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1688");
				}
			}
			
			public void spr_letter_1688_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1688", string.Empty, callback);
			}
			public Sprite spr_letter_1705	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1705");
				}
			}
			
			public void spr_letter_1705_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1705", string.Empty, callback);
			}
			public Sprite spr_letter_1711	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1711");
				}
			}
			
			public void spr_letter_1711_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1711", string.Empty, callback);
			}
			/// <summary>
			/// Last of the Letters folder.
			/// </summary>
			public Sprite spr_letter_1740	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Letters/spr_letter_1740");
				}
			}
			
			/// <summary>
			/// Asynchronous form of spr_letter_1740, and the last letter member.
			/// </summary>
			public void spr_letter_1740_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Letters/spr_letter_1740", string.Empty, callback);
			}
			/// <summary>
			/// First of the Menu folder, which holds the largest group of sprites in this accessor.
			/// </summary>
			public Sprite spr_BlueButton	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_BlueButton");
				}
			}
			
			public void spr_BlueButton_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_BlueButton", string.Empty, callback);
			}
			/// <summary>
			/// The active and inactive star sprites are separate files, and each pair has its own
			/// two members.
			/// </summary>
			public Sprite spr_CalendarActiveStar	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_CalendarActiveStar");
				}
			}
			
			public void spr_CalendarActiveStar_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_CalendarActiveStar", string.Empty, callback);
			}
			public Sprite spr_CalendarInactiveStar	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_CalendarInactiveStar");
				}
			}
			
			public void spr_CalendarInactiveStar_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_CalendarInactiveStar", string.Empty, callback);
			}
			public Sprite spr_Checkmark	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_Checkmark");
				}
			}
			
			public void spr_Checkmark_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_Checkmark", string.Empty, callback);
			}
			public Sprite spr_Connected	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_Connected");
				}
			}
			
			public void spr_Connected_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_Connected", string.Empty, callback);
			}
			public Sprite spr_CurrentFlag	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_CurrentFlag");
				}
			}
			
			public void spr_CurrentFlag_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_CurrentFlag", string.Empty, callback);
			}
			public Sprite spr_CurrentFlagGlow	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_CurrentFlagGlow");
				}
			}
			
			public void spr_CurrentFlagGlow_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_CurrentFlagGlow", string.Empty, callback);
			}
			public Sprite spr_Currentlevel	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_Currentlevel");
				}
			}
			
			public void spr_Currentlevel_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_Currentlevel", string.Empty, callback);
			}
			public Sprite spr_DailyChallengeActiveStar	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_DailyChallengeActiveStar");
				}
			}
			
			public void spr_DailyChallengeActiveStar_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_DailyChallengeActiveStar", string.Empty, callback);
			}
			public Sprite spr_DailyChallengeInactiveStar	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_DailyChallengeInactiveStar");
				}
			}
			
			public void spr_DailyChallengeInactiveStar_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_DailyChallengeInactiveStar", string.Empty, callback);
			}
			public Sprite spr_DisabledFlag	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_DisabledFlag");
				}
			}
			
			public void spr_DisabledFlag_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_DisabledFlag", string.Empty, callback);
			}
			/// <summary>
			/// The Disabled and Enabled sprites for music, notification and sfx come in matching
			/// pairs, each pair with its own path.
			/// </summary>
			public Sprite spr_DisabledMusic	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_DisabledMusic");
				}
			}
			
			public void spr_DisabledMusic_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_DisabledMusic", string.Empty, callback);
			}
			public Sprite spr_DisabledNotification	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_DisabledNotification");
				}
			}
			
			public void spr_DisabledNotification_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_DisabledNotification", string.Empty, callback);
			}
			public Sprite spr_DisabledSfx	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_DisabledSfx");
				}
			}
			
			public void spr_DisabledSfx_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_DisabledSfx", string.Empty, callback);
			}
			public Sprite spr_Disconnected	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_Disconnected");
				}
			}
			
			public void spr_Disconnected_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_Disconnected", string.Empty, callback);
			}
			public Sprite spr_EnabledFlag	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_EnabledFlag");
				}
			}
			
			public void spr_EnabledFlag_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_EnabledFlag", string.Empty, callback);
			}
			public Sprite spr_EnabledMusic	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_EnabledMusic");
				}
			}
			
			public void spr_EnabledMusic_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_EnabledMusic", string.Empty, callback);
			}
			public Sprite spr_EnabledNotification	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_EnabledNotification");
				}
			}
			
			public void spr_EnabledNotification_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_EnabledNotification", string.Empty, callback);
			}
			public Sprite spr_EnabledSfx	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_EnabledSfx");
				}
			}
			
			public void spr_EnabledSfx_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_EnabledSfx", string.Empty, callback);
			}
			public Sprite spr_GrayButton	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_GrayButton");
				}
			}
			
			public void spr_GrayButton_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_GrayButton", string.Empty, callback);
			}
			public Sprite spr_GreenButton	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_GreenButton");
				}
			}
			
			public void spr_GreenButton_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_GreenButton", string.Empty, callback);
			}
			public Sprite spr_Line	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_Line");
				}
			}
			
			public void spr_Line_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_Line", string.Empty, callback);
			}
			public Sprite spr_Lock	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_Lock");
				}
			}
			
			public void spr_Lock_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_Lock", string.Empty, callback);
			}
			/// <summary>
			/// Loaded like any other Menu sprite. Nothing here falls back to it when another load
			/// fails.
			/// </summary>
			public Sprite spr_NoImage	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_NoImage");
				}
			}
			
			public void spr_NoImage_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_NoImage", string.Empty, callback);
			}
			public Sprite spr_OrangeButton	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_OrangeButton");
				}
			}
			
			public void spr_OrangeButton_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_OrangeButton", string.Empty, callback);
			}
			/// <summary>
			/// spr_rect_cell and spr_square_cell live in Menu, not in the Cells folder, despite
			/// their names.
			/// </summary>
			public Sprite spr_rect_cell	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_rect_cell");
				}
			}
			
			public void spr_rect_cell_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_rect_cell", string.Empty, callback);
			}
			public Sprite spr_RedButton	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_RedButton");
				}
			}
			
			public void spr_RedButton_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_RedButton", string.Empty, callback);
			}
			public Sprite spr_square_cell	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_square_cell");
				}
			}
			
			public void spr_square_cell_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_square_cell", string.Empty, callback);
			}
			public Sprite spr_square_placeholder	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_square_placeholder");
				}
			}
			
			public void spr_square_placeholder_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_square_placeholder", string.Empty, callback);
			}
			/// <summary>
			/// Last Menu sprite.
			/// </summary>
			public Sprite spr_star_small	
			{
				get
				{
					return ResourceManager.LoadResource<Sprite>("Sprites/Menu/spr_star_small");
				}
			}
			
			/// <summary>
			/// Asynchronous form of spr_star_small, and the last member of the sprite accessor.
			/// </summary>
			public void spr_star_small_async(Action<Sprite> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Sprites/Menu/spr_star_small", string.Empty, callback);
			}
		}
		
        /// <summary>
        /// Prefab accessor. Every path is under GameObjects, and each member name drops the pre_
        /// prefix that the file name carries.
        /// </summary>
        public class TrixGameObject
        {
			/// <summary>
			/// Empty table: no enum key maps to a prefab, so GetByEnum can only load through its
			/// Url branch.
			/// </summary>
			private readonly Dictionary<string, string> _gameobjectEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// Same routing as the sprite version, typed for GameObject. With an empty table, any
			/// value not named Url ends in callback(null) before this method returns.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<GameObject> callback)
			{
				// Case-insensitive name test, checked before the key is built, so Url wins even if
				// a table entry is added for it later.
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					// Forwards the caller's path as the second argument with the literal Url
					// first; this class does not check whether path is null or empty.
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				// The key is built the same way as for sprites, for example a member Foo of enum
				// Bar gives Bar_Foo, but no key can hit while the table is empty.
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				// Always misses at present; entries added to the table above become reachable here
				// without other changes.
				if (_gameobjectEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Synchronous null answer. Callers must check for null before instantiating or
					// using the result.
					callback.Invoke(null);
				}
			}
			
			/// <summary>
			/// The file name is pre_CoinsEffect; the member name omits the prefix. Each read loads
			/// the prefab again through LoadResource.
			/// </summary>
			public GameObject CoinsEffect	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_CoinsEffect");
				}
			}
			
			/// <summary>
			/// Same path as CoinsEffect, with the result handed to callback.
			/// </summary>
			public void CoinsEffect_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_CoinsEffect", string.Empty, callback);
			}
			public GameObject EnterInvitationPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_EnterInvitationPopup");
				}
			}
			
			public void EnterInvitationPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_EnterInvitationPopup", string.Empty, callback);
			}
			public GameObject ExitPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_ExitPopup");
				}
			}
			
			public void ExitPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_ExitPopup", string.Empty, callback);
			}
			public GameObject FirstLoginPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_FirstLoginPopup");
				}
			}
			
			public void FirstLoginPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_FirstLoginPopup", string.Empty, callback);
			}
			public GameObject GetDataErrorPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_GetDataErrorPopup");
				}
			}
			
			public void GetDataErrorPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_GetDataErrorPopup", string.Empty, callback);
			}
			/// <summary>
			/// Each popup member maps one-to-one onto a pre_ file in GameObjects; renaming the file
			/// means editing both members.
			/// </summary>
			public GameObject GooglePopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_GooglePopup");
				}
			}
			
			public void GooglePopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_GooglePopup", string.Empty, callback);
			}
			public GameObject InfoPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_InfoPopup");
				}
			}
			
			public void InfoPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_InfoPopup", string.Empty, callback);
			}
			public GameObject InvitePopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_InvitePopup");
				}
			}
			
			public void InvitePopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_InvitePopup", string.Empty, callback);
			}
			public GameObject QuestionPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_QuestionPopup");
				}
			}
			
			public void QuestionPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_QuestionPopup", string.Empty, callback);
			}
			public GameObject RatingPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_RatingPopup");
				}
			}
			
			public void RatingPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_RatingPopup", string.Empty, callback);
			}
			public GameObject SettingsPopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_SettingsPopup");
				}
			}
			
			public void SettingsPopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_SettingsPopup", string.Empty, callback);
			}
			/// <summary>
			/// TutorialChest and TutorialChestOpen are separate prefabs with separate paths.
			/// </summary>
			public GameObject TutorialChest	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialChest");
				}
			}
			
			public void TutorialChest_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialChest", string.Empty, callback);
			}
			public GameObject TutorialChestOpen	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialChestOpen");
				}
			}
			
			public void TutorialChestOpen_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialChestOpen", string.Empty, callback);
			}
			public GameObject TutorialDailyGameplay	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialDailyGameplay");
				}
			}
			
			public void TutorialDailyGameplay_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialDailyGameplay", string.Empty, callback);
			}
			public GameObject TutorialDailyMenu	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialDailyMenu");
				}
			}
			
			public void TutorialDailyMenu_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialDailyMenu", string.Empty, callback);
			}
			public GameObject TutorialExtraCoin	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialExtraCoin");
				}
			}
			
			public void TutorialExtraCoin_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialExtraCoin", string.Empty, callback);
			}
			public GameObject TutorialMultipleHint	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialMultipleHint");
				}
			}
			
			public void TutorialMultipleHint_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialMultipleHint", string.Empty, callback);
			}
			public GameObject TutorialSelectiveHint	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialSelectiveHint");
				}
			}
			
			public void TutorialSelectiveHint_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialSelectiveHint", string.Empty, callback);
			}
			public GameObject TutorialSimpleHint	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialSimpleHint");
				}
			}
			
			public void TutorialSimpleHint_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialSimpleHint", string.Empty, callback);
			}
			/// <summary>
			/// TutorialStep1 and TutorialStep2 differ only in the digit. A caller stepping through
			/// the tutorial has to pick the member itself, since the enum table is empty.
			/// </summary>
			public GameObject TutorialStep1	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialStep1");
				}
			}
			
			public void TutorialStep1_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialStep1", string.Empty, callback);
			}
			public GameObject TutorialStep2	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_TutorialStep2");
				}
			}
			
			public void TutorialStep2_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_TutorialStep2", string.Empty, callback);
			}
			public GameObject WelcomePopup	
			{
				get
				{
					return ResourceManager.LoadResource<GameObject>("GameObjects/pre_WelcomePopup");
				}
			}
			
			/// <summary>
			/// Asynchronous form of WelcomePopup, and the last member of the prefab accessor.
			/// </summary>
			public void WelcomePopup_async(Action<GameObject> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("GameObjects/pre_WelcomePopup", string.Empty, callback);
			}
		}
		
        /// <summary>
        /// Animation accessor with no named members. Its only entry point is GetByEnum.
        /// </summary>
        public class TrixAnimation
        {
			/// <summary>
			/// Empty table, so every non-Url enum value misses.
			/// </summary>
			private readonly Dictionary<string, string> _animationEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// For a value named Url, the caller's path is forwarded; for anything else, callback
			/// receives null during this call.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<Animation> callback)
			{
				// The name test ignores case and runs first, so the Url route takes priority over
				// the table.
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				// The key follows the TypeName_Member pattern used by every accessor, so entries
				// added to the table must use that spelling.
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				if (_animationEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Reached for every non-Url value while the table is empty; a null callback
					// throws here.
					callback.Invoke(null);
				}
			}
		}
		
        /// <summary>
        /// Animator-controller accessor with no named members, shaped like TrixAnimation.
        /// </summary>
        public class TrixRuntimeAnimatorController
        {
			/// <summary>
			/// Empty table; entries would use the TypeName_Member key and a load path as value.
			/// </summary>
			private readonly Dictionary<string, string> _runtimeanimatorcontrollerEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// Routes Url values to the caller's path and answers null synchronously for everything
			/// else.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<RuntimeAnimatorController> callback)
			{
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					// The second argument carries the caller's path only on this branch.
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				if (_runtimeanimatorcontrollerEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Synchronous null: with nothing in the table, this is the outcome for every
					// non-Url value.
					callback.Invoke(null);
				}
			}
		}
		
        /// <summary>
        /// Audio accessor. Paths split into AudioClips/Music and AudioClips/SFX, and every clip
        /// file begins with sfx_, which member names drop.
        /// </summary>
        public class TrixAudioClip
        {
			/// <summary>
			/// Empty table, so audio is reachable only through the named members or the Url branch.
			/// </summary>
			private readonly Dictionary<string, string> _audioclipEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// Same routing as the other accessors, typed for AudioClip.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<AudioClip> callback)
			{
				// The Url check ignores case and comes before the lookup.
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				if (_audioclipEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Every non-Url value ends here while the table is empty, with callback
					// receiving null before GetByEnum returns.
					callback.Invoke(null);
				}
			}
			
			/// <summary>
			/// Lives in the Music folder, yet its file keeps the sfx_ prefix the effect clips use.
			/// The member name gameplay drops it.
			/// </summary>
			public AudioClip gameplay	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/Music/sfx_gameplay");
				}
			}
			
			public void gameplay_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/Music/sfx_gameplay", string.Empty, callback);
			}
			/// <summary>
			/// The second and last music clip; every member after this one points into the SFX
			/// folder.
			/// </summary>
			public AudioClip mainMenu	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/Music/sfx_mainMenu");
				}
			}
			
			public void mainMenu_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/Music/sfx_mainMenu", string.Empty, callback);
			}
			/// <summary>
			/// First of the SFX folder. The in and out clips for chapters are separate files.
			/// </summary>
			public AudioClip chapters_in	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_chapters_in");
				}
			}
			
			public void chapters_in_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_chapters_in", string.Empty, callback);
			}
			public AudioClip chapters_out	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_chapters_out");
				}
			}
			
			public void chapters_out_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_chapters_out", string.Empty, callback);
			}
			public AudioClip chestAnswer	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_chestAnswer");
				}
			}
			
			public void chestAnswer_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_chestAnswer", string.Empty, callback);
			}
			public AudioClip chestClick	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_chestClick");
				}
			}
			
			public void chestClick_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_chestClick", string.Empty, callback);
			}
			public AudioClip chest_fall	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_chest_fall");
				}
			}
			
			public void chest_fall_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_chest_fall", string.Empty, callback);
			}
			public AudioClip click	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_click");
				}
			}
			
			public void click_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_click", string.Empty, callback);
			}
			public AudioClip click_back	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_click_back");
				}
			}
			
			public void click_back_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_click_back", string.Empty, callback);
			}
			public AudioClip click_map	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_click_map");
				}
			}
			
			public void click_map_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_click_map", string.Empty, callback);
			}
			public AudioClip coins_raise	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_coins_raise");
				}
			}
			
			public void coins_raise_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_coins_raise", string.Empty, callback);
			}
			public AudioClip coins_spread	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_coins_spread");
				}
			}
			
			public void coins_spread_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_coins_spread", string.Empty, callback);
			}
			/// <summary>
			/// combo1 to combo5 differ only by digit. A caller choosing by a count must map the
			/// number to a member, and a value above five has no clip here.
			/// </summary>
			public AudioClip combo1	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo1");
				}
			}
			
			public void combo1_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo1", string.Empty, callback);
			}
			public AudioClip combo2	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo2");
				}
			}
			
			public void combo2_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo2", string.Empty, callback);
			}
			public AudioClip combo3	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo3");
				}
			}
			
			public void combo3_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo3", string.Empty, callback);
			}
			public AudioClip combo4	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo4");
				}
			}
			
			public void combo4_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo4", string.Empty, callback);
			}
			public AudioClip combo5	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo5");
				}
			}
			
			public void combo5_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo5", string.Empty, callback);
			}
			/// <summary>
			/// The voice clips form a second set of five alongside combo1 to combo5, each with its
			/// own path.
			/// </summary>
			public AudioClip combo_voice1	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo_voice1");
				}
			}
			
			public void combo_voice1_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo_voice1", string.Empty, callback);
			}
			public AudioClip combo_voice2	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo_voice2");
				}
			}
			
			public void combo_voice2_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo_voice2", string.Empty, callback);
			}
			public AudioClip combo_voice3	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo_voice3");
				}
			}
			
			public void combo_voice3_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo_voice3", string.Empty, callback);
			}
			public AudioClip combo_voice4	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo_voice4");
				}
			}
			
			public void combo_voice4_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo_voice4", string.Empty, callback);
			}
			public AudioClip combo_voice5	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_combo_voice5");
				}
			}
			
			public void combo_voice5_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_combo_voice5", string.Empty, callback);
			}
			public AudioClip correctAnswer	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_correctAnswer");
				}
			}
			
			public void correctAnswer_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_correctAnswer", string.Empty, callback);
			}
			public AudioClip crowd	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_crowd");
				}
			}
			
			public void crowd_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_crowd", string.Empty, callback);
			}
			/// <summary>
			/// Separate from correctAnswer and wrongAnswer; each of the three answer clips has its
			/// own file.
			/// </summary>
			public AudioClip duplicateAnswer	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_duplicateAnswer");
				}
			}
			
			public void duplicateAnswer_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_duplicateAnswer", string.Empty, callback);
			}
			public AudioClip end_chapter	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_end_chapter");
				}
			}
			
			public void end_chapter_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_end_chapter", string.Empty, callback);
			}
			public AudioClip extraCoin	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_extraCoin");
				}
			}
			
			public void extraCoin_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_extraCoin", string.Empty, callback);
			}
			public AudioClip fullChest	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_fullChest");
				}
			}
			
			public void fullChest_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_fullChest", string.Empty, callback);
			}
			public AudioClip hint	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_hint");
				}
			}
			
			public void hint_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_hint", string.Empty, callback);
			}
			public AudioClip hint_multiple	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_hint_multiple");
				}
			}
			
			public void hint_multiple_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_hint_multiple", string.Empty, callback);
			}
			public AudioClip levels_in	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_levels_in");
				}
			}
			
			public void levels_in_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_levels_in", string.Empty, callback);
			}
			public AudioClip logo	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_logo");
				}
			}
			
			public void logo_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_logo", string.Empty, callback);
			}
			public AudioClip reward_spinner	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_reward_spinner");
				}
			}
			
			public void reward_spinner_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_reward_spinner", string.Empty, callback);
			}
			/// <summary>
			/// select_1 to select_8 are eight separate clips. As with the combo clips, choosing one
			/// by number is left to the caller.
			/// </summary>
			public AudioClip select_1	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_1");
				}
			}
			
			public void select_1_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_1", string.Empty, callback);
			}
			public AudioClip select_2	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_2");
				}
			}
			
			public void select_2_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_2", string.Empty, callback);
			}
			public AudioClip select_3	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_3");
				}
			}
			
			public void select_3_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_3", string.Empty, callback);
			}
			public AudioClip select_4	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_4");
				}
			}
			
			public void select_4_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_4", string.Empty, callback);
			}
			public AudioClip select_5	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_5");
				}
			}
			
			public void select_5_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_5", string.Empty, callback);
			}
			public AudioClip select_6	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_6");
				}
			}
			
			public void select_6_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_6", string.Empty, callback);
			}
			public AudioClip select_7	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_7");
				}
			}
			
			public void select_7_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_7", string.Empty, callback);
			}
			public AudioClip select_8	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_select_8");
				}
			}
			
			public void select_8_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_select_8", string.Empty, callback);
			}
			/// <summary>
			/// spinner and reward_spinner are distinct files with distinct paths.
			/// </summary>
			public AudioClip spinner	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_spinner");
				}
			}
			
			public void spinner_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_spinner", string.Empty, callback);
			}
			public AudioClip win	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_win");
				}
			}
			
			public void win_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_win", string.Empty, callback);
			}
			/// <summary>
			/// Last audio clip.
			/// </summary>
			public AudioClip wrongAnswer	
			{
				get
				{
					return ResourceManager.LoadResource<AudioClip>("AudioClips/SFX/sfx_wrongAnswer");
				}
			}
			
			/// <summary>
			/// Asynchronous form of wrongAnswer, and the last member of the audio accessor.
			/// </summary>
			public void wrongAnswer_async(Action<AudioClip> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("AudioClips/SFX/sfx_wrongAnswer", string.Empty, callback);
			}
		}
		
        /// <summary>
        /// Font accessor. Every path is directly under Fonts, and each file name starts with fnt_,
        /// which member names drop.
        /// </summary>
        public class TrixFont
        {
			/// <summary>
			/// Empty table, so fonts come only from the named members or the Url branch.
			/// </summary>
			private readonly Dictionary<string, string> _fontEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// Same routing as the other accessors, typed for Font.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<Font> callback)
			{
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				if (_fontEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Synchronous null for any non-Url value while the table is empty.
					callback.Invoke(null);
				}
			}
			
			/// <summary>
			/// The file is fnt_content. Each read loads it again through LoadResource, with no copy
			/// kept here.
			/// </summary>
			public Font content	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_content");
				}
			}
			
			public void content_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_content", string.Empty, callback);
			}
			/// <summary>
			/// The bold face is a separate file, not a style applied to content.
			/// </summary>
			public Font content_bold	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_content_bold");
				}
			}
			
			public void content_bold_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_content_bold", string.Empty, callback);
			}
			public Font digits	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_digits");
				}
			}
			
			public void digits_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_digits", string.Empty, callback);
			}
			public Font lalezar	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_lalezar");
				}
			}
			
			public void lalezar_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_lalezar", string.Empty, callback);
			}
			public Font names	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_names");
				}
			}
			
			public void names_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_names", string.Empty, callback);
			}
			public Font notification	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_notification");
				}
			}
			
			public void notification_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_notification", string.Empty, callback);
			}
			/// <summary>
			/// Last font.
			/// </summary>
			public Font title	
			{
				get
				{
					return ResourceManager.LoadResource<Font>("Fonts/fnt_title");
				}
			}
			
			/// <summary>
			/// Asynchronous form of title, and the last member of the font accessor.
			/// </summary>
			public void title_async(Action<Font> callback)
			{
				ResourceManager.Instance.LoadResourceAsync("Fonts/fnt_title", string.Empty, callback);
			}
		}
		
        /// <summary>
        /// Shader accessor with no named members, shaped like TrixAnimation.
        /// </summary>
        public class TrixShader
        {
			/// <summary>
			/// Empty table: no enum value maps to a shader path.
			/// </summary>
			private readonly Dictionary<string, string> _shaderEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// For a value named Url, this forwards the caller's path; for any other value,
			/// callback gets null during this call.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<Shader> callback)
			{
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					// The literal Url goes in the first argument and the caller's path in the
					// second, matching every other accessor.
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				if (_shaderEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Reached for every non-Url value. Callers must treat a null shader as a
					// normal result.
					callback.Invoke(null);
				}
			}
		}
		
        /// <summary>
        /// Material accessor, the last of the eight, with no named members.
        /// </summary>
        public class TrixMaterial
        {
			/// <summary>
			/// Empty table, so the lookup below cannot hit until entries are added.
			/// </summary>
			private readonly Dictionary<string, string> _materialEnumPathDictionary = 
				new Dictionary<string, string>()
				{
				};
			
			/// <summary>
			/// For a Url value, the caller's path is forwarded; for any other value, callback
			/// receives null synchronously.
			/// </summary>
			public void GetByEnum(Enum enumValue, string path, Action<Material> callback)
			{
				if (string.Equals(enumValue.ToString(), "Url", StringComparison.OrdinalIgnoreCase))
				{
					// As in every GetByEnum, this branch returns right after forwarding, so the
					// table is not consulted.
					ResourceManager.Instance.LoadResourceAsync("Url", path, callback);
					return;
				}
				
				var key = $"{enumValue.GetType().Name}_{enumValue}";
				if (_materialEnumPathDictionary.TryGetValue(key, out var resPath))
				{
					ResourceManager.Instance.LoadResourceAsync(resPath, string.Empty, callback);
				}
				else
				{
					// Synchronous null answer. A null callback throws here, not on the Url branch.
					callback.Invoke(null);
				}
			}
		}
		
    }
}
