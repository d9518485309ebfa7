/*
 * Displays the current score as text; Initialize and ResetData both set it to "0".
 */
using UnityEngine;

using UnityEngine.UI;

public class UI_CurrentScore : MonoBehaviour
{

	public Text scoreNum;

	//初始化
	public void Initialize ()
	{
		scoreNum.text = "0";
	}

	public void ChangeScore (int score)
	{
		scoreNum.text = score.ToString ();
	}

	public void ResetData(){
		scoreNum.text = "0";
	}
}
