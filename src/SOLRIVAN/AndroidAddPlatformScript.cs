/*
 * Holds the AndroidPlatformBase instance picked for this scene object.
 */
using UnityEngine;

// 挂载类，挂载具体的 Platform 功能平台
namespace SOLRIVAN
{
    public class AndroidAddPlatformScript : MonoBehaviour
    {
        public AndroidPlatformBase platformBase;
    }
}
