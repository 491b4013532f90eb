/*
 * Race UI updates for countdown, timer, ranking and activity warning, plus two UpdateResult
 * overloads.
 */
using UnityEngine;

public interface IRaceUIManager
{
	void UpdateCountdown( int a_timeRemaining );
	void UpdateResult( float a_newTime, int a_rank, bool a_isNewHighscore );
	void UpdateTimer( float a_timer );
	void UpdateRanking( int a_rank );
	void EnableActivityWarning( bool a_state );
	void UpdateResult();
}
