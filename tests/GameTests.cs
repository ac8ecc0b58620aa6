/*
 * Each test builds its scene through Scenes, then drives frames and input and asserts on sounds,
 * sizes, positions and what is still live. The scene list, Input, Time.time, Screen.width and the
 * game's statics are all static and shared between tests, so the tests run one at a time and the
 * constructor resets the touches and the width.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	Puzzle p;

	public GameTests() {
		Input.touches.Clear();
		Screen.width = 1280;
	}

	static bool Live(Component c) => GameObject.scene.Contains(c.gameObject);
	static Image Picture(Component c) => c.GetComponent<Image>();

	void Start() {
		p = PuzzleScene();
		MonoBehaviour.Frame();
	}

	[Fact]
	public void TitleFadesOnTapOrAfterThreeSecondsAndStaysAway() {
		// StartFlag is static and stays 1 after a tap, which makes a new title leave on its first
		// frame, as the end of this test checks.
		MainSet.StartFlag = 0;
		Title title = Menu();
		Input.mouseDown = true;
		MonoBehaviour.Frame();
		Assert.Equal((1, 0f), (MainSet.StartFlag, Picture(title).color.r));
		MonoBehaviour.Frame(20);
		Assert.Equal((0f, false), (Picture(title).color.a, Live(title)));
		MainSet.StartFlag = 0;
		title = Menu();
		System.IO.StringWriter log = new();
		System.Console.SetOut(log);
		// 148 frames of 0.02 s reach 2.96 s, just short of three seconds, so the title must still
		// be live; 25 more carry it past the limit and through its fade.
		MonoBehaviour.Frame(148);
		Assert.True(Live(title));
		MonoBehaviour.Frame(25);
		Assert.False(Live(title));
		Assert.Equal("start", log.ToString().Trim());
		title = Menu();
		MonoBehaviour.Frame();
		Assert.False(Live(title));
	}

	[Fact]
	public void MenuHandsTheUnlockGoodToTheStore() {
		Menu();
		MonoBehaviour.Frame();
		VirtualGood good = Assert.IsType<LifetimeVG>(SoomlaStore.goods[Payment.GameUnlock]);
		PurchaseWithMarket market = (PurchaseWithMarket)good.purchaseType;
		Assert.Equal((Payment.GameUnlock, 1.9), (market.productId, market.price));
	}

	[Fact]
	public void OneFingerPicksOnePieceThatGrowsAndFollows() {
		Start();
		PuzzleDrag piece = p.pieces[0], other = p.pieces[1];
		piece.OnBeginDrag(null);
		Assert.Equal("", GameSet.clicked);
		Input.touches.Add(new Touch());
		// With one touch down the first piece is picked, and the call on the other piece must play
		// nothing: a single "pick" is heard and the held piece becomes the last child, drawn on
		// top.
		piece.OnBeginDrag(null);
		other.OnBeginDrag(null);
		Assert.Equal("pick", Assert.Single(p.set.GetComponent<AudioSource>().played).name);
		Assert.Same(piece.transform, p.canvas.transform.children.Last());
		MonoBehaviour.Frame(16);
		// After 16 frames the held piece has grown to its 500x300 texture size, while the other
		// keeps 200x120.
		Assert.Equal(("500x300", "200x120"), (Size(piece), Size(other)));
		Input.touches[0] = new Touch { position = new Vector2(900, 600) };
		piece.OnDrag(null);
		other.OnDrag(null);
		Assert.Equal(("900, 600, 0", "450, 150, 0"), (At(piece), At(other)));
	}

	[Fact]
	public void MissedPieceSlidesHomeAndCanBePickedAgain() {
		Start();
		Drag(p.pieces[0], new Vector2(1100, 700));
		Assert.Equal("miss", p.Sound());
		MonoBehaviour.Frame(16);
		Assert.Equal(("200, 150, 0", "200x120"), (At(p.pieces[0]), Size(p.pieces[0])));
		Input.touches.Add(new Touch());
		p.pieces[0].OnBeginDrag(null);
		Assert.Equal("pick", p.Sound());
	}

	[Fact]
	public void PlacedPieceLeavesThirteenSparkles() {
		Start();
		Drag(p.pieces[0], p.shadows[0].transform.position);
		// Placing piece 1 leaves one of the two pieces still to place and 13 sparkle copies
		// parented to the canvas.
		Assert.Equal(("place", 1, 13), (p.Sound(), GameSet.clear, p.Sparkles().Length));
		Assert.False(Live(p.pieces[0]) || Live(p.shadows[0]));
	}

	[Fact]
	public void SparklesDriftGrowAndFadeAway() {
		Start();
		Drag(p.pieces[0], p.shadows[0].transform.position);
		Transform s = p.Sparkles()[0];
		MonoBehaviour.Frame();
		(string, float) start = (Size(s), Picture(s).color.a);
		MonoBehaviour.Frame(5);
		Assert.True(Size(s) != start.Item1 && Picture(s).color.a < start.Item2);
		Assert.Contains(p.Sparkles(), k => At(k) != At(p.shadows[0]));
		MonoBehaviour.Frame(64);
		Assert.Empty(p.Sparkles());
	}

	[Fact]
	public void ShadowsShowAtTextureSizeBehindThePieces() {
		Start();
		foreach(PuzzleShadow s in p.shadows){
			// Scenes adds piece, shadow, piece, shadow, so the shadows, at indexes 1 and 3, must
			// have been moved to the front, behind both pieces.
			Assert.InRange(p.canvas.transform.children.IndexOf(s.transform), 0, 1);
			Assert.Equal("500x300", Size(s));
		}
	}

	[Fact]
	public void LastPieceClearsThePuzzleAndStartsTheAnimal() {
		Start();
		Drag(p.pieces[0], p.shadows[0].transform.position);
		MouseDrag(640, 100);
		Assert.Equal("0, 2, -10", At(p.animal.camera));
		Drag(p.pieces[1], p.shadows[1].transform.position);
		Assert.Equal(("clear", 0, null, "Walk"), (p.Sound(), GameSet.clear, GameObject.FindGameObjectWithTag("LeftBar"), p.animal._Animation.playing));
		Assert.Single(p.animal.GetComponent<AudioSource>().played);
	}

	[Theory]
	[InlineData(1280, 540)]
	[InlineData(640, 270)]
	public void DragTurnsTheCameraAboutTheAnimal(int width, float pixels) {
		Screen.width = width;
		Start();
		p.animal.anim("Run");
		Assert.Equal("Run", p.animal._Animation.playing);
		MouseDrag(640, 640 - pixels);
		Assert.Equal("-10, 2, 0", At(p.animal.camera));
	}

	[Fact]
	public void ExitClicksAndLoadsTheMenu() {
		Start();
		p.exit.Exit();
		Assert.Equal(("click", "Menu"), (p.Sound(), Application.loadedLevelName));
	}
}
