/*
 * Looks up layer indices by name in Awake and stores them in statics for other scripts; they stay
 * 0 until that runs, and a missing layer name gives -1.
 */
using UnityEngine;

public class Global_Layers : MonoBehaviour {

    public static int Ground;
    public static int Items;
    public static int Cars;
    public static int Tutorial;
    public static int Limited;

    void Awake()
    {
        Ground = LayerMask.NameToLayer ("Ground");
        Items = LayerMask.NameToLayer ("Items");
        Cars = LayerMask.NameToLayer ("Cars");
        Tutorial = LayerMask.NameToLayer ("Tutorial");
        Limited = LayerMask.NameToLayer ("Limited");
    }
}
