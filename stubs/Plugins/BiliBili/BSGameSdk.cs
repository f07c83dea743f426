// Stand-in for the BiliBili game SDK component BSGameSdk (sign-in and billing service; headless: never signed in, nothing paid).
using UnityEngine;

public class BSGameSdk : MonoBehaviour
{
	void Awake()
	{
		Debug.Log("BSGameSdk: BiliBili service unavailable: not logged in, no purchase paid");
	}
}
