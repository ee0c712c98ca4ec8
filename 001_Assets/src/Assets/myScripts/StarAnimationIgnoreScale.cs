/*
 * Pulses a star sprite on Play without regard to time scale. Its colour tweens to white over 0.3
 * seconds while Update copies the tweened value onto the sprite, its scale grows by half and
 * returns, and the particle system fires.
 */
using UnityEngine;

public class StarAnimationIgnoreScale : MonoBehaviour 
{
	public ParticleSystem myParticleSystem;
	
	bool isPlaying = false;
	
	UISprite mySprite;
	
	public Vector4 myColor { get; set; }
	
	void Awake()
	{
		mySprite = GetComponent<UISprite>();
	}
	
	void Update()
	{
		if (isPlaying)
		{
			mySprite.color = myColor;
		}
	}
	
	public void Play()
	{
		isPlaying = true;
		
		myColor = mySprite.color;
		
		Go.to(this, 0.3f, new TweenConfig().vector4Prop("myColor", Vector4.one)
										 .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
										 .onComplete(OnTweenComplete)
										 .setIterations(1, LoopType.RestartFromBeginning));
								
										 
		// The target comes from the current scale, so a 100 by 100 sprite pulses to 150 by 150 and
		// back over two ping-pong legs.
		Vector3 scale = new Vector3(mySprite.cachedTransform.localScale.x * 1.5f, mySprite.cachedTransform.localScale.y * 1.5f, 1f); 							
        Go.to(mySprite.cachedTransform, 0.3f, new TweenConfig().scale(scale)
								                           .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
										 .setIterations(2, LoopType.PingPong)
									 	.setEaseType(EaseType.ExpoOut));
		
		myParticleSystem.Play();
	}
	
	void OnTweenComplete(AbstractTween aTween)
	{
		isPlaying = false;
		mySprite.color = myColor;
	}
}
