/*
 * Leaderboard button: the first click signs the local user in; once signed in, clicks report the
 * "total1" score and open its leaderboard.
 */
using UnityEngine;

public class rank1 : MonoBehaviour {

	public UILabel authenticateLabel;

	void Start(){
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick () {
		// A click made while not signed in only starts sign-in, so the player must click again to
		// see scores.
		if(Social.localUser.authenticated == false)
		{
			authenticateLabel.text = "Authenticating........";
			
			Social.localUser.Authenticate((bool success) => {
				if(success){
					authenticateLabel.text = "Authenticated";
				}
				else 
				{
					// Failure clears the label instead of showing an error.
					authenticateLabel.text = string.Empty;
				}
			});

		}
		else
		{
					// The report callback ignores the result; the leaderboard opens at once.
					Social.ReportScore(PlayerPrefs.GetInt("total1",0),"YOUR_LEADERBOARD_ID_1",(bool success) => {
					});
			
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_1");
		}
	}
}
