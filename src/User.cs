using UnityEngine;

/// <summary>
/// An account as the back end sends it.
/// </summary>
[System.Serializable]
public class User {
	public int ID;
	public string email;
	public string password;
	public AccessType accessType;
	public int cupons;
	public string area;
}
