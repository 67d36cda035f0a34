/*
 * Holds the text and callbacks for one popup with up to three buttons and a closed callback. A
 * button's label is localized only when its action is non-null, so a null label tells PopupScript
 * to hide that button. The two shorter constructors pass null actions for the unused buttons, so
 * StringsKeys.Free is never looked up.
 */
using System;


public class PopupItem
{
    public string Title { get; private set; }
    public string Content { get; private set; }
    public string LeftLabel { get; private set; }
    public string CenterLabel { get; private set; }
    public string RightLabel { get; private set; }
    public Action LeftAction { get; private set; }
    public Action CenterAction { get; private set; }
    public Action RightAction{ get; private set; }
    public Action ClosedAction { get; private set; }

    public PopupItem(string title, string content, StringsKeys leftLabel, Action leftAction, StringsKeys centerLabel, Action centerAction, StringsKeys rightLabel, Action rightAction, Action closedAction)
    {
        Title = title;
        Content = content;

        LeftAction = leftAction;
        if (LeftAction != null)
        {
            LeftLabel = Strings.Get(leftLabel);
        }

        CenterAction = centerAction;
        if(CenterAction != null)
        {
            CenterLabel = Strings.Get(centerLabel);
        }

        RightAction = rightAction;
        if (rightAction != null)
        {
            RightLabel = Strings.Get(rightLabel);
        }

        ClosedAction = closedAction;
    }
    
    /// <summary>
    /// Left and right buttons only; the center button stays hidden.
    /// </summary>
    public PopupItem(string title, string content, StringsKeys leftLabel, Action leftAction, StringsKeys rightLabel, Action rightAction, Action closedAction)
        : this(title, content, leftLabel, leftAction, StringsKeys.Free, null, rightLabel, rightAction, closedAction)
    {
    }

    /// <summary>
    /// Center button only; the left and right buttons stay hidden.
    /// </summary>
    public PopupItem(string title, string content, StringsKeys centerLabel, Action centerAction, Action closedAction)
        : this(title, content, StringsKeys.Free, null, centerLabel, centerAction, StringsKeys.Free, null, closedAction)
    {
    }
}
