using UnityEngine;

public class StickerParameter {
	public string parameterInfo;
	public StickerParameterType parameterType;

	/// <summary>
	/// Null text and the enum default both mean leave unset. The field already holds the default,
	/// so passing it changes nothing.
	/// </summary>
	public StickerParameter(string _parameterInfo = null, StickerParameterType _parameterType = default(StickerParameterType)) {
		if (_parameterInfo != null) {
			parameterInfo = _parameterInfo;
		}
		if (_parameterType != default(StickerParameterType)) {
			parameterType = _parameterType;
		}
	}
}
