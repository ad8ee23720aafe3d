using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty world at time 0 with PlayerPrefs in a new temporary file, the log
/// captured, and the proxy at a closed loopback port, so that no ad server answers.
/// </summary>
public abstract class World {
	protected StringWriter log = new StringWriter();

	protected World(){
		foreach(GameObject o in Engine.objects.ToArray()){
			UnityEngine.Object.Destroy(o);
		}
		Time.time = 0;
		Application.loadedLevelName = null;
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		Console.SetOut(log);
	}

	protected static void Save(PlayerInfo info){
		PlayerPrefs.SetString("info", info.Serialize());
	}

	protected static PlayerInfo Saved(){
		return PlayerInfo.Deserialize(PlayerPrefs.GetString("info"));
	}

	protected static object Field(object target, string name){
		return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	protected static GoogleMobileAdBanner Banner(MyAdsManager ads){
		return (GoogleMobileAdBanner)Field(ads, "banner");
	}
}
