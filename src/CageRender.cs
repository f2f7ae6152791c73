/*
 * Disables this object's collider once SwitchCount, raised and lowered by ButtonScript, exactly
 * equals Switches. The check runs every physics step, but the collider is disabled only once and
 * stays disabled afterwards.
 */
using UnityEngine;

public class CageRender : MonoBehaviour
{
    [Tooltip("Set # of switches.")]
    [SerializeField]
    public int Switches;

    [Tooltip("Don't fuck with this value.")]
    [SerializeField]
    public int SwitchCount;

    bool isBoxClosed = true;

    private void FixedUpdate()
    {
        if (SwitchCount == Switches && isBoxClosed)
        {
            OpenBox();
            isBoxClosed = false;
        }
    }
    public void OpenBox()
    {
        GetComponent<Collider2D>().enabled = false;
    }
}
