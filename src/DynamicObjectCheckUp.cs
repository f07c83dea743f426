/*
 * Base check hook for dynamic objects; the default CheckUp does nothing and reports false.
 */
using UnityEngine;

public class DynamicObjectCheckUp : BaseObject
{
    public virtual bool CheckUp()
    {
        return false;
    }
}
