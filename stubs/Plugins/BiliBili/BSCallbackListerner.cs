// Stand-in for the BiliBili game SDK component BSCallbackListerner (receives the SDK's callbacks; headless: none ever come).
using UnityEngine;

public class BSCallbackListerner : MonoBehaviour
{
}
