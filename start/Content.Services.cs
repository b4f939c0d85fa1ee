// The services' content: the sound clips the scene gives SoundManager.
using System.Linq;

public static partial class Scenes
{
	/// <summary>The clips the code plays by name, and those the boss attacks name (Content.Dungeon).</summary>
	static readonly string[] SoundClips = {
		"open_window", "sell_buy_item", "heal", "create_shield", "equip_ring", "equip_weapon", "BlockShieldMetal02",
		"Fantasy_Epic_Power_Up_2", "Fantasy_Game_Positive_Unlock_5", "Magic_Game_Treasure_3",
		"boss_impact", "boss_stun_impact", "sword_slash", "sword_activate"
	};

	static partial void BuildServiceContent()
	{
		SoundManager.Instance.soundNames = SoundClips.ToList();
	}
}
