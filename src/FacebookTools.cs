/*
 * Shares the game by opening the Facebook feed dialog URL with fixed app, link, picture, name,
 * caption and description values. The URL is opened with Application.OpenURL, so the dialog
 * appears outside the game.
 */
using System;
using UnityEngine;

public class FacebookTools
{
	private static string appId = "YOUR_FACEBOOK_APP_ID";
	private static string facebookUrl = "http://www.facebook.com/dialog/feed";
	private static string shareLink = "http://play.google.com/store/apps/details?id=com.example.paralympicGames";
	private static string sharePicture = "http://games.parathletic.example/images/logoParathleticGames.png";
	private static string shareName = "Parathletic Games";
	private static string shareCaption = "Win over yourself. Win the Parathletic Games.";
	private static string shareDescription = "Did you know that the top four in men’s 1500m race during the Paralympic Games in Rio would beat the current Olympic champion’s - Matthew Centrowitz result. Paralympics is a serious game.";
	private static string shareRedirectUri = "http://games.parathletic.example/server/paralympicgames.php?user_id=";

    public FacebookTools()
	{		
	}

	public static void ShareOnFacebook()
    {
		// Each value except the app id is URL-escaped. The picture gets a random query value so
		// its address differs on every share, and the redirect address ends with the player id.
		Application.OpenURL(facebookUrl + "?app_id=" + appId + "&link=" + WWW.EscapeURL(shareLink) + "&picture=" + WWW.EscapeURL(sharePicture + "?r=" + UnityEngine.Random.value) + "&name=" + WWW.EscapeURL(shareName) + "&caption=" + WWW.EscapeURL(shareCaption) + "&description=" + WWW.EscapeURL(shareDescription) + "&redirect_uri=" + WWW.EscapeURL(shareRedirectUri + PlayerPrefsManager.GetPlayerId()));
    }
}
