/*
 * While the left mouse button is held, each frame moves the pointer object to the cursor's world
 * position with z set to 0 and fires its animator trigger.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour
{
    public GameObject pointer;
    private Animator anim;

    private Vector3 mouseWorld;

    // Use this for initialization
    void Start()
    {
        anim = pointer.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            mouseWorld = camera.ScreenToWorldPoint(Input.mousePosition);
            mouseWorld.z = 0f;

            pointer.transform.position = mouseWorld;
            anim.SetTrigger("triggerer");
        }
    }
}
