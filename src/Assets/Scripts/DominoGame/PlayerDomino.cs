using UnityEngine;
public class PlayerDomino : MonoBehaviour
{
	public int no1, no2;
	public bool isCpu;

	private Game gameScr;

	void Awake()
	{
		gameScr = GameObject.Find("Game").GetComponent<Game>();
	}

	public void CreateNameAndNumbers(string dn, bool cpu, int player)
	{
		gameObject.name = dn;
		// Names are two single digits: "36" gives no1 3 and no2 6.
		no1 = int.Parse(dn[0].ToString());
		no2 = int.Parse(dn[1].ToString());
		isCpu = cpu;
	}

	public void MoveToPosition(Vector3 newPos)
	{
		transform.position = newPos;
	}

	// True when it can be laid: on an empty board, or at an end that shows one of its numbers
	public bool Fits()
	{
		return gameScr.noPlaced < 1 || no1 == gameScr.aNo1 || no1 == gameScr.aNo2 || no2 == gameScr.aNo1 || no2 == gameScr.aNo2;
	}

	public void Select()
	{
		gameScr.selected = gameObject;
		gameScr.pNo1 = no1;
		gameScr.pNo2 = no2;
		gameScr.CreatePossibleMoves();
	}

	void OnMouseDown()
	{
		// The CPU calls Select itself, so this check covers only the person's clicks.
		if (!isCpu && gameScr.playerTurn == Game.PlayerTurn.Player1 && !gameScr.gameOver && !gameScr.pause)
		{
			Select();
		}
	}
}
