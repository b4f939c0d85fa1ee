/*
 * Collects the ConversationData on each direct child, in hierarchy order, and gives each one the
 * term made of the base term, an underscore and its position. For example, "intro" with three
 * children gives intro_0, intro_1 and intro_2.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConversationList : MonoBehaviour
{
    private List<ConversationData> conversationData;
    public string localizationTerm;

    /// <summary>
    /// Init must run before the getters, because conversationData stays null until then.
    /// </summary>
    public void Init()
    {
        conversationData = new List<ConversationData>();
        int counter = 0;
        foreach(Transform child in transform)
        {
            var conversation = child.GetComponent<ConversationData>();
            conversation.SetLocalizedTerm(localizationTerm + "_" + counter);
            conversationData.Add(conversation);
            counter++;
        }
    }

    public ConversationData GetConversationData(int index) => conversationData[index];

    public int GetTotalConversation() => conversationData.Count;
}
