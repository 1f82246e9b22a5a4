/*
 * A coroutine extension starts a fade on the main camera's Fading component, waits fadeDuration
 * seconds, then loads the named scene; it does nothing unless run through StartCoroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

namespace CalteZa
{
    public static class LoadSceneExtension
    {
        public static IEnumerator LoadSceneWithFade(this MonoBehaviour behaviour, float fadeDuration, String SceneName)
        {

            Fading fading = Camera.main.GetComponent<Fading>();
            fading.BeginFade(1);
            yield return new WaitForSeconds(fadeDuration);
            SceneManager.LoadScene(SceneName);
        }
    }
}
