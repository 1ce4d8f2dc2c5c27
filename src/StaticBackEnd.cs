using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Posts a call to the back end: the form field "function" holds the BackEndCalls number and each
/// parameter goes in a field of its own name. The JSON answer, read into the callback's type, goes
/// to onSuccess; a failed request calls onError. showLoading shows GameInfo's loading indicator for
/// the call's length; EndLoading pairs StartLoading only on the scene that started the call, and on
/// another scene only the indicator is hidden.
/// </summary>
public static class StaticBackEnd {
	/// <summary>
	/// The back end's address, a setting of the host.
	/// </summary>
	public static string address = "http://localhost:8080/";

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<bool> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<User> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, bool showLoading, Action<User> onSuccess, Action onError) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<List<User>> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<List<Sticker>> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<List<int>> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<Achievement> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	public static IEnumerator CallBackEndFunction(BackEndCalls function, List<BackEndParameter> parameters, Action<List<Achievement>> onSuccess, Action onError, bool showLoading = false) {
		return Call(function, parameters, onSuccess, onError, showLoading);
	}

	static IEnumerator Call<T>(BackEndCalls function, List<BackEndParameter> parameters, Action<T> onSuccess, Action onError, bool showLoading) {
		WWWForm form = new WWWForm();
		form.AddField("function", ((int)function).ToString());
		for (int i = 0; i < parameters.Count; i++) {
			form.AddField(parameters[i].name, parameters[i].value);
		}

		string scene = Application.loadedLevelName;
		if (showLoading) {
			GameInfo.gameInfo.StartLoading();
		}

		WWW www = new WWW(address, form);
		yield return www;

		if (showLoading && Application.loadedLevelName == scene) {
			GameInfo.gameInfo.EndLoading();
		}
		else if (showLoading) {
			GameInfo.gameInfo.loading.SetActive(false);
		}

		if (www.error != null) {
			Debug.Log(function + " failed: " + www.error);
			onError();
		}
		else {
			onSuccess(JsonConvert.DeserializeObject<T>(www.text));
		}
	}
}
