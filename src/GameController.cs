/*
 * Sets up the arena scene and then spawns the fighters. Start resets the started flag and time
 * scale, and fills a stack of six free layer numbers. It then sizes the background and four
 * boundary colliders to the camera, hides the level texts and opens the equipment popup.
 * StartTheGame spawns one fighter per level item, spaced evenly across the playing area, and shows
 * the texts. Escape goes to OnBackClick, which closes the first open popup in a fixed order or
 * else pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
		public static bool isGameStarted = false;
		public Camera mainCamera;

		public SpriteRenderer ArenaBack;

		public BoxCollider2D Bottom, Top, Left, Right;

		private float cameraHalfWidth, cameraHalfHeight;
	
		public Stack<int> freeLayerNumbers;	

		private static GameController _instance;
		
		public static GameController instance {
				get {
						if (_instance == null)
								_instance = FindObjectOfType<GameController> ();
						return _instance;
				}
		}

		void Start ()
		{
				isGameStarted = false;
		
				mainCamera = GetComponent<Camera> ();

				// Time.timeScale is global and persists across scene loads, so it is reset here.
				Time.timeScale = 1f;
			
				freeLayerNumbers = new Stack<int> ();
				// Pushes the numbers 0 to 5, so Pop hands out 5 first. Each spawned fighter takes
				// one, and a seventh Pop on the empty stack throws InvalidOperationException.
				for (int i = 0; i < 6; i++) {
						freeLayerNumbers.Push (i);
				}
			
				CreateArena ();
				HideTexts ();

				MyEquipmentPopup.ShowPopup ();
		}

		/// <summary>
		/// CreateCharacters reads PlayingArena, which CreateArena sets in Start, so this must run
		/// after Start.
		/// </summary>
		public void StartTheGame ()
		{
				isGameStarted = true;

				CreateCharacters ();
				ShowTexts ();
				CreateTexts ();
		}

		private List<Text> hiddendext;

		private void HideTexts ()
		{
				hiddendext = new List<Text> ();
				hiddendext.Add (GameVaraibles.instance.LevelLabel);
				hiddendext.Add (GameVaraibles.instance.ScoreLabel);
				hiddendext.Add (GameVaraibles.instance.HintLabel);
				foreach (Text t in hiddendext) {
						t.enabled = false;
				}
		}

		private void ShowTexts ()
		{
				if (hiddendext == null)
						return;
				foreach (Text t in hiddendext) {
						t.enabled = true;
				}
		}

		private void CreateTexts ()
		{
				GameVaraibles.instance.HintLabel.text = Localization.getText ("takebonus");

				Game.instance.score = 0;
				GameVaraibles.instance.LevelLabel.text = Localization.getText ("place" + MyMApplication.currentTheme) + " - " + MyMApplication.currentLevel.ToString ();
				// Keeps the level title visible for 3 s, then fades it out over 2 s regardless of
				// time scale.
				StartCoroutine (FadeText (GameVaraibles.instance.LevelLabel, 3.0f, 2.0f));
		}

		private IEnumerator FadeText (Text text, float delayTime, float fadeTime)
		{
				yield return new WaitForSeconds (delayTime);
				text.CrossFadeAlpha (0.0f, fadeTime, true);
		}

		void CreateArena ()
		{
				ArenaBack.sprite = Resources.Load<Sprite> ("backgrounds/back_" + MyMApplication.currentTheme);
				Renderer arenaRenderer = ArenaBack.GetComponent<Renderer> ();
		
				// Scales the background so its half-height is 1.3 times the camera's orthographic
				// size, making it taller than the view.
				ArenaBack.transform.localScale *= mainCamera.orthographicSize * 1.3f / arenaRenderer.bounds.extents.y;
		
				// The usable area is the largest rectangle of the camera's aspect that fits inside
				// the background. A 20 × 10 background with aspect 1.5 keeps height 10 and cuts
				// the width to 15.
				float prportionWidth = arenaRenderer.bounds.size.x;
				float prportionHeight = arenaRenderer.bounds.size.y;
		
				//there fix useful area
				if (prportionHeight * mainCamera.aspect >= prportionWidth) {
						prportionHeight = (prportionWidth / mainCamera.aspect);
				} else {
						prportionWidth = (prportionHeight * mainCamera.aspect);
				}				
		
				MApplication.instance.visibleArena = new Rect (-prportionWidth * 0.5f, -prportionHeight * 0.5f, prportionWidth, prportionHeight);
		
				CameraScaler csc = GetComponent<CameraScaler> ();  //for small height screens if width to big
		
				if (csc != null) {
						csc.SetSize (5f, prportionHeight * 0.5f);
						csc.isScale = true;
				}
		
				float wallHeight;
		
				switch (MyMApplication.currentTheme) {
				case 1:
						wallHeight = arenaRenderer.bounds.size.y * 0.2f;
						break;
				case 2:
						wallHeight = arenaRenderer.bounds.size.y * 0.2f;
						break;
				case 3:
						wallHeight = arenaRenderer.bounds.size.y * 0.2f;
						break;
				case 4:
						wallHeight = arenaRenderer.bounds.size.y * 0.23f;
						break;
				default:
						wallHeight = arenaRenderer.bounds.size.y * 0.25f;
						break;
				}
		
				Bottom.size = new Vector2 (MApplication.instance.visibleArena.width, 5f);
				// The 5-unit-thick floor is centered half its thickness below the wall line, so
				// its top edge sits exactly wallHeight above the background's bottom.
				Bottom.gameObject.transform.position = new Vector3 (arenaRenderer.bounds.center.x, arenaRenderer.bounds.min.y + wallHeight - Bottom.size.y * 0.5f, 0);
		
				cameraHalfWidth = mainCamera.orthographicSize * mainCamera.aspect;
				cameraHalfHeight = mainCamera.orthographicSize;
		
				Left.size = new Vector2 (5f, MApplication.instance.visibleArena.height);
				// The side and top colliders sit just outside the visible arena, so their inner
				// edges match its borders.
				Left.gameObject.transform.position = new Vector3 (MApplication.instance.visibleArena.xMin - Left.size.x * 0.5f, MApplication.instance.visibleArena.center.y, 0);
		
				Right.size = new Vector2 (5f, MApplication.instance.visibleArena.height);
				Right.gameObject.transform.position = new Vector3 (MApplication.instance.visibleArena.xMax + Right.size.x * 0.5f, MApplication.instance.visibleArena.center.y, 0);
		
				Top.size = new Vector2 (MApplication.instance.visibleArena.width, 5f);
				Top.gameObject.transform.position = new Vector3 (MApplication.instance.visibleArena.center.x, MApplication.instance.visibleArena.yMax + Top.size.y * 0.5f, 0);

				// The playing area is the visible area minus the floor strip.
				MApplication.instance.PlayingArena = new Rect (MApplication.instance.visibleArena);
				MApplication.instance.PlayingArena.yMin += wallHeight;
	
				PrizeController.initialize ();

		}
	
		private void CreateCharacters ()
		{
				// CreateChar increments these counters and CheckFinish reads them, so they are
				// zeroed before spawning.
				FightersController.NUM_AI = 0;
				FightersController.NUM_PLAYER = 0;
				LevelInfo levelInfo = null; 

				// Levels are keyed as theme_level, for example 2_5. A missing key leaves levelInfo
				// null, and the next line then throws.
				MyMApplication.allLevels.levels.TryGetValue (string.Format ("{0}_{1}", MyMApplication.currentTheme, MyMApplication.currentLevel), out levelInfo);
				// Spaces fighters evenly with margins. A width of 12 with three items gives a step
				// of 3 and x positions of xMin + 3, + 6 and + 9, all at the arena's vertical
				// center.
				float stepX = MApplication.instance.PlayingArena.width / (levelInfo.items.Count + 1);
				float startX = MApplication.instance.PlayingArena.xMin + stepX;

				Vector3 position = new Vector3 (startX, MApplication.instance.PlayingArena.center.y, 0);
				foreach (ItemInfo itemInfo in levelInfo.items) {
						GameObject ch;
						if (itemInfo.chartype == ItemInfo.CharacterType.You) {
								ch = FightersController.CreateChar (itemInfo, position, freeLayerNumbers.Pop ());
								// Both references point at the player's FighterParams. CheckFinish
								// reads the player's health through FightersController.
								FindObjectOfType<MyUICanvas> ().playerFighter = ch.GetComponent<FighterParams> ();
								FightersController.instance.playerFighterParameters = ch.GetComponent<FighterParams> ();
						} else {
								ch = FightersController.CreateChar (itemInfo, position, freeLayerNumbers.Pop ());
						}
						position.x += stepX;
			
						CameraScaler.AddObjectToList (ch.GetComponent<FighterParams> ().Body);
				}
	
		}

		void Update ()
		{
				//back to menu if press Escape
				if (Input.GetKeyDown (KeyCode.Escape)) {
						OnBackClick ();
				}
		}
	
		/// <summary>
		/// Checks messages, shop, equipment, pause and finish screen in that order, and handles
		/// only the first one shown. With none open, it shows the pause.
		/// </summary>
		public void OnBackClick ()
		{
				//close message ansd shop, or show Pause
				if (MessagePopup.shown) {
						MessagePopup[] popups = GameObject.FindObjectsOfType<MessagePopup> ();
						foreach (MessagePopup popup in popups) {
								popup.ClosePopup ();
						}
				} else if (MyShopPopup.shown) {
						MyShopPopup.currentShop.ClosePopup ();
				} else if (MyEquipmentPopup.shown) {
						MyEquipmentPopup.currentPopup.ClosePopup ();
				} else if (MyPause.shown) {
						GameObject.FindObjectOfType<MyPause> ().Resume ();
				} else if (MyFinish.shown) {
						MApplication.instance.LoadScene ("Levels");
				} else {
						Game.instance.showPause ();
				}
		}
}
