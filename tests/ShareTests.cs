/*
 * Checks the composed share image, the tweet intent and the cross promo. ProxyTo starts
 * PromoServer on a free port serving a folder and points HttpClient's default proxy at it, so WWW
 * requests reach that local server; with GameTest's proxy on port 1 they fail instead.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Spine;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest {
	static void ProxyTo(string folder) {
		TcpListener server = PromoServer.Start(0, folder);
		// Port 0 lets the system choose a free port, which is then read back from LocalEndpoint.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
	}

	[Fact]
	public void ShareImageHasTheLastAndBestScoreDigitsAtTheirColumns() {
		Start();
		ImageComposer composer = ImageComposer.instance;
		// Digit i is a 20 by 30 sprite with red at i/10, so each drawn digit can be told apart by
		// its red.
		for(int i = 0; i < 10; i++) composer.digits[i] = Sprite.Create(Program.Blank(20, 30, new Color(i / 10f, 0, 0)), new Rect(0, 0, 20, 30), new Vector2(.5f, .5f));
		VarManager.lookup["score"].lastValue = 123;
		VarManager.lookup["score"].highestValue = 45;
		Color[] image = composer.GetImage().GetPixels();
		// These are the first columns of 1, 2, 3 from the last score 123 and 4, 5 from the best
		// 45, in an 800-pixel-wide image; a digit spans 20 columns, so x+19 is still inside it and
		// x+20 is past it.
		int[] columns = { 190, 215, 240, 540, 565 };
		for(int i = 0; i < columns.Length; i++) {
			Assert.Equal((i + 1) / 10f, image[50 * 800 + columns[i]].r);
			Assert.Equal(0, image[79 * 800 + columns[i] + 19].g);
			Assert.Equal(0, image[50 * 800 + columns[i] + 20].r);
		}
	}

	[Fact]
	public void TweetButtonWritesTheImageAndSendsItToTwitterWithMessageAndLink() {
		Start();
		VarManager.lookup["score"].lastValue = 123;
		Said();
		Tap("Tweet");
		string path = Application.persistentDataPath + "/tweet_image.png";
		Assert.Equal("Android: startActivity android.content.Intent setAction(android.content.Intent.ACTION_SEND) setPackage(com.twitter.android) addFlags(1) setType(*/*) "
			+ "putExtra(android.content.Intent.EXTRA_TEXT, I scored 123! https://play.google.com/store/apps/details?id=YOUR_BUNDLE_ID) "
			+ "putExtra(android.content.Intent.EXTRA_STREAM, androidx.core.content.FileProvider getUriForFile(com.unity3d.player.UnityPlayer.currentActivity, "
			+ "com.example.game.share, java.io.File(" + path + ")))\n", Said());
		WWW png = new WWW("file:" + path);
		Until(() => png.isDone);
		// The PNG read back must decode to exactly the composed pixels.
		Assert.Equal(ImageComposer.instance.GetImage().GetPixels(), png.texture.GetPixels());
	}

	[Fact]
	public void CrossPromoIsFetchedCachedShownAgainFromTheCacheAndOpensItsStorePage() {
		ProxyTo(AppContext.BaseDirectory);
		Start();
		Until(() => GameObject.Find("Loading") == null);
		Assert.Equal(1024, Find<SpriteRenderer>("PromoImage").sprite.texture.width);
		Tap("CrossPromo");
		Assert.EndsWith("Application: open https://play.google.com/store/apps/details?id=com.example.othergame\n", Said());

		// Restart keeps the data folder, and with the proxy back on port 1 the promo must come
		// from the cache.
		Restart();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		Start();
		Until(() => GameObject.Find("Loading") == null);
		Assert.Equal(1024, Find<SpriteRenderer>("PromoImage").sprite.texture.width);
		Tap("CrossPromo");
		Assert.EndsWith("details?id=com.example.othergame\n", Said());
	}

	[Fact]
	public void CrossPromoThatFailsOrIsNotJsonStaysLoadingWithNoCache() {
		Start();
		// A condition that is never true runs Until for its full 300 frames.
		Until(() => false);
		Assert.NotNull(GameObject.Find("Loading"));

		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "cross.json"), "<html>not found</html>");
		ProxyTo(folder);
		Restart();
		Start();
		bool logged = false;
		Until(() => logged = Said().Contains("Error: Error in cross promo"));
		Assert.True(logged);
		Assert.NotNull(GameObject.Find("Loading"));
		Assert.False(File.Exists(Application.persistentDataPath + "/crosspromo.png"));
	}
}
