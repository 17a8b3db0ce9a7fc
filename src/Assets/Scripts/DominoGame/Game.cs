/*
 * Runs a domino round between the human and one to three CPU seats. Start reads the seat count and
 * hand size from Setup, deals each active seat random undealt tiles from a pool of 28, and picks
 * who opens. Hands are lists of domino names, and the scene objects are found by those names.
 * Every placement or pass clears the empty slots, refreshes the open numbers and tests whether the
 * round has ended. Play then passes to the next seat, asking CPU to move where needed, or the game
 * shows the interstitial and turns the CPU tiles over.
 */
using System.Collections;
using UnityEngine;
public class Game : MonoBehaviour
{
	/// <summary>
	/// Player1 is the human seat. With playerNo 2 only Player1 and Player4 are dealt, with 3
	/// Player1 to Player3 are dealt, and with 4 all seats are dealt.
	/// </summary>
	public enum PlayerTurn {Player1, Player2, Player3, Player4};

	public int playerNo, dominoStartNo;
	/// <summary>
	/// noPassed counts passes in a row. A placement sets it back to 0, and TestDraw treats the
	/// round as blocked once it equals playerNo.
	/// </summary>
	public int p1Score, p2Score, p3Score, p4Score, noPassed;
	public int round;
	/// <summary>
	/// While this is below 1, CreateMoves offers one slot at the origin instead of asking placed
	/// tiles for slots.
	/// </summary>
	public int noPlaced;

	public GameObject dominoPrefab, playerDomino, cpuDomino, emptyDomino;
	public Texture[] dominoTexture, playTexture;
	/// <summary>
	/// CreateMoves compares pNo1 with pNo2 to detect a double. DestroySelection and PlayPass reset
	/// all four values to -1.
	/// </summary>
	public int aNo1, aNo2, pNo1, pNo2;
	/// <summary>
	/// allDominoes and dominoTexture are read with the same random index, so entry i of each must
	/// describe the same tile. usedDominoes marks which of the 28 indices have been dealt.
	/// </summary>
	public string[] allDominoes;
	public bool[] usedDominoes;
	/// <summary>
	/// Each hand holds name strings. Scoring parses the first two characters of a name as digits,
	/// and GameObject.Find must locate the tile object by that name.
	/// </summary>
	public ArrayList playerD = new ArrayList();
	public ArrayList cpu2D = new ArrayList();
	public ArrayList cpu3D = new ArrayList();
	public ArrayList cpu4D = new ArrayList();

	public Transform P1DH, P2DH, P3DH, P4DH;
	/// <summary>
	/// Next free slot for each hand. Each Create...Domino places a tile here and then moves the
	/// slot 1.4 along that hand's axis.
	/// </summary>
	private Vector3 p1sp, p2sp, p3sp, p4sp;
	public int freeDominoes;

	/// <summary>
	/// The tile the current seat is placing. DestroySelection removes its name from the hand before
	/// destroying it.
	/// </summary>
	public GameObject selected;
	public PlayerTurn playerTurn;
	public int toLeft, toRight;

	public bool showDrawButton;
	public bool pause, gameOver;

	private CPU cpuScr;
	private Setup setScr;
	private UIControl uiScr;

	/// <summary>
	/// GoogleMobileAdsManager.Instance must already be set by its Awake when this object is
	/// enabled.
	/// </summary>
	void OnEnable()
	{
		GoogleMobileAdsManager.Instance.CloseBanner();
	}

	// Use this for initialization
	void Start()
	{
		// Objects named "CPU", "Setup" and "CanvasGame" must exist, otherwise GetComponent is
		// called on a null result and throws.
		cpuScr = GameObject.Find("CPU").GetComponent<CPU>();
		setScr = GameObject.Find("Setup").GetComponent<Setup>();
		uiScr = GameObject.Find("CanvasGame").GetComponent<UIControl>();
		playerNo = setScr.playerNo;
		dominoStartNo = setScr.dominoStartNo;

		RoundSetup(dominoStartNo);
	}
	
	// Update is called once per frame
	void Update()
	{
		GetANumbers();
	}

