/*
 * Plays one computer seat's turn. It takes the hand of whichever CPU seat is to move, and does
 * nothing on the person's turn. It lays the first domino that fits, by selecting it and clicking
 * the first place made for it, as the person would. If nothing fits, it falls back to
 * RepositionAdd, the same call the draw button makes.
 */
using System.Collections;
using UnityEngine;
public class CPU : MonoBehaviour
{
	private Game gameScr;

	void Awake()
	{
		gameScr = GameObject.Find("Game").GetComponent<Game>();
	}

	public void PlayCPUMove()
	{
		ArrayList hand;
		switch (gameScr.playerTurn)
		{
			case Game.PlayerTurn.Player2:
				hand = gameScr.cpu2D;
				break;
			case Game.PlayerTurn.Player3:
				hand = gameScr.cpu3D;
				break;
			case Game.PlayerTurn.Player4:
				hand = gameScr.cpu4D;
				break;
			default:
				return;
		}

		foreach (string dn in hand)
		{
			PlayerDomino pd = GameObject.Find(dn).GetComponent<PlayerDomino>();
			if (pd.Fits())
			{
				// Lays it on the first place it fits, as the person's click does
				pd.Select();
				GameObject.FindGameObjectsWithTag("empty")[0].SendMessage("OnMouseDown");
				return;
			}
		}
		gameScr.RepositionAdd();
	}

	public void PassMove()
	{
		gameScr.PlayPass();
	}
}
