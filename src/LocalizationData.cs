/*
 * The shape JsonUtility expects: a top-level items array of key and value entries.
 */
using System;

[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}
