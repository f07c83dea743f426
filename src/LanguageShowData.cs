/*
 * Pairs a language with the object LanguageShow turns on for it.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageShowData 
{
    public LanguageId languageId;
    public GameObject gameObject;

}
