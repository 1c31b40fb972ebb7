/*
 * Keeps one bubble per character, made from the ChatBubble UI prefab under the bottom panel root
 * on first use; each call sets its sprite to the phiz for id and moves it over the character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色聊天气泡 Shows a phiz bubble over a character; placed in the scene beside SpriteResources.
/// </summary>
public class AIChatManager : MSingleton<AIChatManager>
{
    private Dictionary<GameObject, GameObject> mChatDic = new Dictionary<GameObject, GameObject>();

    public void ShowAnimalChat(GameObject animal, int id)
    {
        GameObject chat;
        // The chat == null test also catches a stored bubble that has since been destroyed, so a
        // new one replaces it.
        if (!mChatDic.TryGetValue(animal, out chat) || chat == null)
        {
            chat = MSingleton<ResourceManager>.Ins.LoadAndCreatGameObj(ResType.UI, "ChatBubble", true, MSingleton<UIManager>.Ins.panelBottomRoot);
            mChatDic[animal] = chat;
        }
        chat.GetComponent<Image>().sprite = GetComponent<SpriteResources>().GetPhizSprite(id);
        chat.GetComponent<RectTransform>().anchoredPosition = MSingleton<UIClickEffectManager>.Ins.WorldToAnchor(animal);
        chat.SetActive(true);
    }
}
