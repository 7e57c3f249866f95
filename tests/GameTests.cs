/*
 * Runs the built player as a separate process through Player.Run, feeding it tap names and
 * checking the printed screens. Because the output is split on "> ", index 0 is the start screen
 * and index k holds the k-th tap's echo, its messages and the screen after it. Environment
 * variables steer the ad answers, a shared working folder keeps PlayerPrefs from one run to the
 * next, and a local TCP listener acts as the HTTP proxy for the picture download.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// DuShore as a player plays it: its scenes and taps, run through the player.
public class GameTests
{
	[Fact]
	public void Loading_opens_MainScene_when_both_ads_load_or_after_the_No_Internet_alert()
	{
		// Online, both ad loads answer, so the loading scene reports a count of 2.
		string online = Player.Run("")[0];
		Assert.Contains("load count: 2", online);
		Assert.Contains("== MainScene\nDoll: Doll\nHair: Hair1\n", online);

		// With ADS_OFFLINE set, every load fails, and the No Internet alert must come before
		// MainScene is shown.
		string offline = Player.Run("", env: "ADS_OFFLINE=1")[0];
		Assert.DoesNotContain("load count", offline);
		Assert.Matches("Alert: No Internet: Please connect to the internet \\[OK\\]\n(.|\n)*== MainScene\nDoll: Doll\n", offline);

		// If only one kind fails, the count is 1 and no alert appears, yet MainScene still opens.
		foreach (string kind in new[] { "banner", "interstitial" })
		{
			string oneFailed = Player.Run("", env: "ADS_NO_FILL=" + kind)[0];
			Assert.DoesNotContain("Alert:", oneFailed);
			Assert.Matches("load count: 1\n(.|\n)*== MainScene\nDoll: Doll\n", oneFailed);
		}
	}

	[Fact]
	public void Saved_outfit_shows_the_defaults_at_first_and_what_was_saved_after_a_restart()
	{
		// Both runs use this folder, so the PlayerPrefs.txt saved by the first run is read back by
		// the second.
		string folder = Directory.CreateTempSubdirectory().FullName;
		string[] first = Player.Run("startGame OnChangeShirt OnChangeBag OnChangeBag goToMainMenu", folder: folder);
		Assert.Contains("Ad: banner YOUR_BANNER_AD_UNIT_ID shown", first[0]);
		// The main screen's default outfit: Hat and Spacs are absent because they start inactive,
		// and 1.13 is the scale that the default 768 by 1024 screen gives.
		Assert.EndsWith("Hair: Hair1\nNeck: Neck1\nShirt: Shirt1\nPant: Pant1\nShoes: Shoes1\nbag: bag1\nWindow_Weather: Window_Weather1\nBackGround: BackGround\nbt-sound: soundOn\nBackGround scale: 1.13\n", first[0]);
		// first[5] is the goToMainMenu tap. Before it, one shirt tap moved the shirt to Shirt2,
		// and two bag taps went from bag2 to no bag.
		Assert.Contains("Shirt: Shirt2\n", first[5]);
		Assert.DoesNotContain("\nbag: ", first[5]);

		string restarted = Player.Run("", folder: folder)[0];
		Assert.Contains("== MainScene\nDoll: Doll\nHair: Hair1\nNeck: Neck1\nShirt: Shirt2\n", restarted);
		Assert.DoesNotContain("\nbag: ", restarted);
	}

	/// <summary>
	/// Hair starts in PlayScene2 after one OnChangeHair, because the first hair tap there opens the
	/// unlock address instead of changing the hair.
	/// </summary>
	[Theory]
	[InlineData("goToPlay2 OnChangeHair", "OnChangeHair", "Hair", "Hair2 Hair3 Hair1")]
	[InlineData("startGame", "OnChangeHat", "Hat", "Hat1 Hat2 Hat3 none Hat1")]
	[InlineData("startGame", "OnChangeNeck", "Neck", "Neck2 Neck3 Neck1")]
	[InlineData("startGame", "OnChangeShirt", "Shirt", "Shirt2 Shirt3 Shirt1")]
	[InlineData("startGame", "OnChangePant", "Pant", "Pant2 Pant3 Pant1")]
	[InlineData("startGame", "OnChangeShoes", "Shoes", "Shoes2 Shoes3 Shoes1")]
	[InlineData("startGame", "OnChangeBag", "bag", "bag2 none bag1")]
	[InlineData("startGame", "OnChangeSpacs", "Spacs", "Spacs1 Spacs2 Spacs3 none Spacs1")]
	public void Dress_up_cycles_a_part_through_its_sprites_and_round_again(string before, string tap, string part, string shown)
	{
		Cycles(before, tap, part, shown);
	}

	[Fact]
	public void Weather_cycles_the_window_through_its_four_weathers()
	{
		Cycles("startGame", "OnChangeWeather", "Window_Weather", "Window_Weather2 Window_Weather3 Window_Weather4 Window_Weather1");
	}

	/// <summary>
	/// The tap is sent once for each expected state. For example, "startGame" with "Neck2 Neck3
	/// Neck1" sends startGame and then three OnChangeNeck taps; taps is 1, so printed[2], [3] and
	/// [4] are checked. A "none" state means the part's line must be missing. The newlines on both
	/// sides keep a name from matching a longer one.
	/// </summary>
	static void Cycles(string before, string tap, string part, string shown)
	{
		string[] sprites = shown.Split(' ');
		string[] printed = Player.Run(before + string.Concat(Array.ConvertAll(sprites, _ => " " + tap)));
		int taps = before.Split(' ').Length;
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i] == "none")
				Assert.DoesNotContain("\n" + part + ": ", printed[taps + 1 + i]);
			else
				Assert.Contains("\n" + part + ": " + sprites[i] + "\n", printed[taps + 1 + i]);
		}
	}

	[Fact]
	public void Hair_lock_shows_until_the_first_hair_tap_opens_the_unlock_address_for_good()
	{
		// The "~" waits 10.5 s before OnChangeWeather, so printed[2] is the first screen after
		// that wait: the lock stays but its label is gone. printed[3] is the first hair tap, and
		// printed[5] is the return to PlayScene2, which checks that the unlock lasts.
		string[] printed = Player.Run("goToPlay2 ~ OnChangeWeather OnChangeHair goToMainMenu goToPlay2");
		Assert.Contains("\nbt-lock: bt-lock\nbt-locklabel: bt-locklabel\n", printed[1]);
		Assert.Contains("\nbt-lock: bt-lock\n", printed[2]);
		Assert.DoesNotContain("bt-locklabel", printed[2]);
		Assert.StartsWith("OnChangeHair\nOpenURL: market://details?id=org.pridevex.dushore\n", printed[3]);
		Assert.Contains("\nHair: Hair1\n", printed[3]);
		Assert.DoesNotContain("bt-lock", printed[3]);
		Assert.Contains("== PlayScene2\n", printed[5]);
		Assert.DoesNotContain("bt-lock", printed[5]);
	}

	[Fact]
	public async Task Lock_image_shows_the_picture_downloaded_from_the_address_that_Gamemanager_names()
	{
		// Port 0 lets the system pick a free port. The player is sent to it through http_proxy, so
		// the request line carries the full picture address.
		TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		proxy.Start();
		Task<string> request = Task.Run(() =>
		{
			using TcpClient client = proxy.AcceptTcpClient();
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream);
			string line = reader.ReadLine();
			// Reads the request headers up to the blank line that ends them, then answers.
			while (reader.ReadLine() != "")
			{
			}
			// The reply is only a 24-byte PNG header. That is the least the WWW stub needs to read
			// the size, which the test expects to print as 64x32.
			byte[] png = Encoding.Latin1.GetBytes("\x89PNG\r\n\x1a\n\0\0\0\rIHDR\0\0\0\x40\0\0\0\x20");
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 24\r\nConnection: close\r\n\r\n"));
			stream.Write(png);
			return line;
		});
		string[] printed = Player.Run("goToPlay2", env: "http_proxy=http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
		Assert.StartsWith("GET http://assets.example/game/unlock_hair.png ", await request);
		Assert.Contains("\nLockReviewLabel: 64x32\n", printed[1]);
		proxy.Stop();
	}

	[Fact]
	public void Scene_flow_saves_the_outfit_shows_the_interstitial_and_opens_the_next_scene()
	{
		// Changes and scene moves alternate, so every even index from 2 to 10 is a move's screen,
		// each with an interstitial shown. The final main screen checks that all five changes were
		// kept, including the shirt chosen before startGame and the bag changed on CompleteScene.
		string[] printed = Player.Run("OnChangeShirt startGame OnChangePant goToPlay2 OnChangeNeck goToPlay3 OnChangeShoes goToComplete OnChangeBag goToMainMenu");
		string[] scenes = { "PlayScene1", "PlayScene2", "PlayScene3", "CompleteScene", "MainScene" };
		for (int i = 0; i < scenes.Length; i++)
		{
			Assert.Contains("Ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown\n", printed[2 + 2 * i]);
			Assert.Contains("== " + scenes[i] + "\n", printed[2 + 2 * i]);
		}
		Assert.Contains("\nNeck: Neck2\nShirt: Shirt2\nPant: Pant2\nShoes: Shoes2\nbag: bag2\n", printed[10]);
	}

	/// <summary>
	/// Each row gives the weather taps made on MainScene before goToComplete, with the background
	/// and particle object expected. A null means that no Particles line appears at all.
	/// </summary>
	[Theory]
	[InlineData("", "WeatherBackground1", "Particles3")]
	[InlineData("OnChangeWeather", "WeatherBackground2", null)]
	[InlineData("OnChangeWeather OnChangeWeather", "WeatherBackground3", "Particles1")]
	[InlineData("OnChangeWeather OnChangeWeather OnChangeWeather", "WeatherBackground4", "Particles2")]
	public void Finished_look_swaps_the_GUI_and_shows_the_background_and_particles_of_the_weather(string weather, string background, string particles)
	{
		string[] printed = Player.Run(weather + " goToComplete");
		string complete = printed[printed.Length - 1];
		// GUIObject2 showing while GUIObject1 and GUIObjectToHide are absent is the swap of the
		// GUI.
		Assert.Contains("\nBackgroundScreen: " + background + "\nGUIObject2: GUIObject2\n", complete);
		Assert.DoesNotContain("GUIObjectToHide", complete);
		Assert.DoesNotContain("GUIObject1", complete);
		Assert.Equal(particles != null, complete.Contains("Particles"));
		if (particles != null)
			Assert.Contains("\n" + particles + ": " + particles + "\n", complete);
	}

	[Fact]
	public void More_games_opens_moregameurl()
	{
		Assert.StartsWith("moreGame\nOpenURL: market://search?q=pub:PrideVex\n", Player.Run("moreGame")[1]);
	}

	[Theory]
	[InlineData("-screen-width 720 -screen-height 1280", "0.86445")]
	[InlineData("-screen-width 1000 -screen-height 1000", "1.017")]
	public void Background_fit_scales_the_width_by_the_screens_aspect_ratio(string screen, string scale)
	{
		// The screen flags go on the player's command line, where Main applies them before the
		// first scene loads.
		Assert.EndsWith("\nBackGround scale: " + scale + "\n", Player.Run("", screen)[0]);
	}

	[Fact]
	public void Sound_plays_the_music_once_across_scenes_and_toggles_it_with_the_button()
	{
		// printed[0] shows the music starting at launch. Two soundAction taps stop it and start it
		// again while swapping the button sprite. printed[5] is a soundAction in PlayScene1, and
		// returning to MainScene in printed[6] must not start the music again.
		string[] printed = Player.Run("soundAction soundAction PlayCaptureSound startGame soundAction goToMainMenu");
		Assert.Contains("Sound: plays Music\n", printed[0]);
		Assert.Contains("Sound: stops Music\n", printed[1]);
		Assert.Contains("\nbt-sound: soundOff\n", printed[1]);
		Assert.Contains("Sound: plays Music\n", printed[2]);
		Assert.Contains("\nbt-sound: soundOn\n", printed[2]);
		Assert.Contains("Sound: plays CaptureSound\n", printed[3]);
		Assert.Contains("Sound: stops Music\n", printed[5]);
		Assert.Contains("== MainScene\n", printed[6]);
		Assert.DoesNotContain("Sound: plays", printed[6]);
	}

	[Fact]
	public void Sharing_opens_the_Facebook_and_Twitter_share_addresses_with_each_field_escaped()
	{
		// ShareManager runs inside the test process, with Console output captured, so no player is
		// started. Each query field is expected to be URL-encoded, with spaces as + and with &, #,
		// : and / escaped.
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		ShareManager.ShareOnFB("http://dushore.example/?look=1&day=2", "Du Shore", "My look", "Rain & shine");
		ShareManager.Share("My look #DuShore", "http://dushore.example/", "PrideVex", "fr");
		Assert.Equal("OpenURL: http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fdushore.example%2F%3Flook%3D1%26day%3D2&name=Du+Shore&caption=My+look&description=Rain+%26+shine\n"
			+ "OpenURL: http://twitter.com/intent/tweet?text=My+look+%23DuShore&url=http%3A%2F%2Fdushore.example%2F&related=PrideVex&lang=fr\n", printed.ToString());
	}
}
