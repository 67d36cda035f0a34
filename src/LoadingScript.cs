using UnityEngine;

public class LoadingScript : MonoBehaviour
{
	private bool _isFirstEnable = true;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Skips the first activation at scene setup, when GoTo may not be assigned yet; later calls
	/// run whichever transition the caller queued.
	/// </summary>
	void OnEnable()
	{
		if(_isFirstEnable)
		{
			_isFirstEnable = false;
			return;
		}
		
		transform.parent.position = Vector3.zero;
		// GoTo must be assigned before this panel is brought in; a null delegate here throws.
		GameManager.GoTo();
	}
	
	void OnDisable()
	{
		transform.parent.position = new Vector3(100, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
