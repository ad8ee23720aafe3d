/*
 * Tests MyAdsManager on a fresh splash-scene ad object made in each constructor. Its effects are
 * read from the log text that the ad SDKs print. Serve answers a single HTTP request on a loopback
 * port. Pointing HttpClient.DefaultProxy at that port makes WWW's settings fetch arrive there, so
 * a test chooses the server's reply without any network. Interstitials counts printed AdMob
 * interstitial shows, and Shown uses that count to list the call numbers of ShowFullScreen that
 * produced an ad.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AdsTests : World {
	MyAdsManager ads;
	string request;

	public AdsTests(){
		ads = Scenes.Ads();
	}

	/// Answers one request on a loopback port with the body.
	int Serve(string body){
		// Port 0 lets the system choose a free port, which is read back from LocalEndpoint once
		// the listener has started.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Task.Run(() => {
			using(TcpClient client = server.AcceptTcpClient()){
				StreamReader reader = new StreamReader(client.GetStream());
				// A proxy receives the absolute URL in the request line, which lets the settings
				// test check the exact address asked for.
				request = reader.ReadLine();
				// The headers are discarded up to the blank line before the reply. Content-Length
				// counts chars, which equals the byte count for these ASCII bodies.
				while(!string.IsNullOrEmpty(reader.ReadLine())){}
				client.GetStream().Write(Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: "+body.Length+"\r\nConnection: close\r\n\r\n"+body));
			}
			server.Stop();
		});
		return ((IPEndPoint)server.LocalEndpoint).Port;
	}

	int Interstitials(){
		// Splitting on the phrase yields one piece more than the number of times it occurs.
		return log.ToString().Split("AdMob: interstitial shown").Length-1;
	}

	List<int> Shown(MyAdsManager.SceneType type, int calls){
		List<int> shown = new List<int>();
		// Call numbers start at 1, so { 3, 6 } means the third and sixth calls showed an ad.
		for(int i = 1; i <= calls; i++){
			int before = Interstitials();
			ads.ShowFullScreen(type);
			if(Interstitials() > before){
				shown.Add(i);
			}
		}
		return shown;
	}

	[Fact]
	public void UnpaidPlayerGetsAdMobWithTheSecondBannerHiddenAndTheOtherNetworks(){
		Engine.Run(0.5f);
		Assert.True(ads.showAds);
		Assert.Contains("AdMob: started with YOUR_ADMOB_BANNER_ID_2", log.ToString());
		// The banner is expected hidden here even though CreateAdBanner returns it in the shown
		// state.
		Assert.False(Banner(ads).shown);
		Assert.Contains("Unity Ads: started", log.ToString());
		Assert.Contains("AdBuddiz: ads cached", log.ToString());
	}

	[Fact]
	public void PaidPlayerGetsNoAds(){
		// The constructor's ad object is destroyed first, so only the one made after the key is
		// written runs Start.
		UnityEngine.Object.Destroy(ads.gameObject);
		PlayerPrefs.SetInt("njsfenjenfdjde", 7);
		ads = Scenes.Ads();
		Engine.Run(0.5f);
		Assert.False(ads.showAds);
		Assert.Null(Banner(ads));
	}

	[Fact]
	public void SettingsFromTheAdServerSetTimingAndThePool(){
		// Single quotes become double quotes after concatenation. Chances 1, 2 and 3 give the pool
		// { 0, 0, 1, 2, 2, 2 }, so AdMob is 0 with two entries, Unity Ads is 1 with one, and
		// AdBuddiz is 2 with three.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:"+Serve(("{'version':'1.0','timeoutBanner':2,'timeoutFull':5,'single':2,'wave':4,'pause':6,'menu':7,'ads':0.5,"
			+"'unityAdsChance':1,'adMobChance':2,'adBuddizChance':3,'offerText':'Half price','showMyAds':0}").Replace('\'', '"')));
		Engine.Run(0.5f);
		Assert.Equal("GET http://ads.example/sniperAds.txt HTTP/1.1", request);
		MyAdsManager.AdClass m = ads.mainAds;
		Assert.Equal("2 5 2 4 6 7", string.Join(" ", m.showAdsAferSecondsBanners, m.showAdsAferSecondsFullscreen, m.showEveryXCallsSinglePlayerGame, m.showEveryXWaves, m.showEveryXPauses, m.showEveryXCallsMenus));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("adsOne"));
		Assert.Equal("Half price", ads.offerText);
		Assert.Equal(new[]{ 0, 0, 1, 2, 2, 2 }, ads.whatAds);
	}

	[Fact]
	public void WithoutAServerThePoolHoldsEightAdMobEntries(){
		Engine.Run(0.5f);
		// Eight zeros means all AdMob, by the mapping in the settings test.
		Assert.Equal(new int[8], ads.whatAds);
		Assert.Equal(3, ads.mainAds.showEveryXCallsMenus);
		Assert.False(PlayerPrefs.HasKey("adsOne"));
	}

	[Fact]
	public void FullScreenAdsShowOnTheLastCallOfEachIntervalAfterTheTimeout(){
		// The full-screen timeout lies between 5 and 10.5 s. After it, the defaults show menus
		// every third call, single-player games every call, waves every third call and pauses
		// every fifth call.
		Engine.Run(5f);
		Assert.Empty(Shown(MyAdsManager.SceneType.menu, 3));
		Engine.Run(5.5f);
		Assert.Equal(new[]{ 3, 6 }, Shown(MyAdsManager.SceneType.menu, 6));
		Assert.Equal(new[]{ 1, 2 }, Shown(MyAdsManager.SceneType.singleplayer, 2));
		Assert.Equal(new[]{ 3, 6 }, Shown(MyAdsManager.SceneType.wave, 6));
		Assert.Equal(new[]{ 5 }, Shown(MyAdsManager.SceneType.pause, 5));
	}

	[Fact]
	public void AReplyWithoutAnIntervalOrNetworksShowsNoAdForThatTypeAndAdMobForTheOthers(){
		// The reply sets only the single-player interval, and the test expects menus to show
		// nothing within three calls.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:"+Serve("{\"single\":1}"));
		Engine.Run(0.5f);
		Assert.Empty(Shown(MyAdsManager.SceneType.menu, 3));
		Assert.Equal(new[]{ 1, 2 }, Shown(MyAdsManager.SceneType.singleplayer, 2));
	}

	class Receiver : MonoBehaviour {
		public int reward;

		/// <summary>
		/// This method is private, but SendMessage looks up non-public methods too.
		/// Advertisement.Show reports Finished at once, so the reward arrives before
		/// ShowRewardedUnityAd returns.
		/// </summary>
		void RewardCallback(int amount){
			reward = amount;
		}
	}

	[Fact]
	public void RewardedAdSendsTheRewardToItsTarget(){
		Engine.Run(0.5f);
		Receiver target = Scenes.Make("Target").AddComponent<Receiver>();
		ads.ShowRewardedUnityAd(target.gameObject);
		Assert.Equal(20, target.reward);
	}
}
