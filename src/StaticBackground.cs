/*
 * Attaches this object to the main camera at depth 20, reusing its x and y as local offsets.
 */
using UnityEngine;

public class StaticBackground : MonoBehaviour
{
    private void Awake()
    {
        this.gameObject.transform.SetParent(Camera.main.transform);
        this.gameObject.transform.localPosition = new Vector3(this.transform.position.x, this.transform.position.y, 20f);
    }
}
