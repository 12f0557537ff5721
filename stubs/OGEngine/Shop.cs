// Replaces the maker's shop sample base (not its code): the character record and the shop buttons.
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CharacterDb
{
    public string name;
    public string description;
    public int value;
    public string prefabPath;
    public bool isLocked;
    public bool isNew;
    public bool toDisplayNameInShop;
    public bool toDisplayDescriptionInShop;
}

public class BaseShopButtonSample : MonoBehaviour
{
    public CharacterDb selectedCharacter;
    public GameObject lockButton;
    public Text unlockRequirementText;
    public Text characterNameText;
    public Text characterDescriptionText;
    public GameObject shopScene;
    public GameObject characterGameObject;
}

public class CoinShopButtonSample : BaseShopButtonSample
{
}
