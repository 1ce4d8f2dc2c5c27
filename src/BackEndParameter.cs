/// <summary>
/// One named value of a back-end call, sent as a form field of that name.
/// </summary>
public class BackEndParameter {
	public string name;
	public string value;

	public BackEndParameter(string _name, string _value) {
		name = _name;
		value = _value;
	}
}
