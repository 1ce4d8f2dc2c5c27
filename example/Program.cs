// The start: does the host's part of Unity. It starts the back-end stand-in on a loopback port,
// registers the scenes, opens the first one and reads typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BackEnd;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	static BackEndServer server;

	public static void Main()
	{
		string password = Guid.NewGuid().ToString("N").Substring(0, 8);
		Start("admin@cards.test", password);
		Console.WriteLine("back end at " + StaticBackEnd.address + "; admin account: admin@cards.test, password " + password);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
		server.Dispose();
	}

	/// <summary>
	/// A fresh engine and back end, with the first scene open.
	/// </summary>
	public static void Start(string adminEmail, string adminPassword)
	{
		server?.Dispose();
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new BackEndServer(port, adminEmail, adminPassword);
		StaticBackEnd.address = server.Address;
		SceneManager.Reset();
		Scenes.Register();
		SceneManager.Open(Scenes.First);
		SceneManager.Frame(0);
	}

	/// <summary>
	/// Runs one typed command, then frames with no time passing until the calls it started are
	/// answered.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			Run(words, string.Join(" ", words.Skip(1)));
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot " + line + ": " + e.Message);
		}
	}

	static void Run(string[] words, string rest)
	{
		switch (words[0])
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 10); i > 0; i--) SceneManager.Frame(0.1f);
				break;
			case "show":
				Console.WriteLine("scene " + Application.loadedLevelName);
				foreach (GameObject root in SceneManager.GetRootGameObjects()) Show(root, "");
				return;
			case "load":
				Application.LoadLevel(rest);
				break;
			case "click":
				Click(Find(words.Skip(1).ToArray(), out int _));
				break;
			case "type":
				int used;
				GameObject field = Find(words.Skip(1).ToArray(), out used);
				field.GetComponent<Text>().text = string.Join(" ", words.Skip(1 + used));
				field.GetComponent<InputField>()?.onValueChanged.Invoke();
				break;
			case "call":
				Call(words.Skip(1).ToArray());
				break;
			default:
				Console.WriteLine("commands: call OBJECT METHOD [ARG], click OBJECT, type OBJECT TEXT, wait SECONDS, show, load SCENE");
				return;
		}
		for (int frames = 0; frames == 0 || (SceneManager.busy && frames < 50); frames++) SceneManager.Frame(0);
	}

	/// <summary>
	/// An active object by name or by the end of its path ("Card1/Star"); NAME#N is the N-th of them.
	/// </summary>
	public static GameObject Find(string name)
	{
		int mark = name.LastIndexOf('#');
		int index = 0;
		if (mark > 0 && int.TryParse(name.Substring(mark + 1), out int n))
		{
			index = n - 1;
			name = name.Substring(0, mark);
		}
		string[] path = name.Split('/');
		return SceneManager.All().Where(g => g.activeInHierarchy && EndsWith(g.transform, path, path.Length - 1)).ElementAtOrDefault(index);
	}

	static bool EndsWith(Transform t, string[] path, int last)
	{
		return last < 0 || (t != null && t.gameObject.name == path[last] && EndsWith(t.parent, path, last - 1));
	}

	static GameObject Find(string[] words, out int used)
	{
		for (used = words.Length; used > 0; used--)
		{
			GameObject found = Find(string.Join(" ", words.Take(used)));
			if (found != null) return found;
		}
		throw new ArgumentException("no active object " + string.Join(" ", words));
	}

	static void Click(GameObject target)
	{
		Button button = target.GetComponent<Button>();
		Toggle toggle = target.GetComponent<Toggle>();
		if (button != null && button.interactable) button.onClick.Invoke();
		else if (toggle != null)
		{
			// Toggles beside it make one group: it turns on and they turn off.
			Transform parent = target.transform.parent;
			Toggle[] group = parent == null ? new Toggle[0] : Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<Toggle>()).Where(t => t != null && t != toggle).ToArray();
			foreach (Toggle other in group) other.isOn = false;
			toggle.isOn = group.Length > 0 || !toggle.isOn;
			toggle.onValueChanged.Invoke();
		}
		else Console.WriteLine(target.name + " takes no click now");
	}

	/// <summary>
	/// A UI event: the method of one of the object's behaviours, with ARG read as an object's name,
	/// a number, text or JSON by the parameter's type.
	/// </summary>
	static void Call(string[] words)
	{
		GameObject target = Find(words, out int used);
		string method = words.ElementAtOrDefault(used);
		string arg = string.Join(" ", words.Skip(used + 1));
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = behaviour.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg.Length > 0 ? 1 : 0));
			if (m == null) continue;
			object[] args = new object[0];
			if (arg.Length > 0)
			{
				Type type = m.GetParameters()[0].ParameterType;
				args = new[] { type == typeof(GameObject) ? Find(arg) : type == typeof(string) ? arg : type.IsPrimitive ? Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) : JsonConvert.DeserializeObject(arg, type) };
			}
			try
			{
				m.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception: " + e.InnerException);
			}
			return;
		}
		Console.WriteLine(target.name + " has no method " + method);
	}

	static void Show(GameObject go, string indent)
	{
		if (!go.activeSelf) return;
		string line = indent + go.name;
		Text text = go.GetComponent<Text>();
		UILabel label = go.GetComponent<UILabel>();
		Image image = go.GetComponent<Image>();
		Button button = go.GetComponent<Button>();
		Toggle toggle = go.GetComponent<Toggle>();
		Animator animator = go.GetComponent<Animator>();
		if (animator != null && animator.state.Length > 0) line += " (" + animator.state + ")";
		if (text != null) line += " \"" + text.text + "\"";
		if (label != null) line += " \"" + label.text + "\"";
		if (image != null && image.sprite != null) line += " <" + image.sprite.name + ">";
		if (button != null) line += button.interactable ? " [button]" : " [button off]";
		if (toggle != null) line += toggle.isOn ? " [on]" : " [off]";
		Console.WriteLine(line);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
