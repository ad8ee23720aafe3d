using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: plays the engine host's part. It builds the splash scene, then each scene that a
/// script loads, presses the buttons typed on standard input and prints what the screen shows.
/// </summary>
public static class Program {

	public static void Main(string[] args){
		if(!PlayerPrefs.HasKey("info")){
			// The game's menu writes the first save; it is not part of these files.
			PlayerInfo info = new PlayerInfo{ money = 2000, damage = 3, zoom = 2, range = 1, stability = 2, clip = 4,
				skins = new List<bool>{ true, false, true } };
			PlayerPrefs.SetString("info", info.Serialize());
			Console.WriteLine("No save in PlayerPrefs: wrote a starting one.");
		}
		bool running = true;
		Engine.loadScene = level => {
			running = Scenes.Load(level);
			Console.WriteLine("Level "+level+(running ? " loaded." : " is not built here; the end."));
		};
		Scenes.Ads();
		Scenes.Make("Splash").AddComponent<SkipScene>().scene = args.Length > 0 ? args[0] : "Upgrades";
		string line = "";
		while(line != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length > 0){
				foreach(GameObject o in Engine.objects.ToArray()){
					o.SendMessage(words[0], words.Length > 1 ? (object)int.Parse(words[1]) : null);
				}
			}
			Engine.Run(1f);
			Show();
			line = running ? Console.ReadLine() : null;
		}
	}

	static void Show(){
		Console.WriteLine("--- "+Application.loadedLevelName+" at "+Time.time+" s");
		foreach(GameObject o in Engine.objects){
			if(!o.activeSelf){
				continue;
			}
			if(o.GetComponent<UILabel>()){
				Console.WriteLine(o.name+": "+o.GetComponent<UILabel>().text);
			}
			if(o.GetComponent<UISlider>()){
				Console.WriteLine(o.name+": "+o.GetComponent<UISlider>().value);
			}
			if(o.GetComponent<UITexture>()){
				Console.WriteLine(o.name+": alpha "+o.GetComponent<UITexture>().alpha);
			}
		}
	}
}
