/*
 * Drives a session as a singleton that other components reach through Instance. A new game resets
 * counters and the board, runs the two-step tutorial once, and optionally restores a saved board
 * and shape list. It then loops: deal shapes, clear lines, save, test for game end and wait for a
 * placement. Scores are added here and the high score is saved at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayController : MonoBehaviour {

	static GamePlayController _instance = null;

	public ShapeItemPanelController ShapPanelController;
	public BlockGridController GameBlockGridController;
	public PlayMenuPanelController MainMenuController;
	
	/// <summary>
	/// Shown while the tutorial shape is idle and hidden while it is pressed.
	/// </summary>
	public GameObject TutorialHandObject = null;

	public int CurrentScore = 0;

	// If the game score is higher than the highscore, set this value.
	private bool isHighScore = false;
	
	// It is true when the tutroial is progressing, false normally
	[HideInInspector]
	public bool IsTutroialProgressing = false;

	[HideInInspector]
	public bool IsGameEnd = false;
	
	public bool IsGamePaused = false;
	
	public int RemainUndoCount = 3;
	public int RemainRedoCount = 3;
	
	
	public static GamePlayController Instance
	{
		get {
			return _instance;
		}
	}
	
	/// <summary>
	/// Set in Awake so other components can use Instance from their Start methods.
	/// </summary>
	void Awake() {
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		GlobalAction.ShowBannerAD ();
		
		StartNewGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Resets undo and redo counts, score and board, then starts the main routine.
	/// InitBlockGridController must come before InitBlcokList because the second uses the tiles the
	/// first finds.
	/// </summary>
	public void StartNewGame()
	{
		if (GoogleAnalytics.instance != null) {
			GoogleAnalytics.instance.LogScreen("Start New Game");
		}
		
		RemainUndoCount = 3;
		RemainRedoCount = 3;
		CurrentScore = 0;
		isHighScore = false;

		GameBlockGridController.InitBlockGridController();
		GameBlockGridController.InitBlcokList();
		
		TutorialHandObject.SetActive(false);
		
		IsTutroialProgressing = false;
		IsGameEnd = false;
		IsGamePaused = false;

		GameSetting.LoadGameSetting();
		StartCoroutine(GameControllerRoutine());
	}
	
	IEnumerator GameControllerRoutine()
	{
		yield return null; //default delay for scene setting
		
		// Tutorial mode
		if (GameSetting.IsTutrialShown == false)
		{
			IsTutroialProgressing = true;
			yield return StartCoroutine(TutorialRoutine());
			IsTutroialProgressing = false;
		}
		
		GameBlockGridController.InitBlcokList();
		
		bool isShapePlaced = false;
		GameSetting.LoadGameSetting();
		// A true flag means the previous session ended mid-game, so its board and shapes are
		// restored and the first deal is skipped.
		if (GameSetting.IsMustLoadGame)
		{
			GameBlockGridController.ReadBlockGrid();
			ShapPanelController.ReadShapeList();
			
			isShapePlaced = true;
		}

		// Set to true straight away, so quitting at any point in the loop resumes the game next
		// launch; it is reset to false only when the game ends.
		GameSetting.IsMustLoadGame = true;
		GameSetting.SaveGameSetting();
		
		bool isGameEnd = false;
		while (!isGameEnd)
		{
			if (!isShapePlaced)
			{
				ShapPanelController.PlaceNewShapes();
			}
			isShapePlaced = false;
			
			// Each pass clears lines and saves before the end test, so the saved state never holds
			// a line still waiting to clear.
			while (!ShapPanelController.IsDoneTakingShape())
			{
				yield return StartCoroutine(GameBlockGridController.RemoveMatchedLines());
				
				GameBlockGridController.SaveBlockGrid();
				ShapPanelController.SaveShapeList();

				List<ShapItemController> shapeList = ShapPanelController.GetRemainShapeList();
				// Only the unplaced shapes matter; the game ends when none of them fits anywhere.
				if (shapeList.Count > 0 && GameBlockGridController.IsGameEnd(shapeList))
				{
					isGameEnd = true;
					break;
				}
				
				while (!ShapPanelController.IsShapePlaced())
				{
					yield return null;
				}
				
				GameBlockGridController.SaveBlockGrid();
				ShapPanelController.SaveShapeList();
				
				ShapPanelController.SetShapeCountToSame();
				yield return null;
			}
		}
		
		if (GoogleAnalytics.instance != null) {
			GoogleAnalytics.instance.LogScreen("Game End : High Score = " + GameSetting.GameHighScore.ToString());
		}
		IsGameEnd = true;
		GameSetting.IsMustLoadGame = false;
		GameSetting.SaveGameSetting();
		
		// Game End
		Debug.Log ("Game is End!!!!!!");
		
		MainMenuController.SetGameEnd(isHighScore);
	}
	
	// Show shape hand if the placed shape is valid, otherwise retrive to the origin pos
	IEnumerator TutorialRoutine()
	{
		GameBlockGridController.InitVerticalTutorialMode();
		ShapItemController tutorialShape = ShapPanelController.PlaceVerticalTutorialShape();

		yield return new WaitForSeconds(1);
		
		TutorialHandObject.SetActive(true);
		while (true)
		{
			if (tutorialShape.ShapeStatusValue == ShapItemController.ShapeStatus.pressed)
			{
				TutorialHandObject.SetActive(false);
			}
			else if (tutorialShape.ShapeStatusValue == ShapItemController.ShapeStatus.normal)
			{
				TutorialHandObject.SetActive(true);
			}
			else
			{
				if(GameBlockGridController.HaveMatchingLine())
				{
					yield return StartCoroutine(GameBlockGridController.RemoveMatchedLines());
					break;
				}
				else
				{
					GameBlockGridController.InitVerticalTutorialMode();
					
					tutorialShape.RetriveFirstPos();
					tutorialShape.gameObject.SetActive(true);
				}
			}

			yield return null;
		}


		
		yield return new WaitForSeconds(0.5f);
		
		
		
		GameBlockGridController.InitHorizontalTutorialMode();
		tutorialShape = ShapPanelController.PlaceHorizontalTutorialShape();

		yield return new WaitForSeconds(1);
		
		TutorialHandObject.SetActive(true);
		while (true)
		{
			if (tutorialShape.ShapeStatusValue == ShapItemController.ShapeStatus.pressed)
			{
				TutorialHandObject.SetActive(false);
			}
			else if (tutorialShape.ShapeStatusValue == ShapItemController.ShapeStatus.normal)
			{
				TutorialHandObject.SetActive(true);
			}
			else
			{
				if(GameBlockGridController.HaveMatchingLine())
				{
					yield return StartCoroutine(GameBlockGridController.RemoveMatchedLines());
					break;
				}
				else
				{
					GameBlockGridController.InitHorizontalTutorialMode();
					
					tutorialShape.RetriveFirstPos();
					tutorialShape.gameObject.SetActive(true);
				}
			}

			yield return null;

		}
		
		GameSetting.IsTutrialShown = true;
		GameSetting.SaveGameSetting();
		
		TutorialHandObject.SetActive(false);
	}

	/// <summary>
	/// Points earned during the tutorial are ignored entirely: no score, no high score, no popup.
	/// </summary>
	public void IncreaseScore(int score, Vector3 pos)
	{
		if (IsTutroialProgressing) //tutorial
		{
		}
		else // not tutorial
		{
			CurrentScore += score;
			
			//High Score check
			if (CurrentScore > GameSetting.GameHighScore)
			{
				GameSetting.GameHighScore = CurrentScore;
				GameSetting.SaveGameSetting();
				isHighScore = true;
			}
			
			// Score update
			GameObject scorePopupPanelObj = Resources.Load("ScorePopupPanel") as GameObject;		
			GameObject ScorePopup = Instantiate(scorePopupPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
			ScorePopup.GetComponent<ScorePopupController>().SetScore(score);
			ScorePopup.transform.parent = transform;
			ScorePopup.transform.localScale = Vector3.one;
			ScorePopup.transform.position = pos;
		}
	}

}
