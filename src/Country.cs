/*
 * Represents one entry in a country picker. Reset fills the sibling name label and the flag
 * animation, and SelectEvent passes the id to PickCountryScript once half a second has passed
 * since Start.
 */
using UnityEngine;

public class Country : MonoBehaviour {

	private int _id;
	private float _startTime;
	private PackedSprite _flag;

	public void Reset(int id, string name)
	{
		_id = id;
		SpriteText text = transform.parent.FindChild("lbl_Name").GetComponent<SpriteText>();
		text.Text = name.ToUpper();
		
		_flag = transform.parent.FindChild("ps_Flag").GetComponent<PackedSprite>();
		// Casting the id to StringsKeys and taking the member name selects the flag animation, so
		// ids must match StringsKeys values.
		_flag.PlayAnim(((StringsKeys) _id).ToString());
	}
	
	void Start()
	{
		_startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	private void SelectEvent()
	{
		if (Time.realtimeSinceStartup - _startTime > 0.5f)
		{
			GameObject.Find("PickCountry").transform.FindChild("Script").GetComponent<PickCountryScript>().Select(_id);
		}
	}
}
