/*
 * Shows an arrow over one of two walls, with a count of the hits still needed there. Ball reports
 * wall collisions through LeftCollision and RightCollision, which count down and switch sides when
 * the count reaches zero. Update copies the count into the active arrow's label. It hides both
 * arrows outside play, or during the tutorial outside its wall step, and activates one again when
 * play resumes.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	private GameObject _arrowRight;
	private GameObject _arrowLeft;
	private SpriteText _valueRight;
	private SpriteText _valueLeft;
	private int _wall;
	private int _collisions = -1;
	
	// Use this for initialization
	void Start () 
	{
		_arrowRight = transform.FindChild("ArrowRight").gameObject;
		_arrowLeft = transform.FindChild("ArrowLeft").gameObject;
		_valueRight = _arrowRight.transform.FindChild("lbl_Value").GetComponent<SpriteText>();
		_valueLeft = _arrowLeft.transform.FindChild("lbl_Value").GetComponent<SpriteText>();
		// The integer overload excludes the maximum, so this is 0 or 1; NextWall flips it, so the
		// first wall is random either way.
		_wall = Random.Range(0, 2);
		NextWall();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_collisions >= 0)
		{
			if (_wall == 0)
			{
				string value = _collisions.ToString();
				if (_valueLeft.Text != value)
				{
					_valueLeft.Text = value;
				}
			}
			else
			{
				string value = _collisions.ToString();
				if (_valueRight.Text != value)
				{
					_valueRight.Text = value;
				}
			}
		}
		if (!GameManager.InGame || (GameManager.InTutorial && GameManager.TutorialManager.State != Tutorial.TutorialState.Wall))
		{
			// -1 makes the following NextWall pick the left wall, since (-1 + 1) % 2 is 0.
			_wall = -1;
			if (_arrowLeft.active)
			{
				_arrowLeft.SetActiveRecursively(false);
			}
			if (_arrowRight.active)
			{
				_arrowRight.SetActiveRecursively(false);
			}
		} else if (GameManager.InGame && (!_arrowLeft.active && !_arrowRight.active))
		{
			NextWall();
		}
	}
	
	private void NextWall()
	{
		_wall = (_wall + 1) % 2;
		
		// Sets 1 to 10 hits; the tutorial always uses 3.
		_collisions = Random.Range(1, 11);
		
		if(GameManager.InTutorial) _collisions = 3;
		
		if (_wall == 0)
		{
			_arrowLeft.SetActiveRecursively(true);
			_arrowRight.SetActiveRecursively(false);
		} else
		{
			_arrowLeft.SetActiveRecursively(false);
			_arrowRight.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Returns true only while the left wall (0) is active, which tells Ball the hit counted and a
	/// Point should appear.
	/// </summary>
	public bool LeftCollision()
	{
		if (_wall == 0)
		{
			_collisions--;
			GameManager.Score.AddWallHit();
			if (_collisions == 0)
			{
				NextWall();
			}
			return true;
		}
		return false;
	}
	
	public bool RightCollision()
	{
		if (_wall == 1)
		{
			_collisions--;
			GameManager.Score.AddWallHit();
			if (_collisions == 0)
			{
				NextWall();
			}
			return true;
		}
		return false;
	}
}
