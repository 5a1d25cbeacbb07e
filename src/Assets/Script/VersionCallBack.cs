using System;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

namespace AssemblyCSharp
{
	//App42 answer of the version check: the first score of the game, 0 when there is no answer
	public class VersionCallBack : App42CallBack
	{
		public delegate void DelegateScoreEventHandler(double v);

		public event DelegateScoreEventHandler scoreEvent;

		public void OnSuccess(object response)
		{
			Game game = (Game)response;
			if (scoreEvent != null)
				scoreEvent(game.GetScoreList()[0].GetValue());
		}

		public void OnException(Exception e)
		{
			if (scoreEvent != null)
				scoreEvent(0);
		}
	}
}
