/*
 * At Start, fills this object's SpriteText with the localized string for _key.
 */
using UnityEngine;

public class AutoSetString : MonoBehaviour
{
    public StringsKeys _key;

    private void Start()
    {
        SpriteText spriteText = GetComponent<SpriteText>();
        spriteText.Text = Strings.Get(_key);
    }
}
