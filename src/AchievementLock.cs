using UnityEngine;

/// <summary>
/// Shows an achievement item's "lock" child while the achievement is still locked.
/// </summary>
public class AchievementLock : MonoBehaviour {

	// AchievementManager sends false while the achievement is locked and true once it is unlocked.
	void enableLock(bool unlocked)
	{
		transform.FindChild("lock").gameObject.SetActiveRecursively(!unlocked);
	}
}
