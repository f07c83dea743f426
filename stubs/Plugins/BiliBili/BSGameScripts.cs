// Stand-in for the BiliBili game SDK component BSGameScripts (holds the game's data for the SDK; headless: nothing is sent).
using UnityEngine;

public class BSGameScripts : MonoBehaviour
{
}
