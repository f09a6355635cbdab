// Stand-in for the FPS controller kit's player parts: the fields that the game's FPSPlayer and
// Zombie read and that the scenes set, and the screen fades. A plain stand-in for the kit.
using UnityEngine;

public class Ironsights : MonoBehaviour
{
	public enum zoomType
	{
		hold,
		toggle,
		both
	}

	public zoomType zoomMode = zoomType.both;
	public bool reloading;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
	public float inputX;
	public float inputY;
	public bool climbing;
	public bool lowerGunForClimb;
	public bool canRun = true;
	public float sprintStopTime;
	public float playerHeightMod;
	public bool cancelSprint;
	public bool holdingBreath;
	public bool drowning;
	public bool crouched;
}

public class CameraKick : MonoBehaviour
{
	public GameObject playerObj;
}

/// <summary>The pain overlay: shows, then goes after the fade's length.</summary>
public class PainFade : MonoBehaviour
{
	public void FadeIn(Color color, float fadeLength)
	{
		Destroy(gameObject, fadeLength);
	}
}

/// <summary>Fades in and removes itself, or fades out and then loads the current level again.</summary>
public class LevelLoadFade : MonoBehaviour
{
	float loadAt = -1;

	public void FadeAndLoadLevel(Color color, float fadeLength, bool fadeIn)
	{
		if (fadeIn)
			Destroy(gameObject, fadeLength);
		else
			loadAt = Time.time + fadeLength;
	}

	void Update()
	{
		if (loadAt >= 0 && Time.time >= loadAt)
		{
			loadAt = -1;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}

/// <summary>Removes its object after that long.</summary>
public class RemoveBody : MonoBehaviour
{
	public void StartTime(float time)
	{
		Destroy(gameObject, time);
	}
}
