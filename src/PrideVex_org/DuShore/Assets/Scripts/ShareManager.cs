/*
 * Opens share pages in the browser. Static helpers build either a Facebook feed-dialog URL or a
 * tweet-intent URL, with each value URL-escaped into the query string.
 */
using UnityEngine;

public class ShareManager : MonoBehaviour {

	private const string AppId = "YOUR_FACEBOOK_APP_ID";
	private const string ShareUrl = "http://www.facebook.com/dialog/feed";
	private const string Address = "http://twitter.com/intent/tweet";

	public static void ShareOnFB(string link, string name, string caption, string description)
	{     
		Application.OpenURL (ShareUrl+
		                     "?app_id="+ AppId +
		                     "&link="+ WWW.EscapeURL (link) +
		                     "&name="+ WWW.EscapeURL (name) +
		                     "&caption="+ WWW.EscapeURL (caption) +
		                     "&description="+ WWW.EscapeURL (description));

	}

	/// <summary>
	/// lang defaults to "en". Every argument is escaped, so spaces or ampersands in the text cannot
	/// split the query into extra parameters.
	/// </summary>
	public static void Share(string text, string url, string related, string lang="en")
	{            
		Application.OpenURL (Address +
		                    "?text=" + WWW.EscapeURL (text) +
		                    "&url=" + WWW.EscapeURL (url) +
		                    "&related=" + WWW.EscapeURL (related) +
		                    "&lang=" + WWW.EscapeURL (lang));

	}
	

}
