// Plays the host's part: the native app's data, the scene, then GameCore as the app's screens call it.
using System;
using System.Linq;
using CalteZa;
using UnityEngine;
using UnityEngine.SceneManagement;

// The first argument sets currentARProduct (default birthday), which UpdateUserInfo copies into
// GameCore; the third sets key_xingzuo_index and must parse as an integer.
PlayerPrefs.SetString("currentARProduct", args.Length > 0 ? args[0] : "birthday");
PlayerPrefs.SetInt("key_xingzuo_index", args.Length > 2 ? int.Parse(args[2]) : 0);
// The Camera on this same object is the only one, so the stub's Camera.main returns it.
Fading fading = new GameObject("Main Camera").AddComponent<Fading>();
fading.gameObject.AddComponent<Camera>();
GameObject arCamera = new GameObject("ARCamera");
arCamera.AddComponent<Vuforia.VuforiaBehaviour>();
GameObject loading = arCamera.AddComponent<NativeCommunicationScript>().loading = new GameObject("Loading");
arCamera.AddComponent<LoadDataBaseScript>();
Transform magicArray = new GameObject("MagicArray").AddComponent<MagicArrayRotateScript>().transform;
// One second is 100 frames of 0.01 s: Start runs on each new script, then its Updates run, before
// the scene is read below.
Engine.Run(1);

// Children are found by scanning every Transform for this parent, since the stub keeps no child
// list; each is printed with its x scale and any video path.
foreach (Vuforia.TrackableBehaviour trackable in Vuforia.TrackerManager.Instance.GetStateManager().GetTrackableBehaviours())
    Console.WriteLine(trackable.name + string.Concat(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == trackable.transform)
        .Select(t => $": {t.name} at scale {t.localScale.x} {t.GetComponent<VideoPlaybackBehaviour>()?.m_path}")));
Console.WriteLine($"Loading view shown: {loading.activeSelf}; magic array at {magicArray.eulerAngles.z:F1} degrees");

GameCore core = GameCore.Instance;
core.ARCurrentDate = args.Length > 1 ? DateTime.Parse(args[1]) : DateTime.Today;
core.ARHasDate = true;
Console.WriteLine($"Fortune of {core.ARCurrentDate:yyyy-MM-dd}: {core.GetDailyFortune().description}; week word: {core.GetWeekWord()}");
core.GenerateSectedCards();
foreach (CardStatus card in core.SelectedCards)
    Console.WriteLine(card.cardModel.name + (card.isFlip ? " reversed: " + card.cardModel.downDetail : " upright: " + card.cardModel.upDetail));
// Runs 110 frames; the fading test expects the active scene to be Main within that span.
fading.StartCoroutine(fading.LoadSceneWithFade(1, "Main"));
Engine.Run(1.1f);
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