	void RoundSetup(int dno)
	{
		// Position Setup
		p1sp = P1DH.position;
		p2sp = P2DH.position;
		p3sp = P3DH.position;
		p4sp = P4DH.position;

		// Moves the first slot back by half the row's length so the row is centred on its holder.
		// For example, with 7 tiles (6 × -1.4)/2 = -4.2, so slots run from -4.2 to +4.2 at 1.4
		// spacing. The human and Player4 rows run along x, and Player2 and Player3 rows along z.
		float newx = ((dno-1) * -1.4f)/2;
		p1sp.x += newx;
		float newz = ((dno-1) * -1.4f)/2;
		p2sp.z += newz;
		p3sp.z += newz;
		p4sp.x += newx;

		// The human hand is always dealt. The other hands are dealt only when playerNo includes
		// that seat.
		for (int i=0; i<dno; i++)
		{
			CreatePlayerDomino(p1sp);
		}
		if (playerNo == 3 || playerNo == 4)
		{
			for (int i=0; i<dno; i++)
			{
				CreatePlayer2Domino(p2sp);
			}
		}
		if (playerNo == 3 || playerNo == 4)
		{
			for (int i=0; i<dno; i++)
			{
				CreatePlayer3Domino(p3sp);
			}
		}
		if (playerNo == 2 || playerNo == 4)
		{
			for (int i=0; i<dno; i++)
			{
				CreatePlayer4Domino(p4sp);
			}
		}

		// Select Player to go first
		SelectFirstToPlay();
	}

	public void CreatePlayerDomino(Vector3 newPos)
	{
		// Human tiles are turned 270 degrees about y. CPU tiles get a 180-degree x rotation, which
		// FlipDominoes counters at round end with a 180-degree turn about local z.
		GameObject go = Instantiate(playerDomino, newPos, Quaternion.Euler(new Vector3(0,270,0)));
		// One index selects the texture, the name and the hand entry together, so all three
		// describe the same tile.
		int rdno = GetNewFreeDomino();
		go.GetComponent<Renderer>().material.mainTexture = dominoTexture[rdno];
		go.GetComponent<Renderer>().material.color = new Color(0.6f, 0.6f, 0.6f);
		// false marks a human tile and 1 is its seat number. The CPU variants pass true with seats
		// 2 to 4.
		go.GetComponent<PlayerDomino>().CreateNameAndNumbers(allDominoes[rdno], false, 1);
		playerD.Add(allDominoes[rdno]);
		p1sp.x += 1.4f;
	}

	void CreatePlayer2Domino(Vector3 newPos)
	{
		GameObject go = Instantiate(cpuDomino, newPos, Quaternion.Euler(new Vector3(180,0,0)));
		int rdno = GetNewFreeDomino();
		go.GetComponent<Renderer>().material.mainTexture = dominoTexture[rdno];
		go.GetComponent<Renderer>().material.color = new Color(0.6f, 0.6f, 0.6f);
		go.GetComponent<PlayerDomino>().CreateNameAndNumbers(allDominoes[rdno], true, 2);
		cpu2D.Add(allDominoes[rdno]);
		p2sp.z += 1.4f;
	}

	void CreatePlayer3Domino(Vector3 newPos)
	{
		GameObject go = Instantiate(cpuDomino, newPos, Quaternion.Euler(new Vector3(180,0,0)));
		int rdno = GetNewFreeDomino();
		go.GetComponent<Renderer>().material.mainTexture = dominoTexture[rdno];
		go.GetComponent<Renderer>().material.color = new Color(0.6f, 0.6f, 0.6f);
		go.GetComponent<PlayerDomino>().CreateNameAndNumbers(allDominoes[rdno], true, 3);
		cpu3D.Add(allDominoes[rdno]);
		p3sp.z += 1.4f;
	}

	void CreatePlayer4Domino(Vector3 newPos)
	{
		GameObject go = Instantiate(cpuDomino, newPos, Quaternion.Euler(new Vector3(180,270,0)));
		int rdno = GetNewFreeDomino();
		go.GetComponent<Renderer>().material.mainTexture = dominoTexture[rdno];
		go.GetComponent<Renderer>().material.color = new Color(0.6f, 0.6f, 0.6f);
		go.GetComponent<PlayerDomino>().CreateNameAndNumbers(allDominoes[rdno], true, 4);
		cpu4D.Add(allDominoes[rdno]);
		p4sp.x += 1.4f;
	}

