/*
 * One translated string, stored under key and looked up by LocalizationManager.
 */
using System;

[Serializable]
public class LocalizationItem 
{
    public string key;
    public string value;
}
