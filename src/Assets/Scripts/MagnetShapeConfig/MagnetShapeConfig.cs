/*
 * Exposes an Inspector-filled int array through a static Instance, which each Awake points at the
 * latest instance.
 */
using UnityEngine;

public class MagnetShapeConfig : MonoBehaviour {

    private static MagnetShapeConfig _instance;
    public static MagnetShapeConfig Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    public int[] MagnetShapeConfigList;
}
