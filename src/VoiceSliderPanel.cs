/*
 * Toggles its own GameObject and displays caller-supplied values on the assigned slider, which
 * opens at zero.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class VoiceSliderPanel : MonoBehaviour
{
	public void Show()
	{
		// Cleared before activation so a value from an earlier showing is not displayed.
		this.slider.value = 0f;
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void ShowVoiceChange(float value)
	{
		this.slider.value = value;
	}

	public UISlider slider;
}
