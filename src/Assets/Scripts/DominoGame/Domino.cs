using UnityEngine;
public class Domino : MonoBehaviour
{
	// On an empty place: the board half it joins, and its side of that domino (0 left, 1 right)
	public NumberPart joinPart;
	public int side;

	private Game gameScr;
	private NumberPart[] parts;		// left half, right half

	void Awake()
	{
		gameScr = GameObject.Find("Game").GetComponent<Game>();
		parts = gameObject.GetComponents<NumberPart>();
	}

	public void GetFreeNumbers()
	{
		// A joined half is disabled, so only open ends set aNo1 and aNo2; a disabled half leaves
		// the last value.
		if (!parts[0].isDisabled)
		{
			gameScr.aNo1 = parts[0].num;
		}
		if (!parts[1].isDisabled)
		{
			gameScr.aNo2 = parts[1].num;
		}
	}

	public void CreateEmpty()
	{
		bool isDouble = gameScr.pNo1 == gameScr.pNo2;
		for (int i=0; i<2; i++)
		{
			if (!parts[i].isDisabled && (gameScr.pNo1 == parts[i].num || gameScr.pNo2 == parts[i].num))
			{
				// A domino is 2 long and 1 wide; a double lies across the line
				Vector3 pos = transform.position;
				// The centres are half of each length apart: 1 for a plain domino, 0.5 for a
				// double across. From 35 at x 0, a plain domino goes to x -2 or 2.
				pos.x += (i*2 - 1) * ((parts[0].num == parts[1].num ? 0.5f : 1) + (isDouble ? 0.5f : 1));
				// Turned when the selected domino's half that meets this one is its second number
				bool turned = (i == 0 ? gameScr.pNo2 : gameScr.pNo1) != parts[i].num;
				Domino place = Instantiate(gameScr.emptyDomino, pos, Quaternion.Euler(new Vector3(0, isDouble ? 90 : (turned ? 180 : 0), 0))).GetComponent<Domino>();
				place.joinPart = parts[i];
				place.side = i;
			}
		}
	}

	void OnMouseDown()
	{
		if (gameObject.tag == "empty" && !gameScr.pause)
		{
			int dno = System.Array.IndexOf(gameScr.allDominoes, gameScr.selected.name);
			GameObject go = Instantiate(gameScr.dominoPrefab, transform.position, transform.rotation);
			go.GetComponent<Renderer>().material.mainTexture = gameScr.playTexture[dno];
			NumberPart[] halves = go.GetComponents<NumberPart>();
			bool turned = transform.rotation.eulerAngles.y == 180;
			halves[0].num = turned ? gameScr.pNo2 : gameScr.pNo1;
			halves[1].num = turned ? gameScr.pNo1 : gameScr.pNo2;
			if (joinPart != null)
			{
				joinPart.isDisabled = true;
				// Joined on the board domino's left, the new domino's right half closes, and the
				// other way round.
				halves[1 - side].isDisabled = true;
			}
			gameScr.noPlaced += 1;
			gameScr.DestroySelection();
		}
	}
}
