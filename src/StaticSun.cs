/*
 * Fixes the sun to the main camera, 2.8 units up and 20 units along its depth.
 */
using UnityEngine;
//This script is for parenting the sun behind the camera, so that it is not rendered outside the background
public class StaticSun : MonoBehaviour
{
    
    void Awake()
    {
        this.gameObject.transform.SetParent(Camera.main.transform);
        this.gameObject.transform.localPosition = new Vector3(0, 2.8f, 20f);
    }
}
