/*
 * Chooses the Play Games client: a DummyClient inside the Unity editor, and an AndroidClient in
 * any built player.
 */
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames {
	// Factory for platform-specific clients.
	internal class PlayGamesClientFactory {
		internal static IPlayGamesClient GetPlatformPlayGamesClient() {
			if (Application.isEditor) {
				return new DummyClient();
			} else {
				return new AndroidClient();
			}
		}
	}
}
