/// <summary>
/// Tells whether this is the build for the Amazon store, as Config sets it.
/// </summary>
public class Amazon {
	static public bool isItAmazon() { return Config.GetInstance().amazon; }
}
