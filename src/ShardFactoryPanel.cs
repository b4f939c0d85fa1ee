/*
 * The merchant's shard factory: turns gold into shards at a fixed rate, SHARD_FACTORY_GOLD_PRICE
 * gold for SHARD_FACTORY_SHARD_PER_GOLD shards, times a chosen multiple (at least 1). The buy
 * button is enabled, and the exchange made, only while the player's gold covers the price.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShardFactoryPanel : MonoBehaviour
{
	private int shardIndex;

	public RectTransform panel;

	public Text shardText;

	public Text produceNowText;
	public Button produceNowButton;

	public void Show()
	{
		shardIndex = 1;
		UpdateTexts();
		gameObject.SetActive(true);
		panel.DOAnchorPosY(-80, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide()
	{
		panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}

	public void NextShard()
	{
		shardIndex++;
		UpdateTexts();
	}

	public void PreviousShard()
	{
		if (shardIndex > 1)
		{
			shardIndex--;
		}
		UpdateTexts();
	}

	private long GetGoldPrice()
	{
		return (long)GameContants.Values.SHARD_FACTORY_GOLD_PRICE * shardIndex;
	}

	private long GetShardAmount()
	{
		return (long)GameContants.Values.SHARD_FACTORY_SHARD_PER_GOLD * shardIndex;
	}

	private bool CanAfford()
	{
		return GetGoldPrice() <= GameDataManager.Instance.GetNewSavedGame().GetGold();
	}

	private void UpdateTexts()
	{
		shardText.text = GameContants.NumberToString(GetShardAmount());
		produceNowText.text = ((I2.Loc.LocalizedString)"shard_factory_menu_produce_now").ToString().Replace("{PRODUCE_PRICE}", GameContants.NumberToString(GetGoldPrice()));
		produceNowButton.interactable = CanAfford();
	}

	public void ProduceNow()
	{
		if (!CanAfford())
		{
			return;
		}

		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.ModifyGold(-GetGoldPrice());
		savedGame.ModifyShard(GetShardAmount());

		SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshNumber();
		UpdateTexts();
	}
}
