/// <summary>
/// Game-wide state that outlives a scene. CollisionScript's fade sets FadeProcess once the fade
/// has finished.
/// </summary>
public class GameManager {
	static GameManager instance;

	public static GameManager Instance {
		get {
			if (instance == null)
				instance = new GameManager ();
			return instance;
		}
	}

	public bool FadeProcess;
}
