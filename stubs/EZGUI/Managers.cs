// Stand-in for the EZGUI user-interface plug-in's managers: the panel manager that shows one child
// panel at a time, and the UI manager's list of input cameras.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Its first child is the initial panel; the others are deactivated at Start.</summary>
public class UIPanelManager : MonoBehaviour
{
    public enum MENU_DIRECTION
    {
        Forwards,
        FROM_BELOW,
        NONE
    }

    private string _next;
    private bool _bringing;

    public GameObject CurrentPanel { get; private set; }

    private void Start()
    {
        CurrentPanel = transform.children[0].gameObject;
        foreach (Transform panel in transform.children.Skip(1))
        {
            panel.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Deactivates the panel showing and activates the named one. A call made while a panel is
    /// being brought in, from its OnEnable, runs once that panel is in. The direction of the slide
    /// is not drawn.
    /// </summary>
    public void BringIn(string panelName, MENU_DIRECTION direction)
    {
        _next = panelName;
        if (_bringing)
        {
            return;
        }
        _bringing = true;
        while (_next != null)
        {
            GameObject panel = transform.FindChild(_next).gameObject;
            _next = null;
            if (CurrentPanel != null)
            {
                CurrentPanel.SetActiveRecursively(false);
            }
            CurrentPanel = panel;
            panel.SetActiveRecursively(true);
        }
        _bringing = false;
    }
}

public class EZCameraSettings
{
    public Camera camera;
    public int mask;
    public float rayDepth;
}

public class UIManager : MonoBehaviour
{
    public EZCameraSettings[] uiCameras;

    public void AddCamera(Camera camera, int mask, float rayDepth, int index)
    {
        List<EZCameraSettings> cameras = uiCameras.ToList();
        cameras.Insert(index, new EZCameraSettings { camera = camera, mask = mask, rayDepth = rayDepth });
        uiCameras = cameras.ToArray();
    }

    public void RemoveCamera(int index)
    {
        List<EZCameraSettings> cameras = uiCameras.ToList();
        cameras.RemoveAt(index);
        uiCameras = cameras.ToArray();
    }
}
