/*
 * Keeps a rolling string of recent inputs in a dynamic condition and asks an optional checker to
 * re-evaluate it.
 */
using UnityEngine;

public class ListDynamicObject : MonoBehaviour
{
    public string dataName;
    public int dataLength;
    public string dataCondition;
    public DynamicObjectCheckUp checkUp;

    public void PustDynamicCondition(string data)
    {
        dataCondition += data;
        if (dataCondition.Length > dataLength)
        {
            // Keeps the last dataLength characters, for example length 4 with "1234" + "5" gives
            // "2345".
            dataCondition = dataCondition.Substring(dataCondition.Length - dataLength, dataLength);
        }
        GameController.SetDynamicCondition(dataName, dataCondition);
        if (checkUp)
        {
            checkUp.CheckUp();
        }
    }
}
