/*
 * Keeps the camera behind and above a rigidbody target, aimed ahead along its root object's
 * facing. With no target, it scans enabled ThirdPersonUserControl objects and takes the second
 * rigidbody under one; inst holds the last instance woken.
 */
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine;
public class CameraFollowChar : MonoBehaviour {
    public Rigidbody target;
    Transform rootTrans;
    public static CameraFollowChar inst;

    float dist = 3;


    void Awake () {
        CameraFollowChar.inst = this;
        if (target) {
            rootTrans = target.transform.root;
        }
    }
    // Update is called once per frame
    void Update () {
        if (target) {
            if(!rootTrans) {
                rootTrans=target.transform.root;
            }

            this.transform.forward = rootTrans.transform.forward;


            // Three units behind along the root's forward and one up: a target at the origin
            // facing +z puts the camera at (0,1,-3).
            this.transform.position = target.position 
                - rootTrans.transform.forward * dist +Vector3.up *1 ;


            this.transform.LookAt(target.position + rootTrans.transform.forward * 5);


        } else {

            foreach (ThirdPersonUserControl u in FindObjectsOfType<ThirdPersonUserControl>()) {
                if (u!=null && u.enabled ) {
                    if (u.transform.GetComponentsInChildren<Rigidbody>().Length > 1) {
                        // Index 1 takes the second rigidbody found; the scan continues, so the
                        // last matching control wins.
                        target = u.transform.GetComponentsInChildren<Rigidbody>()[1];
                    }

                    if (target) {
                        rootTrans = target.transform.root;
                    }
                }
            }
        }

	}
}
