/*
 * Holds an online match's id, game mode and player profile; alreadySaved starts false in both
 * constructors.
 */
using UnityEngine;

public class OnlineMatch
{
	public int matchId;
	public GameMode gameMode;
	public OnlineProfile player;
	public bool alreadySaved;

	public OnlineMatch()
	{
		
	}

	public OnlineMatch(int matchId, GameMode gameMode, OnlineProfile player)
	{
		this.matchId = matchId;
		this.gameMode = gameMode;
		this.player = player;
	}
}
