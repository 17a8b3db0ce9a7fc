/*
 * Holds the round settings and the last winner across scene loads.
 */
using UnityEngine;
public class Setup : MonoBehaviour
{
	public int playerNo, dominoStartNo, lastRoundWinner;
	public string f2p, direction, gameType;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
