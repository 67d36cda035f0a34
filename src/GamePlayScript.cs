/*
 * Drives the in-round HUD. It places the side walls at the screen edges, refreshes the score label
 * and charge bar every frame, and ends the round on Escape or when the app returns from a pause.
 */
using UnityEngine;
using System;//Action

public class GamePlayScript : MonoBehaviour
{
	//SpriteText
	private SpriteText _score;
	private UIProgressBar _bar;
	
	private bool _isFirstEnable = true;
	
	//Walls
	void Start() //Set walls position based on different devices screen size
	{
		_score = transform.parent.FindChild("lbl_Score").GetComponent<SpriteText>();
		_bar = transform.parent.FindChild("pb_Bar").GetComponent<UIProgressBar>();
		
		Transform wallLeft = GameObject.Find("WallLeft").transform;
		// Walls sit at minus and plus half of ScreenWidth, so a width of 10 puts them at x -5 and
		// 5.
		wallLeft.position = new Vector3(-GameManager.ScreenWidth/2, wallLeft.position.y, wallLeft.position.z);
		
		Transform wallRight = GameObject.Find("WallRight").transform;
		wallRight.position = new Vector3(GameManager.ScreenWidth/2, wallRight.position.y, wallRight.position.z);
	}
	
	void OnEnable()
	{
		if(_isFirstEnable)
		{
			_isFirstEnable = false;
			return;
		}
		
		GameManager.LogPageView("GamePlay");
	}
	
	void Update()
	{
		// Once the points beat the best, only the points are shown. Otherwise the best follows in
		// brackets, e.g. 120 points with a best of 300 gives "120 (300)".
		if(GameManager.Score.Points > GameManager.Statistic.BestScore)
		{
			string value = GameManager.Score.Points.ToString();
			if(_score.Text != value)
			{
				_score.Text = value;
			}
		}
		else
		{
			string value = string.Format("{0} ({1})", GameManager.Score.Points.ToString(), GameManager.Statistic.BestScore);
			if(_score.Text != value)
			{
				_score.Text = value;
			}
		}
		
		// ChargeValue is scaled by 1000 into the bar's value, so 500 gives 0.5.
		float valor = GameManager.Score.ChargeValue / 1000f;
		if(_bar.Value != valor)
		{
			_bar.Value = valor;
		}
		
		if(Input.GetKeyUp(KeyCode.Escape) == true)
		{
			GameManager.GameOver();
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		// pause is false when the app comes back to the foreground, so returning ends the round
		// instead of resuming it.
		if(pause == false)
		{
			GameManager.GameOver();
		}
	}
}
