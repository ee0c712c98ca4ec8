/*
 * Holds a paused one-second tween that eases the object to (0, 0, -10.15). Play restarts that
 * tween and sets the object to y -21.46735, so the object rises into place.
 */
using UnityEngine;

public class CameraFovTween : MonoBehaviour {
	
	Camera myCamera;
	
	Tween myFovTween;	
	
	bool IsAnimationg;
	
	public float myFov { set; get; }

	
	void Awake() 
	{
		myCamera = camera;
		
		myFovTween = Go.to(transform, 1f, new TweenConfig()
							.localPosition(new Vector3(0f, 0f, -10.15f))
							.setEaseType(EaseType.CubicOut)
							.setUpdateType(UpdateType.Update)
							.startPaused());
		
		// The tween is kept after it finishes so Play can restart it, and OnDestroy frees it.
		myFovTween.autoRemoveOnComplete = false;
	}
	
	void OnDestroy()
	{
		myFovTween.destroy();
	}
	
	public void Play()
	{
		myFovTween.restart(true);
		transform.localPosition = new Vector3(0f, -21.46735f, -10.15f);
		IsAnimationg = true;
	}

	void OnTweenComplete(AbstractTween aTween)
	{
		IsAnimationg = false;
		myCamera.fieldOfView = myFov;
		
		
	}
}
