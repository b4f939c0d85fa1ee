/*
 * Lets the player pick a ten-floor block of the dungeon to warp to, and charges gold for it.
 * UpdateFloor reads the saved current floor and snaps it to the first floor of its block. Next and
 * Previous move that block by ten, and every change goes through UpdateFloorText, which also
 * re-prices and re-gates the Go button. Go spends the warp price, writes the chosen floor into the
 * save and hands off to the gameplay loading screen. SetIsPartyEmpty should be called before the
 * floor is updated, since the button state reads that flag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DungeonFloorPanel : MonoBehaviour
{
    public RectTransform panel;
    public Text floorText;
    int currentFloor;
    int firstFloor;
    public Button goButton;
    public Text priceText;
    private bool isPartyEmpty;

    public void SetIsPartyEmpty(bool isPartyEmpty) {
        this.isPartyEmpty = isPartyEmpty;
    }

    public void Show()
    {
        panel.DOAnchorPosY(0f, 0.25f, true);
        gameObject.SetActive(true);
    }

    public void UpdateFloor()
    {
        currentFloor = GameDataManager.Instance.GetNewSavedGame().GetCurrentFloor();

        firstFloor = GetFirstDunGeonFloor(currentFloor);
        UpdateFloorText();
    }

    public void UpdateGoButton() {

        int goldToWarp = GameContants.GetWarpPrice(firstFloor);
        // Go itself does not check gold, so this gate is what keeps an unaffordable or empty-party
        // warp from starting.
        goButton.interactable = GameDataManager.Instance.GetNewSavedGame().GetGold() >= goldToWarp && !isPartyEmpty;

        priceText.text = goldToWarp.ToString();
    }

    public void Close()
    {
        panel.DOAnchorPosY(-830f, 0.25f, true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void Next()
    {
        // Steps up only while the next block starts at or below the current floor. For example,
        // with current 25 and first 11, 21 is not above 25, so it moves to 21; the next press
        // stays at 21 because 31 is above 25.
        int floorTemp = firstFloor + 10 > currentFloor ? firstFloor : firstFloor + 10;
        Debug.Log("floorTemp: " + floorTemp);
        firstFloor = GetFirstDunGeonFloor(floorTemp);
        UpdateFloorText();
    }

    public void Previous()
    {
        // Negative results clamp to floor 1, so from block 1 or block 11 this lands on 1.
        int floorTemp = firstFloor - 10 < 0 ? 1 : firstFloor - 10;
        if (floorTemp <= 0) return;
        firstFloor = GetFirstDunGeonFloor(floorTemp);
        UpdateFloorText();
    }

    private void UpdateFloorText()
    {
        I2.Loc.LocalizedString floorLocalizedString = "prompt_play_menu_floor";
        floorText.text = floorLocalizedString.ToString().Replace("{FLOOR}", firstFloor.ToString());
        UpdateGoButton();
    }

    public void Go()
    {
        NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame();

        for (int i = 0; i != 4; i++)
        {
            string heroClass = newSavedGame.GetHeroClassFromPartyIndex(i);
            if (!heroClass.Equals(GameContants.HeroClass.None.Value))
            {
                AnalyticHelper.TrackChooseHero(heroClass);
            }
        }

        MusicManager.Instance.FadeOut(1.5f);

        // The price is taken before the test-floor override, so the charge is for the block shown
        // in the panel.
        int goldToWarp = GameContants.GetWarpPrice(firstFloor);
        newSavedGame.ModifyGold(-goldToWarp);
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
        if (GameDataManager.Instance.enableTestFloor) {
            firstFloor = GameDataManager.Instance.testFloor;
        }
        
        newSavedGame.SetSelectedFloor(firstFloor);
        newSavedGame.SetCurrentFloor(firstFloor);
        
        GameManager.Instance.GetCastle().Stop();
        GameManager.Instance.StartGameplayLoadingScreen();
    }

    private int GetFirstDunGeonFloor(int floor)
    {
        // Maps each positive floor to the first floor of its block of ten: 23 becomes 20 then 21.
        // Multiples of ten belong to the lower block, so 30 becomes 20 then 21, and 10 becomes 0
        // then 1.
        if (floor % 10 == 0)
        {
            floor -= 10;
        }
        else
        {
            floor -= floor % 10;
        }

        if (floor % 10 == 0)
        {
            floor += 1;
        }

        return floor;
    }
}
