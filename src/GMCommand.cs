/*
 * Unity component that needs a UIInput on its object; it holds cache path constants and a popup,
 * and triggers reconnection.
 */
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class GMCommand : MonoBehaviour {
	public const string CLIENT_PLAYER_ATTRIBUTE_CACHE = "Cache/ClientPlayerAttribute";
	public const string SERVER_PLAYER_ATTRIBUTE_CACHE = "Cache/ServerPlayerAttribute";
	public const string PLAYER_ATTRIBUTE_CACHE = "Cache/ServerFightAttribute";

	public UIPopupList attributePopup;

	/// <summary>
	/// Calls the shared LoginManager instance and neither reads nor changes this component's state.
	/// </summary>
	public void ReconnectServer() {
		Singleton<LoginManager>.Instance.Reconnect();
	}
}
