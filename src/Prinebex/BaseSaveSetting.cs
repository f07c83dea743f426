/*
 * Options passed to BaseSaveData; debugMode turns on its log output.
 */
namespace Prinebex
{
    public class BaseSaveSetting
    {
        public bool debugMode;

        public float saveInterval = 5f;
    }
}