	void SelectFirstToPlay()
	{
		// When Setup's f2p is "winner", the previous round's winner opens. Values 0 and 1 both
		// give the human the first move. Any value outside 0 to 4 leaves playerTurn unchanged, and
		// the highest-double rule is skipped.
		if (setScr.f2p == "winner")
		{
			switch(setScr.lastRoundWinner)
			{
				case 0:
					playerTurn = PlayerTurn.Player1;
					break;
				case 1:
					playerTurn = PlayerTurn.Player1;
					break;
				case 2:
					playerTurn = PlayerTurn.Player2;
					// A CPU seat that opens is started at once with PlayCPUMove. The human case
					// only sets the turn.
					cpuScr.PlayCPUMove();
					break;
				case 3:
					playerTurn = PlayerTurn.Player3;
					cpuScr.PlayCPUMove();
					break;
				case 4:
					playerTurn = PlayerTurn.Player4;
					cpuScr.PlayCPUMove();
					break;
			}
			return;
		}
		SelectWithHighestDouble();
	}

	void SelectWithHighestDouble()
	{
		// rpt defaults to the human. ph starts at 0, so a double blank (0+0) never counts, and the
		// human opens when no seat holds a higher double.
		int rpt = 1;
		int ph = 0;

		for (int i=0; i<playerD.Count; i++)
		{
			string dn = (string)playerD[i];
			int n1 = GameObject.Find(dn).GetComponent<PlayerDomino>().no1;
			int n2 = GameObject.Find(dn).GetComponent<PlayerDomino>().no2;
			if (n1 == n2)
			{
				int dt = n1 + n2;
				// Because the test is a strict >, a tie keeps the seat scanned first, in the order
				// human, 2, 3, 4. For example, if the human holds 5-5 and seat 3 holds 6-6, ph
				// becomes 10, then 12, and rpt ends at 3.
				if (dt > ph)
				{
					ph = dt;
					rpt = 1;
				}
			}
		}

		if (playerNo == 3 || playerNo == 4)
		{
			for (int i=0; i<cpu2D.Count; i++)
			{
				string dn = (string)cpu2D[i];
				int n1 = GameObject.Find(dn).GetComponent<PlayerDomino>().no1;
				int n2 = GameObject.Find(dn).GetComponent<PlayerDomino>().no2;
				if (n1 == n2)
				{
					int dt = n1 + n2;
					if (dt > ph)
					{
						ph = dt;
						rpt = 2;
					}
				}
			}
		}
		if (playerNo == 3 || playerNo == 4)
		{
			for (int i=0; i<cpu3D.Count; i++)
			{
				string dn = (string)cpu3D[i];
				int n1 = GameObject.Find(dn).GetComponent<PlayerDomino>().no1;
				int n2 = GameObject.Find(dn).GetComponent<PlayerDomino>().no2;
				if (n1 == n2)
				{
					int dt = n1 + n2;
					if (dt > ph)
					{
						ph = dt;
						rpt = 3;
					}
				}
			}
		}
		if (playerNo == 2 || playerNo == 4)
		{
			for (int i=0; i<cpu4D.Count; i++)
			{
				string dn = (string)cpu4D[i];
				int n1 = GameObject.Find(dn).GetComponent<PlayerDomino>().no1;
				int n2 = GameObject.Find(dn).GetComponent<PlayerDomino>().no2;
				if (n1 == n2)
				{
					int dt = n1 + n2;
					if (dt > ph)
					{
						ph = dt;
						rpt = 4;
					}
				}
			}
		}

		switch(rpt)
		{
			case 1:
				playerTurn = PlayerTurn.Player1;
				break;
			case 2:
				playerTurn = PlayerTurn.Player2;
				cpuScr.PlayCPUMove();
				break;
			case 3:
				playerTurn = PlayerTurn.Player3;
				cpuScr.PlayCPUMove();
				break;
			case 4:
				playerTurn = PlayerTurn.Player4;
				cpuScr.PlayCPUMove();
				break;
		}
	}

