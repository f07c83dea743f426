/*
 * Property attribute that holds the strings passed to its constructor, plus a dataField name and a
 * search flag; the parameterless form leaves the list empty.
 */
using System.Collections.Generic;
using UnityEngine;
public class PopupStringAttribute:PropertyAttribute {
    public string dataField = "";
    public bool searchEnable = false;
    List<string> stringDatas = new List<string>();
    public List<string> StringDatas{
            get{
                return stringDatas;
            }
    }
    public PopupStringAttribute(params string[] data){
        stringDatas.AddRange(data);
    }
    public PopupStringAttribute(){
    }
}
