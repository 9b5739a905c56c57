// Stand-in for the ad banner plugin: no ads are fetched here; Show and Hide keep whether the banner is up.
using UnityEngine;

public class MyAdvertisment : MonoBehaviour
{
	public bool shown;

	public void Show()
	{
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}
}
