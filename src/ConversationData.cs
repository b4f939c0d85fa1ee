/*
 * Holds one conversation entry: speaker sprites, a tag, a condition flag, the localization term
 * for its text and an optional callback that the dialog runs when it shows the entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using I2.Loc;

public class ConversationData : MonoBehaviour
{
    public bool hasCondition;
    public string tag;
    public List<Sprite> speakerSprites;
    public string conversationString;

    private LocalizedString localizedConversation;
    private UnityAction callback;

    public void SetCallback(UnityAction callback) => this.callback = callback;

    public UnityAction GetCallback() => callback;

    /// <summary>
    /// ConversationList.Init sets this term before the dialog reads any text.
    /// </summary>
    public void SetLocalizedTerm(string term) => localizedConversation = term;

    public string GetLocalizedConversation() => localizedConversation.ToString();
}
