/*
 * Copies user fields and the current AR product from PlayerPrefs into GameCore's shared state, and
 * hides the loading view when asked. UpdateUserInfo leaves a value as it was when its key is
 * absent.
 */
using UnityEngine;

//与原生应用通信
public class NativeCommunicationScript : MonoBehaviour {

	public GameObject loading;

	// Each value is in PlayerPrefs under its own name; an absent key keeps it.
	public void UpdateUserInfo () {
		CalteZa.CommuncationModel user = CalteZa.GameCore.Instance.userinfo;
		user.key_birthday = PlayerPrefs.GetString ("key_birthday", user.key_birthday);
		user.key_gender = PlayerPrefs.GetInt ("key_gender", user.key_gender);
		user.key_nickname = PlayerPrefs.GetString ("key_nickname", user.key_nickname);
		user.key_type = PlayerPrefs.GetInt ("key_type", user.key_type);
		user.key_xingzuo_index = PlayerPrefs.GetInt ("key_xingzuo_index", user.key_xingzuo_index);
		CalteZa.GameCore.Instance.currentARProduct = PlayerPrefs.GetString ("currentARProduct", CalteZa.GameCore.Instance.currentARProduct);
	}

	public void CloseLoading () {
		// loading has to be assigned before this is called, as Program and the tests do when they
		// add the script, or this throws.
		loading.SetActive (false);
	}
}
