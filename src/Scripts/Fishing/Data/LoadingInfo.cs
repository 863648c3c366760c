/*
 * Holds static fields for a map name, its button name and a world place.
 */
using UnityEngine;

public class LoadingInfo
{
    public static string m_strMapName;
    public static string m_strMapButtonName;
    public static WORLD_PLACE m_eWorldPlace;
}
