/*
 * Gates hero creation on the name field. Whenever editing of the name ends, the create button is
 * enabled if any text was typed and disabled if the field is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroCreationPanel : MonoBehaviour
{
    public string heroClass;
    public Text heroClassText;
    public Text heroDescriptionText;
    public Image heroImage;
    public ImageAnimation imageAnimation;
    public _2dxFX_Color unlockColor;
    public InputField enterNameTextField;
    public Button createButton;
    public Button coinUnlockButton;
    public Button crystalUnlockButton;

    void Start() {
        // Clearing first leaves no earlier runtime handler running alongside LockInput.
        enterNameTextField.onEndEdit.RemoveAllListeners();
        enterNameTextField.onEndEdit.AddListener((string name) => {
            LockInput(enterNameTextField);
        });
        UpdateUnlock();
    }

    void LockInput(InputField input)
    {
        // The check repeats on every end of edit, so erasing the name later disables the button
        // again.
        if (input.text.Length > 0)
        {
            Debug.Log("Text has been entered");
            if (!createButton.interactable) {
                createButton.interactable = true;
            }
        }

        else if (input.text.Length == 0)
        {
            Debug.Log("Main Input Empty");
            createButton.interactable = false;
        }
    }

    public void UpdateUnlock() {
    }

    public void CreateHero() {
    }
}
