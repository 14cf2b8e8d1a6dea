/*
 * Tag names kept as static strings; Coins is the tag Coins_Pool_Manager uses to collect its pool.
 */
using UnityEngine;

public class Global_Tags : MonoBehaviour {

    public static string Cars = "Cars";
    public static string Coins = "Coins";
    public static string ItemDroping = "ItemDroping";
    public static string Pool = "Pool";
}
