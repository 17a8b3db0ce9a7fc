/*
 * These xUnit tests drive the game through Play's scene builders and click path. Each seeds
 * Random, so a given seed always deals the same hands. Load stops before the game scene's first
 * frame, and Play adds that frame, in which the scene's Start runs. Every test begins with
 * Scenes.Start, which empties Host's static scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test runs the scenes that examples/Play builds, seeded, and clicks as Play passes clicks on.
public class GameTests
{
	// Up to the game scene, before its first frame; args as Play takes them
	static Game Load(int seed, string args)
	{
		// The seed is set before anything is built, so every run of a seed gives the same deal.
		UnityEngine.Random.InitState(seed);
		Scenes.Start(args.Split(' '));
		while (GameObject.Find("Game") == null)
		{
			Host.Frame();
		}
		return GameObject.Find("Game").GetComponent<Game>();
	}

	static Game Play(int seed, string args)
	{
		Game game = Load(seed, args);
		// This frame runs the scene's Start methods. A test that must change Setup first uses Load
		// instead.
		Host.Frame();
		return game;
	}

	static void Click(string name)
	{
		Scenes.Click(GameObject.Find(name));
	}

	static GameObject[] Empties()
	{
		return GameObject.FindGameObjectsWithTag("empty");
	}

	[Fact]
	public void LoadingScreenFadesTheLogoInOverFiveSecondsThenLoadsMainMenu()
	{
		Image logo = Scenes.Start("4 7 double cw draw".Split(' '));
		// This is set after Start, which sets 0.5, so each frame is one second. At 0.2 per frame
		// the alpha reaches 1 after five frames, and the sixth loads MainMenu and, through it,
		// Game.
		Time.deltaTime = 1;
		Host.Frame();
		Assert.Equal(0.2f, logo.color.a, 3);
		for (int i=0; i<4; i++)
		{
			Host.Frame();
		}
		Assert.Equal(1f, logo.color.a, 3);
		Assert.Null(GameObject.Find("Setup"));
		Host.Frame();
		Assert.Null(GameObject.Find("Logo"));
		Assert.NotNull(GameObject.Find("Setup"));
	}

	[Fact]
	public void AdsLoadAtStartTheGameHidesTheBannerAndAShownInterstitialIsReplaced()
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Scenes.Start("4 7 double cw draw".Split(' '));
		Host.Frame();
		// Nothing prints during Start, and both ads load on the first frame, interstitial first.
		Assert.Equal("Interstitial interstitial-id loaded\nBanner banner-id loaded\n", output.ToString());
		Load(0, "4 7 double cw draw");
		Assert.Contains("Banner banner-id hidden\n", output.ToString());
		output.GetStringBuilder().Clear();
		GoogleMobileAdsManager.Instance.ShowInterstitial();
		Assert.Equal("Interstitial interstitial-id shown\nInterstitial interstitial-id loaded\n", output.ToString());
	}

	[Theory]
	[InlineData(2, 0, 0, 5)]
	[InlineData(3, 5, 5, 0)]
	[InlineData(4, 5, 5, 5)]
	public void EachSeatIsDealtItsDominoesNoneTwice(int players, int seat2, int seat3, int seat4)
	{
		Game game = Play(0, players + " 5 winner cw block");
		// Two players use seats 1 and 4, three use seats 1 to 3, and four use all four seats.
		Assert.Equal(new[] {5, seat2, seat3, seat4}, new[] {game.playerD.Count, game.cpu2D.Count, game.cpu3D.Count, game.cpu4D.Count});
		string[] dealt = game.playerD.Cast<string>().Concat(game.cpu2D.Cast<string>()).Concat(game.cpu3D.Cast<string>()).Concat(game.cpu4D.Cast<string>()).ToArray();
		Assert.Equal(dealt.Length, dealt.Distinct().Count());
		Assert.Equal(28 - dealt.Length, game.CountFreeDominoes());
	}

	[Fact]
	public void TheHolderOfTheHighestDoublePlaysFirstAtOnce()
	{
		// Player3 holds 66: it lays a domino at once, and Player1 follows it clockwise
		Game game = Play(3, "4 7 double cw block");
		Assert.Contains("66", game.cpu3D.Cast<string>());
		Assert.Equal(6, game.cpu3D.Count);
		Assert.Equal(1, game.noPlaced);
		Assert.Equal(Game.PlayerTurn.Player1, game.playerTurn);
	}

	[Fact]
	public void ThePersonLaysADominoWhereItFitsAndTheCpuAnswers()
	{
		Game game = Play(0, "2 3 winner cw draw");
		Click("35");
		Scenes.Click(Assert.Single(Empties()));
		// Player4 has laid 05 on the 5; the person's hand closes up
		Assert.Equal(new object[] {"44", "36"}, game.playerD.ToArray());
		Assert.Equal(-0.7f, GameObject.Find("44").transform.position.x, 3);
		Assert.Equal(new[] {3, 0}, new[] {game.aNo1, game.aNo2});
		Click("36");
		GameObject place = Assert.Single(Empties());
		// The place for 36 goes at 35's left half (i = 0, with 35 at x 0). Neither domino is a
		// double, so x = 0 + (0*2 - 1) * (1 + 1) = -2.
		Assert.Equal(-2f, place.transform.position.x, 3);
		Scenes.Click(place);
		// 36 lies turned, its 3 joined to the 3 of 35
		GameObject laid = GameObject.FindGameObjectsWithTag("domino").Single(d => d.transform.position.x == -2);
		Assert.Equal("36", laid.GetComponent<Renderer>().material.mainTexture.name);
		// At i = 0 the half of 36 that meets 35 is pNo2 = 6, not 35's 3, so the place is turned to
		// y 180. Laying it then sets the halves to 6 and 3.
		Assert.Equal(180f, laid.transform.rotation.eulerAngles.y);
		Assert.Equal(Game.PlayerTurn.Player1, game.playerTurn);
	}

	[Theory]
	[InlineData(0, "draw", 2, 22, 2)]
	[InlineData(8, "draw", 7, 17, 2)]
	[InlineData(8, "block", 3, 22, 1)]
	public void ACpuLaysAFittingDominoElseDrawsOrPasses(int seed, string gameType, int hand, int free, int placed)
	{
		Game game = Play(seed, "2 3 winner cw " + gameType);
		Scenes.Click(GameObject.Find((string)game.playerD[0]));
		Scenes.Click(Empties()[0]);
		// With seed 0, Player4 lays one, leaving 3-1 = 2 in hand and 22 free. With seed 8 in a
		// draw game, nothing fits, so it draws five and lays one: 3+5-1 = 7 in hand and 22-5 = 17
		// free. With seed 8 in a block game, it passes.
		Assert.Equal(new[] {hand, free, placed}, new[] {game.cpu4D.Count, game.CountFreeDominoes(), game.noPlaced});
	}

	[Fact]
	public void ThePersonDrawsWhenNothingFits()
	{
		// Player4 answers 22 with 25; 01 and 16 fit neither 5 nor 2
		Game game = Play(11, "2 3 winner cw draw");
		Click("22");
		Scenes.Click(Empties()[0]);
		// While the boneyard has dominoes, the draw button stands in for pass.
		Assert.Null(GameObject.Find("PassButton"));
		Click("DrawButton");
		Assert.Equal(3, game.playerD.Count);
		Assert.Equal(13, game.CountFreeDominoes());
	}

	[Fact]
	public void ThePersonPassesWhenNothingFitsAndARoundThatAllPassedGoesToTheLowestHand()
	{
		// 55 is laid, Player4 passes, 04 and 14 fit no 5: 9 points against Player4's 16
		Game game = Play(8, "2 3 winner cw block");
		Click("55");
		Scenes.Click(Empties()[0]);
		Assert.Null(GameObject.Find("DrawButton"));
		Click("PassButton");
		// All seats have passed, so the lower hand wins: 04 and 14 make 0+4+1+4 = 9.
		Assert.True(game.gameOver);
		Assert.Equal("Player 1 wins", GameObject.Find("WinnerText").GetComponent<Text>().text);
		Assert.Equal("Player 1: 9  Player 4: 16  ", GameObject.Find("ScoresText").GetComponent<Text>().text);
	}

	[Theory]
	[InlineData("2 3 winner cw block", Game.PlayerTurn.Player4)]
	[InlineData("3 3 winner cw block", Game.PlayerTurn.Player3)]
	[InlineData("3 3 winner ccw block", Game.PlayerTurn.Player2)]
	[InlineData("4 7 winner cw draw", Game.PlayerTurn.Player3)]
	[InlineData("4 3 winner ccw block", Game.PlayerTurn.Player2)]
	public void TurnsGoRoundInTheDirectionSet(string args, Game.PlayerTurn last)
	{
		// On a board where no number fits, every seat passes in turn from the person's pass (in a draw game, once the boneyard is empty); the last one ends the round
		Game game = Play(0, args);
		// No pip equals -1, and noPlaced 1 stops Fits treating the board as empty, so nothing
		// fits. The frame lets UIControl show the pass button.
		game.noPlaced = 1;
		game.aNo1 = -1;
		game.aNo2 = -1;
		Host.Frame();
		Click("PassButton");
		Assert.True(game.gameOver);
		// With seat 1 at the bottom, 2 left, 4 top and 3 right, four seats pass 1, 2, 4, 3
		// clockwise and 1, 3, 4, 2 anticlockwise. Three seats pass 1, 2, 3 or 1, 3, 2.
		Assert.Equal(last, game.playerTurn);
	}

	[Fact]
	public void ASeatOutOfDominoesWinsAndTheCpuDominoesTurnFaceUp()
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Game game = Play(0, "3 1 winner cw block");
		Click((string)game.playerD[0]);
		Scenes.Click(Empties()[0]);
		Assert.Equal("Player 1 wins", GameObject.Find("WinnerText").GetComponent<Text>().text);
		Assert.StartsWith("Player 1: 0  Player 2: ", GameObject.Find("ScoresText").GetComponent<Text>().text);
		Assert.Equal(180f, GameObject.Find((string)game.cpu2D[0]).transform.rotation.eulerAngles.z);
		Assert.Equal(180f, GameObject.Find((string)game.cpu3D[0]).transform.rotation.eulerAngles.z);
		Assert.Contains("Interstitial interstitial-id shown", output.ToString());
	}

	[Fact]
	public void TheWinnerOfATwoPlayerRoundAtSeatFourPlaysFirstInTheNextRound()
	{
		Load(0, "2 1 winner cw block");
		// This is set before the first frame, so Start gives seat 4 the opening. Holding one
		// domino, seat 4 lays it and wins at once.
		GameObject.Find("Setup").GetComponent<Setup>().lastRoundWinner = 4;
		Host.Frame();
		Assert.Equal("Player 4 wins", GameObject.Find("WinnerText").GetComponent<Text>().text);
		Click("NextRoundButton");
		// Setup survives the reload, so seat 4 opens again, wins again and stays the last winner.
		Assert.Equal(1, GameObject.Find("Game").GetComponent<Game>().noPlaced);
		Assert.Equal(4, GameObject.Find("Setup").GetComponent<Setup>().lastRoundWinner);
	}

	[Fact]
	public void ClicksOnDominoesAndPlacesDoNothingWhilePaused()
	{
		Game game = Play(0, "2 3 winner cw block");
		Click("35");
		GameObject place = Assert.Single(Empties());
		Click("PauseButton");
		Scenes.Click(place);
		Click("44");
		Assert.Equal(new[] {0, 3, 5}, new[] {game.noPlaced, game.pNo1, game.pNo2});
		Click("PauseButton");
		Scenes.Click(place);
		Assert.NotEqual(0, game.noPlaced);
	}

	[Fact]
	public void ACpuDominoOrOneThatFitsNowhereShowsNoPlace()
	{
		Game game = Play(8, "2 3 winner cw block");
		// Any domino fits the empty board, but not a CPU's
		Click((string)game.cpu4D[0]);
		Assert.Empty(Empties());
		Click("55");
		Scenes.Click(Empties()[0]);
		// After 55 and Player4's pass, 04 has no 5 to join, so it gets no place.
		Click("04");
		Assert.Empty(Empties());
	}
}
