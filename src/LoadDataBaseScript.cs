/*
 * Loads a Vuforia tracking dataset once Vuforia has started and, for the birthday product,
 * attaches AR content to its trackables. Start registers LoadDataSet as the started callback.
 * LoadDataSet refreshes the user info and loads and activates the dataset named by
 * GameCore.currentARProduct. When that name is "birthday" it runs setupBirthdayDatas, then closes
 * the loading view through NativeCommunicationScript on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadDataBaseScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Vuforia.VuforiaBehaviour vuforia = FindObjectOfType<Vuforia.VuforiaBehaviour> ();
		vuforia.RegisterVuforiaStartedCallback (LoadDataSet);
	}

	//加载 数据库
	Vuforia.DataSet initialDataSet (string name)
	{
		Vuforia.ObjectTracker objectTracker = Vuforia.TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker> ();
		Vuforia.DataSet dataset = objectTracker.CreateDataSet ();
		if (dataset.Load (name)) {
			// The tracker is stopped around activation and restarted afterwards; failures are only
			// logged, and the dataset is returned even when loading failed.
			objectTracker.Stop ();
			if (!objectTracker.ActivateDataSet (dataset)) {
				Debug.Log ("<color=yellow>Failed to Activate DataSet: birthday </color>");
			}
			if (!objectTracker.Start ()) {
				Debug.Log ("<color=yellow>Tracker Failed to Start.</color>");
			}
		} else {
			Debug.LogError ("<color=yellow>Failed to load dataset: ' Canlendar '</color>");
		}
		return dataset;
	}

	//输入用户数据 初始化 各种AR内容
	void setupBirthdayDatas ()
	{
		Vuforia.StateManager sm = Vuforia.TrackerManager.Instance.GetStateManager ();//获取跟踪点管理器
		IEnumerable<Vuforia.TrackableBehaviour> tbs = sm.GetTrackableBehaviours ();//获取所有跟踪点

		string[] countryNames = new string[]{ 
			"France",
			"Italy",
			"Greece",
			"Japan",
			"China",
			"UK",
			"Korea",
			"???",
			"Thailand",
		};

		foreach (Vuforia.TrackableBehaviour b in tbs) {
			// Only trackables still carrying the default GameObject name are handled; renaming
			// them means a later pass will not process them twice.
			if (b.name == "New Game Object") {  
				// change generic name to include trackable name
				b.gameObject.name = b.TrackableName;
				b.gameObject.AddComponent<Vuforia.TurnOffBehaviour> ();

				//添加 AR响应脚本

				if (b.TrackableName == "cover") {
					b.gameObject.AddComponent<CakeTrackableEventHandler> ();
					GameObject c = GameObject.Instantiate (Resources.Load ("Prefabs/u2") as GameObject);
					c.AddComponent<CakeBehavour> ();
					c.transform.parent = b.gameObject.transform;
					c.transform.localScale = new Vector3 (1.7f, 1.7f, 1.7f);
					c.name = "cake";
				} else {
					// Other trackables are named "itemN", and N picks the video from countryNames,
					// e.g. "item3" plays Greece.mp4; item8 gets no handler or video.
					int indx = int.Parse (b.TrackableName.Replace ("item", string.Empty));
					if (indx == 8)
						continue;
					b.gameObject.AddComponent<TrackableEventHandler> ();
					GameObject newVideoPlayer = GameObject.Instantiate (Resources.Load ("Prefabs/video") as GameObject); 
					VideoPlaybackBehaviour VideoPlayer = newVideoPlayer.GetComponent<VideoPlaybackBehaviour> ();
					VideoPlayer.m_autoPlay = true;
					VideoPlayer.m_path = countryNames [indx - 1] + ".mp4";
					VideoPlayer.m_playTexture = null; 
					VideoPlayer.m_busyTexture = null;
					VideoPlayer.m_errorTexture = null;
					newVideoPlayer.transform.parent = b.gameObject.transform;
				}
			}
		}
	}


	void LoadDataSet ()
	{
		gameObject.GetComponent<NativeCommunicationScript> ().UpdateUserInfo ();
		initialDataSet (CalteZa.GameCore.Instance.currentARProduct);

		if (CalteZa.GameCore.Instance.currentARProduct == "birthday") {
			setupBirthdayDatas ();
		}

        gameObject.GetComponent<NativeCommunicationScript>().CloseLoading();
	}


	// Update is called once per frame
	void Update ()
	{
	
	}



}
