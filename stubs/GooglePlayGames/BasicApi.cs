// Stand-in for the Google Play Games plugin's multiplayer and saved-game types, which src/ names and
// never uses: empty.
namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}

namespace GooglePlayGames.BasicApi.SavedGame {
	public interface ISavedGameClient {
	}
}
