// Stand-in for the Vuforia AR engine: no camera, so nothing is ever tracked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia;

public class VuforiaBehaviour : MonoBehaviour
{
    Action startedCallbacks;

    public void RegisterVuforiaStartedCallback(Action callback) => startedCallbacks += callback;

    /// <summary>
    /// Callbacks run on the first Update after registration even though no camera starts, unlike
    /// Vuforia, which calls them once its engine has started.
    /// </summary>
    void Update()
    {
        startedCallbacks?.Invoke();
        startedCallbacks = null;
    }
}

public class TrackerManager
{
    public static TrackerManager Instance { get; } = new();

    public T GetTracker<T>() where T : ObjectTracker, new() => new();
    public StateManager GetStateManager() => new();
}

public class ObjectTracker
{
    public DataSet CreateDataSet() => new();
    public bool ActivateDataSet(DataSet dataSet) => true;
    public bool Start() => true;
    public void Stop() { }
}

public class DataSet
{
    // Reads StreamingAssets/QCAR/NAME.xml beside the program.
    public bool Load(string name)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "QCAR", name + ".xml");
        if (!File.Exists(file)) return false;
        foreach (XElement target in XDocument.Load(file).Descendants("ImageTarget"))
            new GameObject("New Game Object").AddComponent<TrackableBehaviour>().TrackableName = (string)target.Attribute("name");
        return true;
    }
}

public class StateManager
{
    public IEnumerable<TrackableBehaviour> GetTrackableBehaviours() => UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>();
}

public class TrackableBehaviour : MonoBehaviour
{
    public string TrackableName { get; internal set; }
}

public class TurnOffBehaviour : MonoBehaviour { }
