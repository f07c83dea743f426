/*
 * Lazily chooses one input source for the running platform and shares it through a static
 * property: touch input on iOS and Android, mouse input on every other platform.
 */
using UnityEngine;

public class EgoInputManager
{
    private static BaseInput current;

    public static BaseInput Current
    {
        get {
            // Chosen once per process, so later reads return the same instance. Its users must
            // call Update on it for press events to fire.
            if (current == null)
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                    case RuntimePlatform.Android:
                        current = new EgoTouchInput();
                        break;
                    case RuntimePlatform.WindowsEditor:
                    case RuntimePlatform.WindowsPlayer:
                    case RuntimePlatform.LinuxEditor:
                    case RuntimePlatform.Switch:
                    case RuntimePlatform.OSXEditor:
                    case RuntimePlatform.OSXPlayer:
                        current = new EgoMouseInput();
                        break;
                    default:
                        current = new EgoMouseInput();
                        break;
                }
            }

            return current;
        }
    }
}
