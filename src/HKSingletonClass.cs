/// <summary>
/// Progress kept for the whole run: the garden tutorial's next step.
/// </summary>
public class HKSingletonClass {

	private static HKSingletonClass instance;

	public int tutorialGardenPlayed = 0;

	public static HKSingletonClass GetInstance () {
		if (instance == null) {
			instance = new HKSingletonClass ();
		}
		return instance;
	}
}