	private int GetNewFreeDomino()
	{
		// With int bounds, Random.Range excludes 28, so indices run from 0 to 27. A used index
		// triggers a recursive retry until an unused one turns up, so at least one index must
		// still be free when this is called.
		int dno = UnityEngine.Random.Range(0,28);
		if (!usedDominoes[dno])
		{
			usedDominoes[dno] = true;
			return dno;
		}
		else
		{
			dno = GetNewFreeDomino();
			return dno;
		}
	}

	public void CreatePossibleMoves()
	{
		// Old empty slots are removed first, so only the options for the current selection remain.
		ClearMoves();
		CreateMoves();
	}

	void CreateMoves()
	{
		// For the first tile of the round there is one slot at the origin, turned 90 degrees about
		// y when the selection is a double.
		if (noPlaced < 1)
		{
			if (pNo1 == pNo2)
			{
				Instantiate(emptyDomino, new Vector3 (0, 0, 0), Quaternion.Euler(new Vector3(0,90,0)));
			}
			else
			{
				Instantiate(emptyDomino, new Vector3 (0, 0, 0), Quaternion.Euler(new Vector3(0,0,0)));
			}
		}
		else
		{
			// Once tiles are on the table, each one creates its own empty slots.
			GameObject[] gos = GameObject.FindGameObjectsWithTag("domino");
			foreach(GameObject go in gos)
			{
				go.GetComponent<Domino>().CreateEmpty();
			}
		}
	}

