using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    //List of all room variants.
    [Tooltip("List of all room variants.")]
    public List<RoomVariant> variants;
}
