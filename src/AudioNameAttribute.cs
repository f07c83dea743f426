/*
 * Empty property attribute that only tags a field and carries no data.
 */
using UnityEngine;

public class AudioNameAttribute : PropertyAttribute
{

    public AudioNameAttribute()
    {
    }
}
