using UnityEngine;

/// <summary>
/// A row of the rankings list, on the row's Script child: position, name, score and flag; the
/// player's own row stands out in yellow.
/// </summary>
public class RankingItem : MonoBehaviour
{
    public void ResetUser(int position, int id, string name, int score)
    {
        Reset(position, name, score, id, Color.white);
    }

    public void ResetUser(int position, bool isPlayer, string name, int score, int country)
    {
        Reset(position, name, score, country, isPlayer ? Color.yellow : Color.white);
    }

    private void Reset(int position, string name, int score, int country, Color color)
    {
        SetLabel("lbl_Position", position + ".", color);
        SetLabel("lbl_Name", name.ToUpper(), color);
        SetLabel("lbl_Score", score.ToString(), color);
        transform.parent.FindChild("ps_Flag").GetComponent<PackedSprite>().PlayAnim(((StringsKeys)country).ToString());
    }

    private void SetLabel(string label, string text, Color color)
    {
        SpriteText spriteText = transform.parent.FindChild(label).GetComponent<SpriteText>();
        spriteText.Text = text;
        spriteText.Color = color;
    }
}
