/*
 * Turns one UI image into a draggable puzzle piece that is matched to a shadow object. A
 * single-touch drag claims the shared GameSet.clicked slot, and the piece grows while it follows
 * the pointer. On drop, CheckPuzzle either places the piece, counting down GameSet.clear and
 * spawning an effect burst, or sets a slide back to the start. Update runs the grow and return
 * animations one step per frame, and the anime field chooses which.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PuzzleDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler {

	private bool firstClick;
	/// <summary>
	/// 0 is idle, 1 grows toward native size, and 2 shrinks and slides back to the start; a drag
	/// can begin only at 0.
	/// </summary>
	private int anime;
	private bool moveFlag, sizeFlag;
	private int mCount;
	private float animeDelay;
	private GameObject shadow;

	private int marginX, marginY;
	private int gapWidth, gapHeight;
	private int begWidth, begHeight;
	private float begX, begY;
	private float putX, putY;
	private bool state;

	private bool init;

	private GameObject canvas;
	public GameObject setEvent1;
	public GameObject setEvent2;
	public GameObject setEvent3;

	
	// Use this for initialization
	public void Start(){
		init = true;
		canvas =  GameObject.FindGameObjectWithTag("Canvas");
		state = false;
		anime = 0;
		moveFlag = false;
		sizeFlag = false;
		mCount = 0;
		marginX = Screen.width/17;
		marginY = Screen.height/17;

		// A tag such as Puzzle3 maps to Shadow3, which pairs each piece with its own target.
		shadow = GameObject.FindGameObjectWithTag(tag.Replace("Puzzle", "Shadow"));
		int photoWidth = GetComponent<UnityEngine.UI.Image>().mainTexture.width;
		int photoHeight = GetComponent<UnityEngine.UI.Image>().mainTexture.height;
		if(photoWidth >= photoHeight){
			GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200*photoHeight/photoWidth);
			// The long side is shown at 200 with the aspect kept, and the gaps split the growth
			// into 15 steps: a 600x400 texture shows as 200x133, with gaps of 26 and 17.
			gapWidth = (photoWidth-200)/15;
			gapHeight = (photoHeight-(200*photoHeight/photoWidth))/15;
		}
		else{
			GetComponent<RectTransform>().sizeDelta = new Vector2(200*photoWidth/photoHeight, 200);
			gapWidth = (photoWidth-(200*photoWidth/photoHeight))/15;
			gapHeight = (photoHeight-200)/15;
		}

		begWidth = (int)GetComponent<RectTransform>().rect.width;
		begHeight = (int)GetComponent<RectTransform>().rect.height;
		begX = transform.position.x;
		begY = transform.position.y;
	}
	
	// Update is called once per frame
	public void Update(){
		if(init == false){
			Start();
		}

		if(anime == 1){
			int photoWidth = GetComponent<UnityEngine.UI.Image>().mainTexture.width;
			int photoHeight = GetComponent<UnityEngine.UI.Image>().mainTexture.height;
			int nWidth = (int)(GetComponent<RectTransform>().rect.width+gapWidth);
			int nHeight = (int)(GetComponent<RectTransform>().rect.height+gapHeight);
			// Growth stops once another step would overshoot the texture, and the piece snaps to
			// native size instead.
			if(photoWidth < nWidth || photoHeight < nHeight){
				GetComponent<UnityEngine.UI.Image>().SetNativeSize();
				anime = 0;
			}
			else{
				GetComponent<RectTransform>().sizeDelta = new Vector2(nWidth, nHeight);
			}
		}

		else if(anime == 2){
			int nWidth = (int)(GetComponent<RectTransform>().rect.width-gapWidth);
			int nHeight = (int)(GetComponent<RectTransform>().rect.height-gapHeight);
			if(sizeFlag == false){
				// The shrink reverses the growth and snaps to the recorded start size rather than
				// going below it.
				if(begWidth > nWidth || begHeight > nHeight){
					GetComponent<RectTransform>().sizeDelta = new Vector2(begWidth, begHeight);
					sizeFlag = true;
				}
				else{
					GetComponent<RectTransform>().sizeDelta = new Vector2(nWidth, nHeight);
				}
			}
			if(moveFlag == false){
				// Fifteen steps each move back one fifteenth of the offset from the start to the
				// drop point; the next frame snaps exactly to the start position.
				if(mCount == 15){
					transform.position = new Vector2(begX, begY);
					mCount = 0;
					moveFlag = true;
				}
				else{
					mCount ++;
					transform.position = new Vector2(transform.position.x - (putX - begX)/15, transform.position.y - (putY - begY)/15);
				}
			}

			if(sizeFlag == true && moveFlag == true){
				anime = 0;
				sizeFlag = false;
				moveFlag = false;
			}
		}
	}
	
	/***** DRAG & DROP *****/
	public void OnBeginDrag(PointerEventData eventData){
		if(state == false && anime == 0){
			// Exactly one touch is needed, so mouse input alone never starts a drag; the tag claim
			// blocks other pieces until the drop releases it.
			if (Input.touchCount == 1 && GameSet.clicked == ""){
				Debug.Log("test : onBeginDrag - android");
				GameSet.GetInstance().SoundPlay(1);
				anime = 1;
				GameSet.clicked = tag;
				transform.SetAsLastSibling();
				return;
			}
		}
	}
	
	public void OnDrag(PointerEventData eventData){
		if(state == false && GameSet.clicked == tag){
			if(Input.touchCount > 0){
				transform.position = Input.GetTouch(0).position;
			}
			else{
				transform.position = Input.mousePosition;

			}
		}
	}
	
	public void OnEndDrag(PointerEventData eventData){

	}
	
	public void OnDrop(PointerEventData eventData){
		if(GameSet.clicked == tag && state == false){
			GameSet.clicked = "";
			CheckPuzzle();
		}
	}
	
	/***** PUZZLE CHECK FUNC *****/
	public void CheckPuzzle(){
		int distanceX = (int)(shadow.GetComponent<Transform>().position.x - transform.position.x);
		int distanceY = (int)(shadow.GetComponent<Transform>().position.y - transform.position.y);
		if(distanceX < 0){
			distanceX *= -1;
		}
		if(distanceY < 0){
			distanceY *= -1;
		}
		
		
		// Margins are a seventeenth of the screen, so at 1280x800 a piece within 75 by 47 pixels,
		// after truncation to whole pixels, counts as placed.
		if(distanceX < marginX && distanceY < marginY){
			GameSet.GetInstance().SoundPlay(2);
			GameSet.clear --;
			state = true;
			Destroy(shadow);
			// Random.Range(0, 3) yields 0, 1 or 2, and each branch spawns 13 copies of one effect.
			int ranEv = Random.Range(0, 3);
			if(ranEv == 0){
				for(int i = 0; i <= 12; i ++){
					GameObject setEv = Instantiate(setEvent1, transform.position, Quaternion.identity) as GameObject;
					setEv.transform.SetParent(canvas.transform);
				}
			}
			else if(ranEv == 1){
				for(int i = 0; i <= 12; i ++){
					GameObject setEv = Instantiate(setEvent2, transform.position, Quaternion.identity) as GameObject;
					setEv.transform.SetParent(canvas.transform);
				}
			}
			else{
				for(int i = 0; i <= 12; i ++){
					GameObject setEv = Instantiate(setEvent3, transform.position, Quaternion.identity) as GameObject;
					setEv.transform.SetParent(canvas.transform);
				}
			}
			// Destroy takes effect after the frame, so the completion check below still runs.
			Destroy(gameObject);
			if(GameSet.clear == 0){
				Destroy(GameObject.FindGameObjectWithTag("LeftBar"));
				GameSet.GetInstance().SoundPlay(4);
				GameSet.GetInstance().PuzzleClear();
			}
		}
		else{
			GameSet.GetInstance().SoundPlay(3);
			// The drop point is where the return slide run by Update begins.
			putX = transform.position.x;
			putY = transform.position.y;
			anime = 2;
		}
	}
}
