// Stand-in for the EZGUI user-interface plug-in's controls: labels, sprites, buttons, toggles,
// radio buttons, lists, progress bars and text fields. Nothing is drawn; the host presses a
// control, and the control calls its method by name on its script, as the plug-in does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text = string.Empty;
    public Color Color = Color.white;
}

public class PackedSprite : MonoBehaviour
{
    public float width;

    /// <summary>The animation last played.</summary>
    public string Animation { get; private set; }

    public void PlayAnim(string name)
    {
        Animation = name;
    }
}

public class UIButton : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;

    public virtual void Press()
    {
        if (scriptWithMethodToInvoke != null)
        {
            Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
        }
    }
}

public class UIListItem : UIButton
{
}

/// <summary>Two states, "on" and "off"; a press flips the state, then calls the method.</summary>
public class UIStateToggleBtn : UIButton
{
    public string StateName = "on";

    public void SetToggleState(string stateName)
    {
        StateName = stateName;
    }

    public override void Press()
    {
        StateName = StateName == "on" ? "off" : "on";
        base.Press();
    }
}

/// <summary>The radio buttons under one parent form a group: a press sets this one, clears the others, then calls the method.</summary>
public class UIRadioBtn : UIButton
{
    public bool Value;

    public override void Press()
    {
        foreach (UIRadioBtn other in transform.parent.children.Select(c => c.GetComponent<UIRadioBtn>()).Where(r => r != null))
        {
            other.Value = false;
        }
        Value = true;
        base.Press();
    }
}

public class UIProgressBar : MonoBehaviour
{
    public float Value;
}

public class UITextField : MonoBehaviour
{
    public string Text = string.Empty;
}

/// <summary>Its items become its children.</summary>
public class UIScrollList : MonoBehaviour
{
    private readonly List<GameObject> _items = new List<GameObject>();

    public int Count
    {
        get { return _items.Count; }
    }

    public void AddItem(GameObject item)
    {
        item.transform.parent = transform;
        _items.Add(item);
    }

    public void RemoveItem(int index, bool destroy)
    {
        GameObject item = _items[index];
        _items.RemoveAt(index);
        item.transform.parent = null;
        if (destroy)
        {
            Destroy(item);
        }
    }

    public UIListItem GetItem(int index)
    {
        return _items[index].GetComponent<UIListItem>();
    }
}
