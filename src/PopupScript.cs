/*
 * Shows queued popups by sliding a popup camera from a hidden position to a shown one. EnqueueShow
 * displays a PopupItem at once when idle, or queues it. Show fills the labels, hides unused
 * buttons and detaches every UI camera but the first, and Update then animates the slide from
 * Opening to Show. A click in the Show state calls Hide, which restores the detached cameras and
 * starts Closing, and then runs the button's action. When Closing finishes, Update deactivates the
 * popup, runs the closed action and shows the next queued item.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PopupScript : MonoBehaviour
{
    public enum PopupState { Hide, Opening, Show, Closing}
    public PopupState State { get; private set; }

    private SpriteText _titleLabel;
    private SpriteText _contentLabel;
    private SpriteText _leftLabel;
    private SpriteText _centerLabel;
    private SpriteText _rightLabel;
    private UIButton _leftButton;
    private UIButton _centerButton;
    private UIButton _rightButton;
    private UIButton _facebookButton;
    private UIButton _twitterButton;
    private Action _rightAction;
    private Action _leftAction;
    private Action _centerAction;
    private Action _closedAction;
    private Transform _camera;
    private float _ySpeed;
    /// <summary>
    /// Acceleration of the camera slide, in units per second squared; the speed resets to zero on
    /// each Show and Hide.
    /// </summary>
    private float _yAcc = 100;
    private PackedSprite _blackBackGround;

    /// <summary>
    /// The two positions are 20 units apart on y, which is the distance each slide covers.
    /// </summary>
    private readonly Vector3 _showPosition = new Vector3(0, 0, -10);
    private readonly Vector3 _hidePosition = new Vector3(0, -20, -10);
    /// <summary>
    /// UI cameras detached while a popup is open, kept in order so Hide can reinsert them.
    /// </summary>
    private IList<EZCameraSettings> _tempCameras = new List<EZCameraSettings>();
    private Queue<PopupItem> _queue = new Queue<PopupItem>();

    /// <summary>
    /// Resolves the sibling labels, buttons and camera by name, registers itself as
    /// GameManager.PopupScript, and starts hidden with its whole parent hierarchy deactivated.
    /// </summary>
    private void Start()
    {
        _titleLabel = transform.parent.FindChild("TitleLabel").GetComponent<SpriteText>();
        _contentLabel = transform.parent.FindChild("ContentLabel").GetComponent<SpriteText>();
        _leftLabel = transform.parent.FindChild("LeftButton").FindChild("lbl").GetComponent<SpriteText>();
        _centerLabel = transform.parent.FindChild("CenterButton").FindChild("lbl").GetComponent<SpriteText>();
        _rightLabel = transform.parent.FindChild("RightButton").FindChild("lbl").GetComponent<SpriteText>();
        _leftButton = transform.parent.FindChild("LeftButton").GetComponent<UIButton>();
        _centerButton = transform.parent.FindChild("CenterButton").GetComponent<UIButton>();
        _rightButton = transform.parent.FindChild("RightButton").GetComponent<UIButton>();
        _facebookButton = transform.parent.FindChild("FacebookButton").GetComponent<UIButton>();
        _twitterButton = transform.parent.FindChild("TwitterButton").GetComponent<UIButton>();
        _camera = transform.parent.FindChild("PopupCamera");
        _blackBackGround = transform.parent.FindChild("BlackBackground").GetComponent<PackedSprite>();
        _blackBackGround.gameObject.active = false;
        
        State = PopupState.Hide;
        _camera.localPosition = _hidePosition;

        State = PopupState.Hide;
        GameManager.PopupScript = this;
        transform.parent.gameObject.SetActiveRecursively(false);
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        // Time.deltaTime is zero while the time scale is zero, so the fixed step keeps the slide
        // moving in a paused game.
        if (deltaTime == 0)
        {
            deltaTime = Time.fixedDeltaTime;
        }

        switch (State)
        {
            case PopupState.Hide:
                break;

            case PopupState.Opening:
                // The step grows each frame. At 0.02 s per frame the speed becomes 2 and then 4,
                // moving 0.04 and then 0.08 units. Once the remaining distance is within one step,
                // the camera snaps to the target.
                Vector3 v = (_showPosition - _camera.localPosition).normalized;
                _ySpeed += _yAcc * deltaTime;
                float scalar = _ySpeed * deltaTime;
                if(Vector3.Distance(_showPosition, _camera.localPosition) > scalar)
                {
                    _camera.localPosition += v * scalar;
                }
                else
                {
                    _camera.localPosition = _showPosition;
                    State = PopupState.Show;
                    // The black background is turned on only once the popup is fully shown.
                    _blackBackGround.gameObject.active = true;
                }
                break;
            case PopupState.Show:
                break;

            case PopupState.Closing:
                Vector3 v1 = (_hidePosition - _camera.localPosition).normalized;
                _ySpeed += _yAcc * deltaTime;
                float scalar1 = _ySpeed * deltaTime;
                if(Vector3.Distance(_hidePosition, _camera.localPosition) > scalar1)
                {
                    _camera.localPosition += v1 * scalar1;
                }
                else
                {
                    _camera.localPosition = _hidePosition;
                    State = PopupState.Hide;
                    transform.parent.gameObject.SetActiveRecursively(false);
                    // The closed action may call EnqueueShow, which shows directly because the
                    // state is already Hide; the state check then keeps a queued item from
                    // overriding that popup.
                    if (_closedAction != null)
                    {
                        _closedAction();
                    }
                    if (_queue.Count > 0 && State == PopupState.Hide)
                    {
                        PopupItem item = _queue.Dequeue();
                        Show(item);
                    }
                }
                break;
        }
    }

    public void EnqueueShow(PopupItem popupItem)
    {
        // Items that arrive while a popup is opening, shown or closing wait in FIFO order.
        if (State == PopupState.Hide)
        {
            Show(popupItem);
        }
        else
        {
            _queue.Enqueue(popupItem);
        }
    }

    private void Show(PopupItem popupItem)
    {
        _tempCameras.Clear();
        // Moves every UI camera after the first into _tempCameras, so only the first camera stays
        // registered with the UI manager while the popup is up.
        while (GameManager.UIManager.uiCameras.Length != 1)
        {
            _tempCameras.Add(GameManager.UIManager.uiCameras[1]);
            GameManager.UIManager.RemoveCamera(1);
        }
        
        // Activating the whole hierarchy re-enables every button, so the unused ones are
        // deactivated again below.
        transform.parent.gameObject.SetActiveRecursively(true);
        _blackBackGround.gameObject.active = false;
        _titleLabel.Text = popupItem.Title;
        _contentLabel.Text = popupItem.Content;
        if (popupItem.LeftLabel != null)
        {
            _leftLabel.Text = popupItem.LeftLabel;
            _leftAction = popupItem.LeftAction;
            // A left label of TWITTER swaps the plain left button for the Twitter button; any
            // other label keeps the plain button and hides the Twitter one.
            if (popupItem.LeftLabel == "TWITTER")
            {
                _leftButton.gameObject.SetActiveRecursively(false);
            }
            else
            {
                _twitterButton.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            _leftButton.gameObject.SetActiveRecursively(false);
            _twitterButton.gameObject.SetActiveRecursively(false);
        }

        if (popupItem.CenterLabel != null)
        {
            _centerLabel.Text = popupItem.CenterLabel;
            _centerAction = popupItem.CenterAction;
        }
        else
        {
            _centerButton.gameObject.SetActiveRecursively(false);
        }

        if (popupItem.RightLabel != null)
        {
            _rightLabel.Text = popupItem.RightLabel;
            _rightAction = popupItem.RightAction;
            // The same swap happens on the right for FACEBOOK and the Facebook button.
            if(popupItem.RightLabel == "FACEBOOK")
            {
                _rightButton.gameObject.SetActiveRecursively(false);
            }
            else
            {
                _facebookButton.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            _rightButton.gameObject.SetActiveRecursively(false);
            _facebookButton.gameObject.SetActiveRecursively(false);
        }

        _closedAction = popupItem.ClosedAction;

        _ySpeed = 0;
        State = PopupState.Opening;
    }


    public void Hide()
    {
        State = PopupState.Closing;
        _ySpeed = 0;

        // Cameras go back at indices 1, 2 and so on, in their original order after the first
        // camera.
        for(int i = 0; i < _tempCameras.Count; i++)
        {
            GameManager.UIManager.AddCamera(_tempCameras[i].camera, _tempCameras[i].mask, _tempCameras[i].rayDepth, i + 1);
        }

        _blackBackGround.gameObject.active = false;
    }

    public void RightClick()
    {
		GameManager.FX_Button.Play();

        // Clicks during Opening or Closing only play the sound. Hide runs before the action, so a
        // popup that the action enqueues is queued and shown after this one closes.
        if (State == PopupState.Show)
        {
            Hide();
            if (_rightAction != null)
            {
                _rightAction();
            }
        }
    }

    public void LeftClick()
    {
		GameManager.FX_Button.Play();

        if (State == PopupState.Show)
        {
            Hide();
            if (_leftAction != null)
            {
                _leftAction();
            }
        }
    }

    public void CenterClick()
    {
		GameManager.FX_Button.Play();

        if (State == PopupState.Show)
        {
            Hide();
            if (_centerAction != null)
            {
                _centerAction();
            }
        }
    }
}
