/*
 * Runs the intro scene. Start checks the version, sets the frame rate and sleep timeout,
 * initialises shared data, and picks Korean (0) or any other language (1). Update reacts once to
 * the update status, and from four seconds on it loads scene 1 on a tap. OnDialogClose handles the
 * update dialog's answer by opening the store page or quitting.
 */
using UnityEngine;

public class IntroMng : MonoBehaviour
{
	private bool messageLog;
	bool gameover;
	public GameObject loadingObj;

	float time;

	void Start()
	{
		SharData.instance.VersionCheck();

		Application.targetFrameRate = 60;
		// -1 stops the screen from dimming while the intro is open.
		Screen.sleepTimeout = -1;
		
		SharData.instance.InitSharData();
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			SharData.instance.language = 0;
		}
		else
		{
			SharData.instance.language = 1;
		}
	}

	void LoadeGame()
	{
		Application.LoadLevel(1);
	}

	void Update()
	{
		if (!messageLog)
		{
			switch (SharData.instance.updateLog)
			{
				case 1:
					messageLog = true;
					AndroidDialog dialog = AndroidDialog.Create("UPDATE", "최신버전이 있습니다. 업데이트 하시겠습니까?");
					dialog.OnComplete += OnDialogClose;
					break;
				case 2:
                    // Status 2 is a required update, so declining the dialog quits.
                    gameover = true;
					messageLog = true;
					AndroidDialog dialog2 = AndroidDialog.Create("UPDATE", "버전이 맞지 않습니다. 업데이트를 하셔야 합니다.");
					dialog2.OnComplete += OnDialogClose;
					break;
				case 3:
					messageLog = true;
					break;
			}
		}

		time += Time.deltaTime;
		if (time < 4.0f)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			AndroidNativeUtility.ShowPreloader("Loading", "Wait please");
			Application.LoadLevel(1);
		}
	}

	void OnDialogClose(AndroidDialogResult result)
	{
		switch (result)
		{
			case AndroidDialogResult.YES:
				Application.OpenURL("market://details?id=com.LanveFen.KingOfPuzzle");
				Application.Quit();
				break;

			case AndroidDialogResult.NO:
				if (gameover)
				{
					Application.Quit();
				}
				break;
		}

	}
}
