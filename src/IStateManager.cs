/*
 * Enter and exit callbacks for the intro, play, outro, result and pause states.
 */
using UnityEngine;

public interface IStateManager
{
	void OnIntroStateEnter();
	void OnPlayStateEnter();
	void OnOutroStateEnter();
	void OnResultStateEnter();
	void OnPauseStateEnter();

	void OnIntroStateExit();
	void OnPlayStateExit();
	void OnOutroStateExit();
	void OnResultStateExit();
	void OnPauseStateExit();
}
