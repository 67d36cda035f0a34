/*
 * Keeps the tutorial arrow at a fixed distance from a followed transform, stepping back from it
 * along the given angle and rotated to match. It destroys its own object at Start if the tutorial
 * was already done.
 */
using UnityEngine;

public class TutorialArrowWrapper : MonoBehaviour {
    private Transform _toFollow;
    private float _offset;
    private float _angle;

    private void Start () {
        if (Tutorial.DoneTutorial) {
            Disable ();
        }
    }

    private void Update () {
        if (_toFollow != null) {
            // When ads are shown, 0.65 is added to y, the same amount TutorialBox shifts by.
            float bottomY = Constants.CanShowAds ? 0.65f : 0f;
            // For example, with an angle of 90 and an offset of 0.8, cos is 0 and sin is 1, so the
            // arrow sits 0.8 below the ball with the same x.
            transform.position = new Vector3 (_toFollow.position.x - _offset * Mathf.Cos (_angle * Mathf.Deg2Rad), _toFollow.position.y - _offset * Mathf.Sin (_angle * Mathf.Deg2Rad) + bottomY, _toFollow.position.z);
        }
    }

    public void Follow (Transform toFollow, float offset, float angle) {
        GameManager.TutorialArrow.Play ();
        transform.rotation = Quaternion.Euler (new Vector3 (0, 0, angle));

        _toFollow = toFollow;
        _offset = offset;
        _angle = angle;   
    }

    public void Disable () {
        GameObject.Destroy (this.gameObject);
    }
}
