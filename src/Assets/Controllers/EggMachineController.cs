/*
 * Publishes itself as the static Instance in Awake and caches its own Animator there for other
 * code to use.
 */
using UnityEngine;


public class EggMachineController : MonoBehaviour
{
    private static EggMachineController _instance;
    public static EggMachineController Instance
    {
        get
        {
            return _instance;
        }
    }

    public Animator animator;

   

    void Awake()
    {
        _instance = this;
        animator = GetComponent<Animator>();
    }

}