	public void ClearMoves()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("empty");
		if (go.Length > 0)
		{
			foreach(GameObject g in go)
			{
				// DestroyImmediate removes the object straight away, whereas Destroy waits until
				// the end of the frame. Tag searches later in the same frame therefore no longer
				// return these objects.
				DestroyImmediate(g);
			}
		}
	}

	public void DestroySelection()
	{
		// This must run before selected is destroyed, because it reads selected.name.
		RemoveFromBoard();
		DestroyImmediate(selected);
		pNo1 = -1;
		pNo2 = -1;
		aNo1 = -1;
		aNo2 = -1;
		// A placement ends any run of passes.
		noPassed = 0;

		ClearMoves();
		GetANumbers();
		RepositionRemove();
		// The round is tested before the turn moves, so a finished round never hands play to the
		// next seat.
		TestWinner();
		if (!gameOver)
		{
			ChangeTurn();
		}
		else
		{
			// The interstitial is shown only if it has loaded, and then the CPU tiles are turned
			// over.
			GoogleMobileAdsManager.Instance.ShowInterstitial();
			FlipDominoes();
		}
	}

	public void PlayPass()
	{
		pNo1 = -1;
		pNo2 = -1;
		aNo1 = -1;
		aNo2 = -1;
		// Once playerNo passes happen in a row, TestWinner scores the round as blocked.
		noPassed += 1;
		ClearMoves();
		GetANumbers();
		TestWinner();
		if (!gameOver)
		{
			ChangeTurn();
		}
		else
		{
			GoogleMobileAdsManager.Instance.ShowInterstitial();
			FlipDominoes();
		}
	}

	private void RemoveFromBoard()
	{
		// Removes the entry that equals the selected object's name from the current seat's hand.
		string dno = selected.name;
		switch(playerTurn)
		{
			case PlayerTurn.Player1:
			for (int i=0; i<playerD.Count; i++)
				{
					string dno2 = (string)playerD[i];
					if (dno2 == dno)
					{
						playerD.RemoveAt(i);
					}
				}
				break;
			case PlayerTurn.Player2:
				for (int i=0; i<cpu2D.Count; i++)
				{
					string dno2 = (string)cpu2D[i];
					if (dno2 == dno)
					{
						cpu2D.RemoveAt(i);
					}
				}
				break;
			case PlayerTurn.Player3:
				for (int i=0; i<cpu3D.Count; i++)
				{
					string dno2 = (string)cpu3D[i];
					if (dno2 == dno)
					{
						cpu3D.RemoveAt(i);
					}
				}
				break;
			case PlayerTurn.Player4:
				for (int i=0; i<cpu4D.Count; i++)
				{
					string dno2 = (string)cpu4D[i];
					if (dno2 == dno)
					{
						cpu4D.RemoveAt(i);
					}
				}
				break;
		}
	}

	public void GetANumbers()
	{
		// Asks every placed tile to recompute its open numbers. Update also calls this every
		// frame.
		GameObject[] go = GameObject.FindGameObjectsWithTag("domino");
		foreach(GameObject g in go)
		{
			g.GetComponent<Domino>().GetFreeNumbers();
		}
	}

	public void ChangeTurn()
	{
		// The next seat depends on the seat count and Setup's direction. With "cw", four seats go
		// 1→2→4→3→1 and three seats go 1→2→3→1. Any other value runs in the reverse order. With
		// two seats, play alternates between 1 and 4.
		switch(playerTurn)
		{
			case PlayerTurn.Player1:
				switch (playerNo)
				{
					case 1:
						break;
					case 2:
						playerTurn = PlayerTurn.Player4;
						cpuScr.PlayCPUMove();
						break;
					case 3:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player2;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player3;
							cpuScr.PlayCPUMove();
						}
						break;
					case 4:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player2;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player3;
							cpuScr.PlayCPUMove();
						}
						break;
				}
				break;
			case PlayerTurn.Player2:
				switch (playerNo)
				{
					case 3:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player3;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player1;
							cpuScr.PlayCPUMove();
						}
						break;
					case 4:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player4;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player1;
							cpuScr.PlayCPUMove();
						}
						break;
				}
				break;
			case PlayerTurn.Player3:
				switch (playerNo)
				{
					case 3:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player1;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player2;
							cpuScr.PlayCPUMove();
						}
						break;
					case 4:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player1;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player4;
							cpuScr.PlayCPUMove();
						}
						break;
				}
				break;
			case PlayerTurn.Player4:
				switch (playerNo)
				{
					case 2:
						playerTurn = PlayerTurn.Player1;
						break;
					case 3:
						playerTurn = PlayerTurn.Player3;
						cpuScr.PlayCPUMove();
						break;
					case 4:
						if (setScr.direction == "cw")
						{
							playerTurn = PlayerTurn.Player3;
							cpuScr.PlayCPUMove();
						}
						else
						{
							playerTurn = PlayerTurn.Player2;
							cpuScr.PlayCPUMove();
						}
						break;
				}
				break;
		}
	}

	public void RepositionAdd()
	{
		// Counts the undealt indices. A CPU seat draws only when this is above 0 and Setup's
		// gameType is "draw"; otherwise it passes.
		int fd = CountFreeDominoes();
		switch(playerTurn)
		{
			case PlayerTurn.Player1:
				// The human branch draws without checking fd or gameType. The new tile goes to
				// p1sp, the slot just past the last tile, and the hand is then re-centred.
				CreatePlayerDomino(p1sp);
				RepositionRemove();
				break;
			case PlayerTurn.Player2:
				if (fd > 0 && setScr.gameType == "draw")
				{
					CreatePlayer2Domino(p2sp);
					RepositionRemove();
					// After drawing, the CPU is asked to try a move again with its larger hand.
					cpuScr.PlayCPUMove();
				}
				else
				{
					cpuScr.PassMove();
				}
				break;
			case PlayerTurn.Player3:
				if (fd > 0 && setScr.gameType == "draw")
				{
					CreatePlayer3Domino(p3sp);
					RepositionRemove();
					cpuScr.PlayCPUMove();
				}
				else
				{
					cpuScr.PassMove();
				}
				break;
			case PlayerTurn.Player4:
				if (fd > 0 && setScr.gameType == "draw")
				{
					CreatePlayer4Domino(p4sp);
					RepositionRemove();
					cpuScr.PlayCPUMove();
				}
				else
				{
					cpuScr.PassMove();
				}
				break;
		}
	}

	/// <summary>
	/// Re-centres the current seat's hand around 0 on its axis, not around the holder's position
	/// used when dealing. For example, with 3 tiles the start is (2 × -1.4)/2 = -1.4, and tiles go
	/// to -1.4, 0 and 1.4. The slot then ends at 2.8, where the next draw is placed.
	/// </summary>
	public void RepositionRemove()
	{
		switch (playerTurn)
		{
			case PlayerTurn.Player1:
				int hc = playerD.Count;
				if (hc > 1)
				{
					float newx = ((hc-1) * -1.4f)/2;
					p1sp.x = newx;
					for (int i=0; i<hc; i++)
					{
						Vector3 newPos = p1sp;
						string dno = (string)playerD[i];
						GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
						p1sp.x += 1.4f;
					}
				}
				else if (hc == 1)
				{
					// A single tile is moved to 0, and the stored slot is left unchanged.
					Vector3 newPos = p1sp;
					newPos.x = 0;
					string dno = (string)playerD[0];
					GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
				}
				break;
			case PlayerTurn.Player2:
				int hc2 = cpu2D.Count;
				if (hc2 > 1)
				{
					float newz = ((hc2-1) * -1.4f)/2;
					p2sp.z = newz;
					for (int i=0; i<hc2; i++)
					{
						Vector3 newPos = p2sp;
						string dno = (string)cpu2D[i];
						GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
						p2sp.z += 1.4f;
					}
				}
				else if (hc2 == 1)
				{
					Vector3 newPos = p2sp;
					newPos.z = 0;
					string dno = (string)cpu2D[0];
					GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
				}
				break;
			case PlayerTurn.Player3:
				int hc3 = cpu3D.Count;
				if (hc3 > 1)
				{
					float newz = ((hc3-1) * -1.4f)/2;
					p3sp.z = newz;
					for (int i=0; i<hc3; i++)
					{
						Vector3 newPos = p3sp;
						string dno = (string)cpu3D[i];
						GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
						p3sp.z += 1.4f;
					}
				}
				else if (hc3 == 1)
				{
					Vector3 newPos = p3sp;
					newPos.z = 0;
					string dno = (string)cpu3D[0];
					GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
				}
				break;
			case PlayerTurn.Player4:
				int hc4 = cpu4D.Count;
				if (hc4 > 1)
				{
					float newx = ((hc4-1) * -1.4f)/2;
					p4sp.x = newx;
					for (int i=0; i<hc4; i++)
					{
						Vector3  newPos = p4sp;
						string dno = (string)cpu4D[i];
						GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
						p4sp.x += 1.4f;
					}
				}
				else if (hc4 == 1)
				{
					Vector3 newPos = p4sp;
					newPos.x = 0;
					string dno = (string)cpu4D[0];
					GameObject.Find(dno).GetComponent<PlayerDomino>().MoveToPosition(newPos);
				}
				break;
		}
	}

	/// <summary>
	/// A blocked round scores every hand, and the seat with the lowest pip total wins.
	/// </summary>
	void TestWinner()
	{
		bool draw = TestDraw();
		if (draw)
		{
			gameOver = true;

			int p1ls = GetPlayerHandScore(playerD);		// local score
			int c2ls = GetPlayerHandScore(cpu2D);
			int c3ls = GetPlayerHandScore(cpu3D);
			int c4ls = GetPlayerHandScore(cpu4D);

			int rw = 0;
			switch (playerNo)
			{
				case 2:
					// With two seats a tie goes to 2, which stands for the Player4 hand. For
					// example, with 9 against 9, 9 < 9 fails and rw = 2.
					if (p1ls < c4ls)
					{
						rw = 1;
					}
					else
					{
						rw = 2;
					}
					uiScr.ShowScoresPanel(rw, p1ls, c4ls, 0, 0);
					break;
				case 3:
					if (p1ls < c2ls && p1ls < c3ls)
					{
						rw = 1;
					}
					else if (c2ls < p1ls && c2ls < c3ls)
					{
						rw = 2;
					}
					else if (c3ls < p1ls && c3ls < c2ls)
					{
						rw = 3;
					}
					else
					{
						rw = 1;
					}
					uiScr.ShowScoresPanel(rw, p1ls, c2ls, c3ls, 0);
					break;
				case 4:
					// A seat wins only with a strictly lowest total. Totals of 5, 5, 8 and 9 match
					// no branch, so rw falls back to 1.
					if (c4ls < p1ls && c4ls < c2ls && c4ls < c3ls)
					{
						rw = 4;
					}
					else if (c3ls < p1ls && c3ls < c2ls && c3ls < c4ls)
					{
						rw = 3;
					}
					else if (c2ls < p1ls && c2ls < c3ls && c2ls < c4ls)
					{
						rw = 2;
					}
					else if (p1ls < c2ls && p1ls < c3ls && p1ls < c4ls)
					{
						rw = 1;
					}
					else
					{
						rw = 1;
					}
					uiScr.ShowScoresPanel(rw, p1ls, c2ls, c3ls, c4ls);
					break;
			}
		}
		else
		{
			// If the round is not blocked, a seat with an empty hand ends it. That seat's number
			// is passed as the winner together with every hand's total.
			int playerTest = TestNoDominoesLeft();
			if (playerTest > 0)
			{
				gameOver = true;
				int p1s = GetPlayerHandScore(playerD);
				int c2s = GetPlayerHandScore(cpu2D);
				int c3s = GetPlayerHandScore(cpu3D);
				int c4s = GetPlayerHandScore(cpu4D);

				switch (playerNo)
				{
					case 2:
					// With two seats the opponent's tiles are in cpu4D, but they fill the second
					// score slot.
					uiScr.ShowScoresPanel(playerTest, p1s, c4s, 0, 0);
						break;
					case 3:
					uiScr.ShowScoresPanel(playerTest, p1s, c2s, c3s, 0);
						break;
					case 4:
					uiScr.ShowScoresPanel(playerTest, p1s, c2s, c3s, c4s);
						break;
				}
			}
		}
	}

	bool TestDraw()
	{
		bool draw = false;
		// For example, 3 passes in a row with 3 seats makes the round blocked.
		if (noPassed == playerNo)
		{
			draw = true;
		}
		return draw;
	}

	int TestNoDominoesLeft()
	{
		// Later checks overwrite earlier ones, so when several hands are empty the highest seat
		// number wins. A result of 0 means no hand is empty. With two seats an empty cpu4D reports
		// 2.
		int player = 0;
		switch (playerNo)
		{
			case 2:
				if (playerD.Count == 0)
				{
					player = 1;
				}
				if (cpu4D.Count == 0)
				{
					player = 2;
				}
				break;
			case 3:
				if (playerD.Count == 0)
				{
					player = 1;
				}
				if (cpu2D.Count == 0)
				{
					player = 2;
				}
				if (cpu3D.Count == 0)
				{
					player = 3;
				}
				break;
			case 4:
				if (playerD.Count == 0)
				{
					player = 1;
				}
				if (cpu2D.Count == 0)
				{
					player = 2;
				}
				if (cpu3D.Count == 0)
				{
					player = 3;
				}
				if (cpu4D.Count == 0)
				{
					player = 4;
				}
				break;
		}

		return player;
	}

	void FlipDominoes()
	{
		// Turns each remaining CPU tile 180 degrees about its own z axis.
		if (cpu2D.Count > 0)
		{
			for (int i=0; i<cpu2D.Count; i++)
			{
				string nm = (string)cpu2D[i];
				GameObject.Find(nm).transform.Rotate(0,0,180,Space.Self);
			}
		}
		if (cpu3D.Count > 0)
		{
			for (int i=0; i<cpu3D.Count; i++)
			{
				string nm = (string)cpu3D[i];
				GameObject.Find(nm).transform.Rotate(0,0,180,Space.Self);
			}
		}
		if (cpu4D.Count > 0)
		{
			for (int i=0; i<cpu4D.Count; i++)
			{
				string nm = (string)cpu4D[i];
				GameObject.Find(nm).transform.Rotate(0,0,180,Space.Self);
			}
		}
	}

	/// <summary>
	/// Adds the first two characters of each name as digits. For example, a name starting with "36"
	/// adds 3 + 6 = 9. int.Parse throws if either character is not a digit, and an empty list
	/// scores 0.
	/// </summary>
	int GetPlayerHandScore(ArrayList al)
	{
		int pts = 0;
		if (al.Count > 0)
		{
			for (int i=0; i<al.Count; i++)
			{
				string nm = (string)al[i];
				string pt = nm[0].ToString();
				pts = pts + int.Parse(pt);
				pt = nm[1].ToString();
				pts = pts + int.Parse(pt);
			}
		}
		return pts;
	}

	/// <summary>
	/// Counts the indices still false in usedDominoes, which are the tiles left to draw.
	/// </summary>
	public int CountFreeDominoes()
	{
		int ret = 0;
		foreach (bool b in usedDominoes)
		{
			if (!b)
			{
				ret += 1;
			}
		}
		return ret;
	}
}
