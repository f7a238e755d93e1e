// Stand-in for the ad caller (AdCallerScript): shows no ads and logs the banner's removal.
using UnityEngine;

public class AdCallerScript : MonoBehaviour
{
	public void destroyBanner() { Debug.Log("AdCallerScript.destroyBanner"); }
}
