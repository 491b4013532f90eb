/*
 * Receives hurdle detections by source object and answers collisions with a HurdleEvent.
 */
using UnityEngine;

public interface IHurdleHandler
{
	void OnHurdleDetection(GameObject source);
	RunAIHurdleMotor.HurdleEvent OnHurdleCollision();
}
