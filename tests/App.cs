using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The app as the example starts it, fresh for each test, with what it prints captured.
/// </summary>
public abstract class App : IDisposable
{
	protected const string AdminEmail = "admin@cards.test";
	protected const string AdminPassword = "secret";
	protected const string ClientEmail = "ann@shop.com";
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected App()
	{
		Console.SetOut(output);
		Host.Start(AdminEmail, AdminPassword);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Printed
	{
		get { return output.ToString(); }
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	protected static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static bool Shown(string name)
	{
		return Find(name) != null;
	}

	/// <summary>
	/// A back-end call as another device would make it, answered as T.
	/// </summary>
	protected static T Ask<T>(BackEndCalls call, params string[] fields)
	{
		WWWForm form = new WWWForm();
		form.AddField("function", ((int)call).ToString());
		for (int i = 0; i < fields.Length; i += 2) form.AddField(fields[i], fields[i + 1]);
		return JsonConvert.DeserializeObject<T>(new WWW(StaticBackEnd.address, form).text);
	}

	/// <summary>
	/// From the first scene to the login scene with the disclaimer accepted.
	/// </summary>
	protected void ToLogin()
	{
		Run("wait 4.5", "click Accept", "wait 0.2");
	}

	/// <summary>
	/// A new account through the login scene, ending on the main scene.
	/// </summary>
	protected void SignUp(string email)
	{
		ToLogin();
		Run("type EmailInput " + email, "click ChooseFood", "click Next", "click Confirm", "wait 0.1");
	}

	/// <summary>
	/// A client account with no password, made on the back end.
	/// </summary>
	protected static void AddClient()
	{
		Ask<bool>(BackEndCalls.NewUser, "email", ClientEmail, "accessType", "0", "area", "Retail", "password", "0");
	}

	/// <summary>
	/// A client past the tutorial, with these cards besides the first ones, on the main scene.
	/// </summary>
	protected void LogInClient(string cardIDs = "")
	{
		AddClient();
		if (cardIDs.Length > 0) Ask<bool>(BackEndCalls.GiveAnyStickers, "email", ClientEmail, "stickerIDs", cardIDs);
		PlayerPrefsManager.SetTutorial();
		ToLogin();
		Run("type EmailInput " + ClientEmail, "click Next", "wait 1.1");
	}

	protected void LogInAdmin()
	{
		ToLogin();
		Run("type EmailInput " + AdminEmail, "click Next", "type PasswordInput " + AdminPassword, "click EnterPassword", "wait 1.5");
	}
}
