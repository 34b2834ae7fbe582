/*
 * Fires a boss's weapons on two repeating timers. One timer fires a pair of regular shots from the
 * left and right spawn points; the other fires a big shot from the middle, with an interval that
 * follows the big shot's own lifetime.
 */
using UnityEngine;

public class WeaponController_Boss_3 : MonoBehaviour {

    public GameObject shot;
    public GameObject missile;
    public GameObject bigShot;

    public Transform shotSpawnLeft;
    public Transform shotSpawnMiddle;
    public Transform shotSpawnRight;
    public float fireRate;
    public float delay;

    private bool debug;
    
    void Start () {

        // use lifetime of "BIG" weapon shot plus one second as repeat interval
        Done_Mover_Big_Enemy_Shot bigShotController = bigShot.GetComponent<Done_Mover_Big_Enemy_Shot>();
        // Without that mover component, FireBig is never scheduled and only the pair fires; for
        // example, a secondsUntillDestroy of 3 gives one big shot every 4 seconds.
        if(bigShotController != null)
        {
            InvokeRepeating ("FireBig", delay, bigShotController.secondsUntillDestroy + 1);
        }
        InvokeRepeating ("Fire", delay, fireRate);
    }
    

    void Fire ()
    {
        // The rotation is fixed at 270 degrees about Z rather than taken from the spawn points, so
        // only their positions matter.
        Instantiate(shot, shotSpawnLeft.position, Quaternion.Euler(0, 0, 270));
        Instantiate(shot, shotSpawnRight.position, Quaternion.Euler(0, 0, 270));

        this.GetComponent<AudioSource> ().Play ();
    }

    void FireBig ()
    {
        this.GetComponent<AudioSource> ().Play ();
        Instantiate (bigShot, shotSpawnMiddle.position, Quaternion.Euler (0, 180, 270));
    }



}
