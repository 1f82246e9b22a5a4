using System;
using System.Linq;
using CalteZa;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one at a time on the engine stand-in's static scene.
public class JobTests
{
    /// <summary>
    /// Every test instance gets the same singleton, so ARHasDate, the date and userinfo carry over
    /// between tests.
    /// </summary>
    GameCore core = GameCore.Instance;

    [Fact]
    public void DrawsThreeCardsWithTheirMeanings()
    {
        core.GenerateSectedCards();
        string text = Resources.Load<TextAsset>("Texts/card").text;
        // Counting distinct names checks that the three cards differ.
        Assert.Equal(3, core.SelectedCards.Select(c => c.cardModel.name).Distinct().Count());
        // Each card's up line must be followed directly by its down line in the card text.
        Assert.All(core.SelectedCards, c => Assert.Contains($"{c.cardModel.name},up,{c.cardModel.upDetail}\n{c.cardModel.name},down,{c.cardModel.downDetail}", text));
    }

    [Fact]
    public void FortuneAndWeekWordFollowTheDate()
    {
        core.ARHasDate = false;
        Assert.Null(core.GetWeekWord());
        (core.ARHasDate, core.ARCurrentDate, core.userinfo.key_xingzuo_index) = (true, new DateTime(2026, 2, 1), 0);
        Assert.Equal("32", core.GetDailyFortune().description);
        string[] words = Resources.Load<TextAsset>("Texts/week_words").text.Split('\n');
        // With no SEED key the seed is 0; the test expects the entry at index 5, and 1 February
        // 2026, a Sunday, falls in ISO week 5.
        new System.Random(PlayerPrefs.GetInt("SEED")).Shuffle(words);
        Assert.Equal(words[5], core.GetWeekWord());
        core.ARCurrentDate = new DateTime(2024, 12, 31);
        Assert.Equal("365", core.GetDailyFortune().description);
        // 3 January 2021 is a Sunday still in week 53 of 2020, and 31 December 2018 is the Monday
        // that starts week 1 of 2019.
        Assert.Equal((53, 1), (GameCore.GetIso8601WeekOfYear(new DateTime(2021, 1, 3)), GameCore.GetIso8601WeekOfYear(new DateTime(2018, 12, 31))));
    }

    static bool LoadingShownAfterStart(string product)
    {
        // Clearing the scene drops earlier objects, and the engine skips their pending coroutines
        // because their owners have left the scene.
        SceneManager.LoadScene("AR");
        PlayerPrefs.SetString("currentARProduct", product);
        GameObject arCamera = new GameObject("ARCamera");
        arCamera.AddComponent<Vuforia.VuforiaBehaviour>();
        GameObject loading = arCamera.AddComponent<NativeCommunicationScript>().loading = new GameObject("Loading");
        arCamera.AddComponent<LoadDataBaseScript>();
        Engine.Run(0.1f);
        // False means something hid the loading view within those ten frames.
        return loading.activeSelf;
    }

    [Fact]
    public void BirthdayPutsACakeOnTheCoverAndVideosOnThePages()
    {
        // The nickname reaches userinfo only through PlayerPrefs, while gender is set directly;
        // the checks below expect both afterwards.
        PlayerPrefs.SetString("key_nickname", "Ann");
        core.userinfo.key_gender = 2;
        Assert.False(LoadingShownAfterStart("birthday"));
        Assert.Equal(("Ann", 2, 10), (core.userinfo.key_nickname, core.userinfo.key_gender, Object.FindObjectsOfType<Vuforia.TurnOffBehaviour>().Length));
        Transform cake = Object.FindObjectOfType<CakeBehavour>().transform;
        Assert.Equal(("cake", 1.7f, "cover"), (cake.name, cake.localScale.x, cake.parent.GetComponent<CakeTrackableEventHandler>().name));
        // Only autoplaying videos whose parent has a TrackableEventHandler count; item8 is not
        // among those expected.
        var videos = Object.FindObjectsOfType<VideoPlaybackBehaviour>().Where(v => v.m_autoPlay && v.transform.parent.GetComponent<TrackableEventHandler>() != null);
        Assert.Equal("item1 item2 item3 item4 item5 item6 item7 item9", string.Join(" ", videos.Select(v => v.transform.parent.name)));
        // The third match in scene order, under item3.
        Assert.Equal("Greece.mp4", videos.ElementAt(2).m_path);
    }

    [Fact]
    public void MissingDatasetIsLoggedAndLoadingStillCloses()
    {
        var errors = new System.IO.StringWriter();
        // The stub's Debug.LogError writes to Console.Error, which stays redirected for the rest
        // of the run.
        Console.SetError(errors);
        // No dataset file exists for this product, so DataSet.Load returns false, yet the loading
        // view must still be hidden.
        Assert.False(LoadingShownAfterStart("none"));
        Assert.Contains("Failed to load dataset", errors.ToString());
    }

    [Fact]
    public void SceneChangesOnceTheCameraHasFaded()
    {
        Fading fading = new GameObject("Main Camera").AddComponent<Fading>();
        fading.gameObject.AddComponent<Camera>();
        fading.StartCoroutine(fading.LoadSceneWithFade(1, "Main"));
        // After 50 frames the scene must not have changed yet; 60 more make 110, by which time the
        // scene is Main and alpha has reached 1.
        Engine.Run(0.5f);
        Assert.NotEqual("Main", SceneManager.GetActiveScene().name);
        Engine.Run(0.6f);
        Assert.Equal(("Main", 1f), (SceneManager.GetActiveScene().name, MathF.Round(fading.alpha, 2)));
    }

    [Fact]
    public void MagicArrayTurnsThirtyDegreesASecond()
    {
        Transform magicArray = new GameObject("MagicArray").AddComponent<MagicArrayRotateScript>().transform;
        Engine.Run(1);
        // One second is 100 frames, so 30 degrees means 0.3 degrees a frame.
        Assert.Equal(30, MathF.Round(magicArray.eulerAngles.z));
    }
}
