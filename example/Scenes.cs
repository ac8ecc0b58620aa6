/*
 * Each builder first calls LoadLevel, which empties the shared scene list, then creates objects
 * with Make, which adds each one to it, and attaches the game's components. None of their Start
 * methods run until the next MonoBehaviour.Frame, so callers run a frame before reading game
 * state. Puzzle keeps the built objects so the tests and the example can reach them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: builds the scenes in code and feeds touches and mouse drags.
public static class Scenes {

	public class Puzzle {
		public GameObject canvas;
		public PuzzleDrag[] pieces = new PuzzleDrag[2];
		public PuzzleShadow[] shadows = new PuzzleShadow[2];
		public GameSet set;
		public AniMotion animal;
		public Button exit;
		public string Sound() => set.GetComponent<AudioSource>().played.LastOrDefault()?.name;
		/// <summary>
		/// Only children of the canvas count, so the template sparkle, which has no parent, never
		/// does.
		/// </summary>
		public Transform[] Sparkles() => canvas.transform.children.Where(c => c.GetComponent<SetEvent>() != null).ToArray();
	}

	static GameObject Make(string name, string tag = null, GameObject parent = null, Vector3 at = default) {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.SetParent(parent?.transform);
		g.transform.position = at;
		return g;
	}

	// A blank placeholder stands for the missing art.
	static void Picture(GameObject g, int width, int height) {
		g.AddComponent<Image>().mainTexture = new Texture { width = width, height = height };
	}

	public static Title Menu() {
		Application.LoadLevel("Menu");
		Make("MainSet").AddComponent<MainSet>();
		GameObject title = Make("Title", null, Make("Canvas", "Canvas"));
		Picture(title, 1280, 800);
		return title.AddComponent<Title>();
	}

	public static Puzzle PuzzleScene() {
		Application.LoadLevel("Puzzle");
		Puzzle p = new Puzzle { canvas = Make("Canvas", "Canvas") };
		Make("LeftBar", "LeftBar");
		GameObject sparkle = Make("Sparkle");
		sparkle.AddComponent<Image>();
		sparkle.AddComponent<SetEvent>();
		// Once it is out of the scene list, the template gets no Start or Update and is not found
		// by type or tag, yet each piece still holds it in all three setEvent fields.
		GameObject.scene.Remove(sparkle);
		for(int i = 0; i < 2; i ++){
			// Piece i sits at (200 + 250i, 150), so piece 0 is at (200, 150) and piece 1 at (450,
			// 150); the shadows land at (700, 500) and (1000, 500).
			GameObject piece = Make("Piece", "Puzzle" + (i+1), p.canvas, new Vector2(200 + 250*i, 150));
			Picture(piece, 500, 300);
			p.pieces[i] = piece.AddComponent<PuzzleDrag>();
			p.pieces[i].setEvent1 = p.pieces[i].setEvent2 = p.pieces[i].setEvent3 = sparkle;
			GameObject shadow = Make("Shadow", "Shadow" + (i+1), p.canvas, new Vector2(700 + 300*i, 500));
			Picture(shadow, 500, 300);
			p.shadows[i] = shadow.AddComponent<PuzzleShadow>();
		}
		GameObject set = Make("GameSet");
		set.AddComponent<AudioSource>();
		p.set = set.AddComponent<GameSet>();
		p.set.sounds = new[]{"click", "pick", "place", "miss", "clear"}.Select(n => new AudioClip { name = n }).ToArray();
		GameObject animal = Make("Animal");
		animal.AddComponent<AudioSource>();
		p.set.animal = p.animal = animal.AddComponent<AniMotion>();
		p.set.motion = "Walk";
		p.animal._Animation = animal.AddComponent<Animation>();
		p.animal.camera = Make("Camera", null, null, new Vector3(0, 2, -10)).transform;
		p.exit = Make("Exit").AddComponent<Button>();
		return p;
	}

	public static string At(Component c) {
		Vector3 v = c.transform.position;
		// Rounds each coordinate to a whole number and writes values that round to zero as 0,
		// never -0, so a rotated -0.0001 still prints 0.
		return string.Join(", ", new[]{v.x, v.y, v.z}.Select(f => f.ToString("0;-0;0")));
	}

	public static string Size(Component c) {
		Rect r = c.GetComponent<RectTransform>().rect;
		return r.width + "x" + r.height;
	}

	// A finger drag: touch, pick up, frames, move, drop.
	public static void Drag(PuzzleDrag piece, Vector2 to) {
		// The touch must exist before OnBeginDrag, since the tests expect a piece begun with no
		// touch down to stay unpicked.
		Input.touches.Add(new Touch { position = piece.transform.position });
		piece.OnBeginDrag(null);
		MonoBehaviour.Frame(16);
		Input.touches[0] = new Touch { position = to };
		piece.OnDrag(null);
		piece.OnDrop(null);
		Input.touches.Clear();
	}

	public static void MouseDrag(float fromX, float toX) {
		Input.mousePosition = new Vector3(fromX, 400, 0);
		// Frame clears mouseDown after the first frame, so the second frame sees only the held
		// button, now at the new x.
		Input.mouseDown = Input.mouseHeld = true;
		MonoBehaviour.Frame();
		Input.mousePosition = new Vector3(toX, 400, 0);
		MonoBehaviour.Frame();
		Input.mouseHeld = false;
	}
}
