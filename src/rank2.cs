/*
 * Leaderboard button: signs the local user in on the first click, then reports the "total2" score
 * and opens its leaderboard.
 */
using UnityEngine;

public class rank2 : MonoBehaviour {

	public UILabel authenticateLabel;

	void Start(){
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick () {
		// After sign-in succeeds, a second click is needed to report and show scores.
		if(Social.localUser.authenticated == false)
		{
			authenticateLabel.text = "Authenticating........";
			
			Social.localUser.Authenticate((bool success) => {
				if(success){
					authenticateLabel.text = "Authenticated";
				}
				else 
				{
					authenticateLabel.text = string.Empty;
				}
			});
			
		}
		else
		{
					// The callback discards the result, and the leaderboard UI opens without
					// waiting for the report.
					Social.ReportScore(PlayerPrefs.GetInt("total2",0),"YOUR_LEADERBOARD_ID_2",(bool success) => {
					});
			
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_2");
		}
	}
}
