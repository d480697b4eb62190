/*
 * Runs a leaderboard screen with three views (last day, last 30 days, all time), the player's own
 * rank and score, and the gold and dola balances, and also saves scores to the App42 score board.
 * Static init builds the shared ScoreBoardService. Start asks for each top-10 list only while its
 * static cache is empty, and asks for the player's ranking only while none is cached. The private
 * callbacks store their results in those static fields, which outlive the screen. Update redraws
 * the rows from the selected list on every frame and animates a "Waiting" label while that list is
 * empty. Start calls scoreBoardService without a check, so init or saveUserScoreOnline must have
 * built it first.
 */
using com.shephertz.app42.csharp.unity;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AppwarpLeaderboard : MonoBehaviour
{

        /// <summary>
        /// Every lookup and every save passes this game name, so saved scores and the rankings read
        /// back come from the same board.
        /// </summary>
        private static string GAME_NAME = "DeathRacing";
		private static ScoreBoardService scoreBoardService;
		private static GameService gameService;
        
		private static bool isInit = false;

		int numberDot = 0;
		float lastChangeNumberDot = 0;
		public dfLabel waitingLabel;
		public dfLabel leaderboardTitle;
		public LeaderboardRow[] leaderboardRow;
		public dfLabel yourRank;
		public dfLabel yourScore;
		public dfLabel moneyLabel;
		public dfLabel cashLabel;
		/// <summary>
		/// The player's own entry is kept statically after the first successful lookup, so later
		/// visits to this screen show it without a new request.
		/// </summary>
		private static Game.Score userScore;
		/// <summary>
		/// An empty list means "not loaded yet". Start relies on this to decide whether to send a
		/// request, and so does the waiting label.
		/// </summary>
		private static IList<Game.Score> topDayScore = new List<Game.Score>();
		private static IList<Game.Score> topMonthScore = new List<Game.Score>();
		private static IList<Game.Score> topAllScore = new List<Game.Score>();
		/// <summary>
		/// Selected view: 0 is day, 1 is month and 2 is all time. The title, the empty check and
		/// the row refresh all switch on this value.
		/// </summary>
		private int currentLeaderboardType;
		public GameObject iabPanel;

		/// <summary>
		/// These hold the balances last written to the labels. Update compares them with MotoState
		/// and rewrites a label only when its balance has changed.
		/// </summary>
		int gold = 0;
		int dola = 0;

		void Start ()
		{
			gold = MotoState.gold;
			// "{0:n00}" adds group separators and no decimals in the current culture, so 12345
			// shows as "12,345" under an English culture.
			moneyLabel.Text = string.Format ("{0:n00}", MotoState.gold);
			
			
			dola =   MotoState.dola;
			cashLabel.Text = string.Format ("{0:n00}", MotoState.dola);
			
			DateTime currentTime = MenuController.getCurrentTime();
			currentLeaderboardType = 0;
			chooseLeaderboard (currentLeaderboardType);
			
			// Clearing the rows first means no stale text shows before Update fills them.
			for (int i = 0; i < leaderboardRow.Length; i++) {
				leaderboardRow [i].clearAllText ();
			}
			
			// The day window is the day before now and the month window is the 30 days before now.
			// The all-time query has no window, and each query asks for 10 entries.
			if (topDayScore.Count == 0) {
				scoreBoardService.GetTopNRankers (GAME_NAME, currentTime.AddDays (-1), currentTime, 10, new TopDayScoreCallback ());
			}
			if (topMonthScore.Count == 0) {
				scoreBoardService.GetTopNRankers (GAME_NAME, currentTime.AddDays (-30), currentTime, 10, new TopMonthScoreCallback ());
			}
			if (topAllScore.Count == 0) {
				scoreBoardService.GetTopNRankers (GAME_NAME, 10, new TopAllScoreCallback ());
			}
			// The player is identified by the email when it is non-empty, and otherwise by
			// "UserID_" plus the device id. saveUserScoreOnline uses the same rule, so the ranking
			// lookup finds the saved score.
			if (userScore == null) {
				if (com.evrotra.appwarp.user.BaseUserManager.offlineUserData.emailID.getValue () != string.Empty) {
					scoreBoardService.GetUserRanking (GAME_NAME, com.evrotra.appwarp.user.BaseUserManager.offlineUserData.emailID.getValue (), new UserRankingCallback (this));
				} else {
					scoreBoardService.GetUserRanking (GAME_NAME, "UserID_" + UnityEngine.SystemInfo.deviceUniqueIdentifier, new UserRankingCallback (this));
				}
			} else {
				// A kept score is shown as UserRankingCallback shows it.
				yourRank.Text = userScore.GetRank ().ToString ();
				yourScore.Text = userScore.GetValue ().ToString ();
			}
		}
		
		void Update ()
		{
			
			if (Input.GetKeyUp (KeyCode.Escape)) {
				backOnClick ();
			}
			
			// Update wating
			if (isLeaderboardEmpty (currentLeaderboardType)) {		
				// Once more than 0.1 s has passed since the last tick, numberDot advances through
				// 0 to 5. Frames between ticks show "Waiting" followed by that many dots, so
				// numberDot 3 gives "Waiting...".
				if (Time.timeSinceLevelLoad - lastChangeNumberDot > 0.1f) {
					lastChangeNumberDot = Time.timeSinceLevelLoad;
					numberDot = (numberDot + 1) % 6;
				} else {
					string waitingText = "Waiting";
					for (int i = 0; i < numberDot; i++) {
						waitingText += ".";
					}
					waitingLabel.IsVisible = true;
					waitingLabel.Text = waitingText;
				}
				
			} else {
				waitingLabel.IsVisible = false;
			}
			// Rows are redrawn from the selected list on every frame, so a list replaced by a
			// callback appears on the next frame with no other signal.
			switch (currentLeaderboardType) {
			case 0:
				updateLeaderboard (topDayScore);
				break;
				
			case 1:
				updateLeaderboard (topMonthScore);
				break;
				
			case 2:
				updateLeaderboard (topAllScore);
				break;
			}
			if (gold != MotoState.gold) {
				gold = MotoState.gold;
				moneyLabel.Text = string.Format ("{0:n00}", MotoState.gold);
			}
			
			if (dola != MotoState.dola) {
				dola = MotoState.dola;
				cashLabel.Text = string.Format ("{0:n00}", MotoState.dola);
				Debug.Log (dola);
				
			}
			
		}
		
		public static void init ()
		{
			// isInit makes the service get built only once, however often init is called.
			if (!isInit) {
				isInit = true;
				
				
				scoreBoardService = App42API.BuildScoreBoardService ();
			}
		}
		
		public static void saveUserScoreOnline (double score)
		{
			// The service is rebuilt on each save, so saving does not depend on init. It also
			// leaves scoreBoardService set for a later Start.
			scoreBoardService = App42API.BuildScoreBoardService ();
			if (com.evrotra.appwarp.user.BaseUserManager.offlineUserData.emailID.getValue () != string.Empty) {
				scoreBoardService.SaveUserScore (GAME_NAME, com.evrotra.appwarp.user.BaseUserManager.offlineUserData.emailID.getValue (), score, new UnityCallBack ());
			} else {
				scoreBoardService.SaveUserScore (GAME_NAME, "UserID_" + UnityEngine.SystemInfo.deviceUniqueIdentifier, score, new UnityCallBack ());
			}
		}
		
		/// <summary>
		/// On success this takes the first score as the player's entry, caches it statically and
		/// writes it to the screen the callback was created for. OnException does nothing, so
		/// userScore stays null and the next Start asks again.
		/// </summary>
		private class UserRankingCallback : App42CallBack
		{
			AppwarpLeaderboard leaderboard;
			
			public UserRankingCallback (AppwarpLeaderboard leaderboard)
			{
				this.leaderboard = leaderboard;
			}
			
			public void OnSuccess (object response)
			{
				Game game = (Game)response;
				AppwarpLeaderboard.userScore = game.GetScoreList () [0];
				leaderboard.yourRank.Text = AppwarpLeaderboard.userScore.GetRank ().ToString();
				leaderboard.yourScore.Text = AppwarpLeaderboard.userScore.GetValue ().ToString();
			}
			
			public void OnException (System.Exception e)
			{
			}
		}
		
		/// <summary>
		/// Each of these callbacks replaces its cached list with the returned scores. On failure
		/// the list stays empty, so the waiting label remains and the next Start sends the request
		/// again.
		/// </summary>
		private class TopDayScoreCallback : App42CallBack
		{
			public void OnSuccess (object response)
			{
				Game game = (Game)response;
				AppwarpLeaderboard.topDayScore = game.GetScoreList ();
			}
			
			public void OnException (System.Exception e)
			{
			}
		}
		private class TopMonthScoreCallback : App42CallBack
		{
			public void OnSuccess (object response)
			{
				Game game = (Game)response;
				AppwarpLeaderboard.topMonthScore = game.GetScoreList ();
			}
			
			public void OnException (System.Exception e)
			{
			}
		}
		private class TopAllScoreCallback : App42CallBack
		{
			public void OnSuccess (object response)
			{
				Game game = (Game)response;
				AppwarpLeaderboard.topAllScore = game.GetScoreList ();
			}
			
			public void OnException (System.Exception e)
			{
			}
		}
		
		/// <summary>
		/// Used for saves: it only logs the game name and each returned score's user, rank, value
		/// and id, or logs the exception.
		/// </summary>
		public class UnityCallBack: App42CallBack
		{
			public void OnSuccess (object response)
			{
				Game game = (Game)response;
				App42Log.Console ("gameName is " + game.GetName ());
				for (int i =0; i < game.GetScoreList ().Count; i++) {
					App42Log.Console ("userName is : " + game.GetScoreList () [i].GetUserName ());
					App42Log.Console ("rank is : " + game.GetScoreList () [i].GetRank ());
					App42Log.Console ("score is : " + game.GetScoreList () [i].GetValue ());
					App42Log.Console ("scoreId is : " + game.GetScoreList () [i].GetScoreId ());
					
				}
			}
			
			public void OnException (System.Exception e)
			{
				App42Log.Console ("Exception : " + e);
			}
		}
		
		public void nextLeaderboardOnClick ()
		{
			// Modulo 3 cycles the view 0→1→2→0.
			currentLeaderboardType = (currentLeaderboardType + 1) % 3;
			chooseLeaderboard (currentLeaderboardType);
		}
		
		public void prevLeaderboardOnClick ()
		{
			// Going back from 0 wraps to 2.
			currentLeaderboardType--;
			if (currentLeaderboardType < 0) {
				currentLeaderboardType = 2;
			}
			chooseLeaderboard (currentLeaderboardType);
		}
		
		/// <summary>
		/// Chooses the leaderboard.
		/// </summary>
		/// <param name="index">Index.</param>
		void chooseLeaderboard (int index)
		{
			// This sets only the title; Update supplies the rows for the chosen view.
			switch (index) {
			case 0:
				leaderboardTitle.Text = "DAY";
				break;
				
			case 1:
				leaderboardTitle.Text = "MONTH";
				break;
				
			case 2:
				leaderboardTitle.Text = "ALL";
				break;
			}
		}
		
		/// <summary>
		/// Determines whether the leaderboard at the specified index is empty.
		/// </summary>
		/// <returns><c>true</c> if the leaderboard is empty; otherwise, <c>false</c>.</returns>
		/// <param name="index">Index.</param>
		bool isLeaderboardEmpty (int index)
		{
			switch (index) {
			case 0:
				if (topDayScore.Count > 0) {
					return false;
				}
				return true;
				
			case 1:
				if (topMonthScore.Count > 0) {
					return false;
				}
				return true;
				
			case 2:
				if (topAllScore.Count > 0) {
					return false;
				}
				return true;
			}
			// Any index other than 0 to 2 counts as empty.
			return true;
		}
		
		/// <summary>
		/// Updates the leaderboard.
		/// </summary>
		void updateLeaderboard (IList<Game.Score> score)
		{
			// Row i gets rank i + 1, and every row after the last score is cleared. With 3 scores
			// and 10 rows, rows 0–2 show ranks 1–3 and rows 3–9 are emptied.
			int i = 0;
			
			for (i = 0; i < score.Count; i++) {
				leaderboardRow [i].updateScore (i + 1, score [i]);
			}
			
			for (int j = i; j < leaderboardRow.Length; j++) {
				leaderboardRow [j].clearAllText ();
			}
		}
		
		public void buyCash(){
			iabPanel.SetActive(true);
		}
		
		public  void backOnClick() {
			// While the purchase panel is open, Back (or Escape) only closes it. Otherwise it sets
			// MotoState.NameScreen and loads the Loading scene.
			if (!iabPanel.activeSelf){
				MotoState.NameScreen = "Menu";
				AutoFade.LoadLevel ("Loading", 0.5f, 0.5f, Color.black);
			}
			else {
				iabPanel.SetActive(false);
			}
		}
		public void achievementOnClick() {
			MotoState.NameScreen = "Achievement";
			AutoFade.LoadLevel ("Loading", 0.5f, 0.5f, Color.black);
		}
		public void nextOnClick() {
			MotoState.NameScreen = "ShowR";
			AutoFade.LoadLevel ("Loading", 0.5f, 0.5f, Color.black);
		}

}
