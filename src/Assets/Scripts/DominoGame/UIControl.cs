/*
 * Drives the game scene's buttons and score panel. Each frame it offers draw or pass only when the
 * person must move and nothing fits, and it forwards button clicks to Game. At a round's end it
 * fills the panel and records the winning seat in the kept Setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIControl : MonoBehaviour
{
	public GameObject scoresPanel, drawButton, passButton;
	public Text winnerText, scoresText;

	private Game gameScr;
	private Setup setScr;

	void Awake()
	{
		gameScr = GameObject.Find("Game").GetComponent<Game>();
		setScr = GameObject.Find("Setup").GetComponent<Setup>();
	}

	void Update()
	{
		bool noMove = gameScr.playerTurn == Game.PlayerTurn.Player1 && !gameScr.gameOver;
		foreach (string dn in gameScr.playerD)
		{
			if (GameObject.Find(dn).GetComponent<PlayerDomino>().Fits())
			{
				noMove = false;
			}
		}
		// Draw comes first. Pass shows only when drawing is not allowed, that is in a block game
		// or with an empty boneyard. Off the person's turn, both buttons are hidden.
		gameScr.showDrawButton = noMove && setScr.gameType == "draw" && gameScr.CountFreeDominoes() > 0;
		drawButton.SetActive(gameScr.showDrawButton);
		passButton.SetActive(noMove && !gameScr.showDrawButton);
	}

	// winner and the points are by column: in a two-player game the second column is seat 4
	public void ShowScoresPanel(int winner, int p1, int p2, int p3, int p4)
	{
		int[] seats = setScr.playerNo == 2 ? new int[] {1, 4} : new int[] {1, 2, 3, 4};
		int[] points = {p1, p2, p3, p4};
		// Columns map to seats: with two players column 2 is seat 4, so a winner of 2 records 4.
		setScr.lastRoundWinner = seats[winner - 1];
		winnerText.text = "Player " + setScr.lastRoundWinner + " wins";
		scoresText.text = "";
		for (int i=0; i<setScr.playerNo; i++)
		{
			scoresText.text += "Player " + seats[i] + ": " + points[i] + "  ";
		}
		scoresPanel.SetActive(true);
	}

	public void DrawDomino()
	{
		gameScr.RepositionAdd();
	}

	public void PassTurn()
	{
		gameScr.PlayPass();
	}

	public void NextRound()
	{
		SceneManager.LoadScene("Game");
	}

	public void PauseGame()
	{
		gameScr.pause = !gameScr.pause;
	}
}
