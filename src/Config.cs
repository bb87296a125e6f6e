/// <summary>
/// The build's settings: the app's id, the game server's base URL and the store it is built for.
/// </summary>
public class Config {
	private static Config instance = null;
	public string Bundle = "com.example.histoire";
	public string urlServer = "http://localhost/";
	public bool amazon = false;
	static public Config GetInstance() {
		if (instance == null) instance = new Config();
		return instance;
	}
}
