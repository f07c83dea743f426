/*
 * Writes a fixed build tag plus Application.version into the version label at start.
 */
using UnityEngine;

public class BuildVer : BaseObject
{
    public LocalizationLabel verShow;
    void Start()
    {
        verShow.ChangeText("Ver: 20210202a\nbuild: " + Application.version);
    }
}
