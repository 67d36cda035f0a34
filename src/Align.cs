/*
 * Places this object once, when it starts, against a screen edge or corner in world units, using
 * GameManager.ScreenWidth and ScreenHeight with the screen centred on the origin. _anchor picks
 * the edge, and _offset is the inset from it, or a fraction of the width for HPERCENTAGE. For the
 * side anchors, _isLocal chooses between local and world position.
 */
using UnityEngine;

public class Align: MonoBehaviour
{
	public AnchorType _anchor;
	public float _offset;
	public bool _isLocal;
	
	void Start()
	{
		switch (_anchor)
		{
		// Corner anchors always write localPosition, inset by _offset on both axes, and ignore
		// _isLocal.
		case AnchorType.UPPER_RIGHT:
			transform.localPosition = new Vector3(GameManager.ScreenWidth / 2f - _offset, GameManager.ScreenHeight / 2f - _offset, transform.position.z);
			break;
		case AnchorType.UPPER_LEFT:
			transform.localPosition = new Vector3(-GameManager.ScreenWidth / 2f + _offset, GameManager.ScreenHeight / 2f - _offset, transform.position.z);
			break;
		case AnchorType.RIGHT:
			if (_isLocal)
			{
				transform.localPosition = new Vector3(GameManager.ScreenWidth / 2f - _offset, transform.localPosition.y, transform.localPosition.z);
			} else
			{
				transform.position = new Vector3(GameManager.ScreenWidth / 2f - _offset, transform.position.y, transform.position.z);
			}
			break;
		case AnchorType.LEFT:
			if (_isLocal)
			{
				transform.localPosition = new Vector3(-GameManager.ScreenWidth / 2f + _offset, transform.localPosition.y, transform.localPosition.z);
			} else
			{
				transform.position = new Vector3(-GameManager.ScreenWidth / 2f + _offset, transform.position.y, transform.position.z);
			}
			break;
		// _offset is a fraction of the width measured from the left edge: with width 10 and
		// _offset 0.25, x = -5 + 2.5 = -2.5.
		case AnchorType.HPERCENTAGE:
			if (_isLocal)
			{
				transform.localPosition = new Vector3(-GameManager.ScreenWidth / 2f + _offset * GameManager.ScreenWidth, transform.localPosition.y, transform.localPosition.z);
			} else
			{
				transform.position = new Vector3(-GameManager.ScreenWidth / 2f + _offset * GameManager.ScreenWidth, transform.position.y, transform.position.z);
			}
			break;
		}
	}
}
