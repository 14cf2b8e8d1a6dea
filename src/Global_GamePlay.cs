/*
 * Shared gameplay constants kept as statics; Auto_Remove_Coin is the coin lifetime in seconds that
 * Coins_Auto reads.
 */
using UnityEngine;

public class Global_GamePlay : MonoBehaviour {

    public static float Car_Flying = 0.1f;
    public static float Auto_Remove_Coin = 5;
    public static float Car_Max_Speed = 120;
}
