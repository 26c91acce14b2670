using System;
using UnityEngine;

// The Unity player's part, and no more: the BootStrap scene holds the boot object, and frames run
// until the game has signed the player in, or a limit passes. Scenes and prefabs are not written,
// so what needs one stops there and says so in the log.
class Program
{
	static int Main(string[] args)
	{
		int limit = args.Length > 0 ? int.Parse(args[0]) : 3000;
		EngineHost.realTime = true;
		Application.LoadLevel("BootStrap");
		EngineHost.Step();
		new GameObject("Boot").AddComponent<GameBoot>();

		bool signedIn = EngineHost.RunUntil(() => NetworkCenter.hasInitialed, limit);
		EngineHost.RunFrames(90);
		Console.WriteLine(signedIn
			? "Signed in as user " + NetworkCenter.client.getUserID() + " with " + UserInformation.coins + " coins."
			: "Not signed in after " + limit + " frames: is the server stand-in running (see README)?");
		PlayerPrefs.Save();
		return signedIn ? 0 : 1;
	}
}
