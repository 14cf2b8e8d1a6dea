/*
 * Steps the tutorial caption through six texts. Each change closes the caption animation and
 * reopens it with the new text 0.7 s later. Two flags gate the player-driven steps: Text_Nice
 * works only until the third text appears, and Text_VeryGood works only after that and only once.
 * The fifth text enables swiping in Tutorial_Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Animation_Script : MonoBehaviour
{

	public Text sText_Tutorial;
	public string sText1;
	public string sText2;
	public string sText3;
	public string sText4;
	public string sText5;
	public string sText6;

	public Animator sAni_Text_Tutorial;
	public GameObject sObj_CountDown;
	public Animator sAni_Fill;

	bool mStopTutorial;
	bool mchange;
    bool mIsChangeText;
    float mTimeChange;
	// Use this for initialization
	void Start ()
	{
		mchange = false;
		 mStopTutorial=false;
		 Text_SwipeYour();
	}

    /// <summary>
    /// Unlike PlayGame, this path resets cars but not gems, and it hides the tutorial before the
    /// countdown starts.
    /// </summary>
    void Deactive()
    {
		Cars_Pool_Manager.sInstance.DeactiveCars ();
		UI_Countdown.sInstance.StartGame();
		gameObject.SetActive(false);
    }
	
	void Text_SwipeYour ()
	{
		sText_Tutorial.text=sText1;
		OpenAnimation();

	}

	public void Text_Nice()
	{
		if(mchange)
			{
				return;
			}
				CloseAnimation();
				Invoke("OpenAnimation",0.7f);
				Invoke ("ChangeTextNice", 0.7f);
				// At 1.5 s the stop-car step closes the caption again; its text arrives at 2.2 s,
				// when mchange flips.
				Invoke("Text_StopCar",1.5f);
			
	}

    void Text_StopCar()
	{
				CloseAnimation();
				Invoke("OpenAnimation",0.7f);
				Invoke ("ChangeTextStopCar", 0.7f);
	}

	public void Text_VeryGood()
	{
		if(!mchange||mStopTutorial)
			{
				return;
			}
				mStopTutorial=true;
				CloseAnimation();
				Invoke("OpenAnimation",0.7f);
				Invoke ("ChangeTextVeryGood", 0.7f);
				Invoke("Text_ComeOn",1.5f);
			
	}

    void Text_ComeOn()
	{
				CloseAnimation();
				Invoke("OpenAnimation",0.7f);
				Invoke ("ChangeTextComeOn", 0.7f);
	}
	

    public void Text_Ready()
	{
		CloseAnimation();
		Invoke("OpenAnimation",0.7f);
		Invoke ("ChangeTextReady", 0.7f);
		// DoneTutorial runs at 2 s and PlayGame 2 s after that, so play starts about 4 s after
		// Text_Ready once cars and gems are cleared.
		Invoke("DoneTutorial",2f);

	}

	public void DoneTutorial()
	{
		CloseAnimation();
		sAni_Fill.SetTrigger("Close");
		Invoke("PlayGame",2f);
	}

	void CloseAnimation()
	{
		sAni_Text_Tutorial.SetTrigger("Close");
	}
	void OpenAnimation()
	{
		sAni_Text_Tutorial.SetTrigger("Open");
	}

	void ChangeTextNice()
	{
		sText_Tutorial.text=sText2;
	}
	void ChangeTextStopCar()
	{
		sText_Tutorial.text=sText3;
		mchange=true;
	}
	void ChangeTextVeryGood()
	{
		sText_Tutorial.text=sText4;
	}
	void ChangeTextComeOn()
	{
		sText_Tutorial.text=sText5;
		Tutorial_Game.instance.mIsSwip=true;
	}
	void ChangeTextReady()
	{
		sText_Tutorial.text=sText6;
	}
	void PlayGame()
	{
		Cars_Pool_Manager.sInstance.DeactiveCars();
        Coins_Pool_Manager.Instance.DeactiveGems();
		UI_Countdown.sInstance.StartGame();

	}
}
