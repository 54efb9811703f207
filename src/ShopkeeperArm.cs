/*
 * Turns the shopkeeper's arm toward a hovered shop item, and back to its starting angle one second
 * after pointing stops, easing the Z rotation a little each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopkeeperArm : MonoBehaviour
{
    [SerializeField] float armRotationSpeed = 8f;
    float waitForStopPointing = 1f;
    float targetAngleZ;
    float angleZ;

    Vector3 armDefaultRotation;


    void Start()
    {
        armDefaultRotation = transform.eulerAngles;

        targetAngleZ = armDefaultRotation.z;
    }

    void Update()
    {
        angleZ = Mathf.LerpAngle(transform.rotation.eulerAngles.z, targetAngleZ, Time.deltaTime * armRotationSpeed);
        transform.rotation = Quaternion.Euler(0, 0, angleZ);
    }

    public void PointArm(GameObject item)
    {
        if (item != null)
        {
            // Cancels a pending return, so moving from one item to the next doesn't snap the arm
            // back.
            StopAllCoroutines();

            Vector3 direction = item.transform.position - transform.position;
            // The 180 flip aims the arm's negative X side at the item: an item straight to the
            // right gives a target of 180.
            targetAngleZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180;
        } 
        else
        {
            StartCoroutine(StopPointingAtItem());
        }
    }

    IEnumerator StopPointingAtItem()
    {
        yield return new WaitForSeconds(waitForStopPointing);

        targetAngleZ = armDefaultRotation.z;
    }

}
