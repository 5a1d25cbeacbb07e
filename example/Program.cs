// The Unity player's part for the first scene (the intro), and no more: a GameObject with IntroMng, frames until the
// intro accepts a touch (4 s), a touch, then the level that was loaded and the player's loaded state.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		new GameObject("IntroMng").AddComponent<IntroMng>();
		Host.Run(4.1f);
		Host.Click(new Vector3(400, 640, 0));

		SharData data = SharData.instance;
		Console.WriteLine("Level loaded: " + Application.loadedLevel);
		Console.WriteLine("Gold: " + data.playerGold + ", skill points: " + data.playerSkillPoint + ", language: " + data.language + ", updateLog: " + data.updateLog);
		Host.Quit();
	}
}
