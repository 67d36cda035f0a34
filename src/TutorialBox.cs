/*
 * Moves the tutorial box between x=0 and x=200 to show or hide it, depending on InTutorial and
 * whether the label has text.
 */
using UnityEngine;

public class TutorialBox : MonoBehaviour {
    private SpriteText _label;

    private void Start () {
        _label = transform.FindChild ("lbl_Tutorial").GetComponent<SpriteText> ();

        if (Constants.CanShowAds) {
            transform.position += -0.65f * Vector3.up;
        }
    }

    private void Update () {
        // The exact equality checks mean it moves only when the box sits at exactly 200 or 0, each
        // time by 200 units.
        if (GameManager.InTutorial && transform.position.x == 200f && _label.Text != string.Empty) {
            transform.position += 200f * Vector3.left;
        } else if ((!GameManager.InTutorial || _label.Text == string.Empty) && transform.position.x == 0) {
            transform.position += 200f * Vector3.right;
        }
    }
}
