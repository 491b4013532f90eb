/*
 * Race manager contract for starting a race and reacting to finish-line triggers.
 */
using UnityEngine;

public interface IRaceManager
{
	void OnFinishLineTrigger( GameObject other );
	void StartRace();
}
