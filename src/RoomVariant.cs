using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script handles everything a room variant should do.
/// A room is made up of multiple walls, grounds and other level objects.
/// Also, each room has three different variants.
/// Each room multiple variants, which means that whenever MapGenerator.cs tries to connect two rooms together, a new combination of room rooms is possible.
/// </summary>
public class RoomVariant : MonoBehaviour
{
    /// <value>Public property that returns this score that this room variant has.</value>
    public int Score { get; private set; }

    /// <summary>
    /// This method is used to update the score of a room variant.
    /// It is called from within MapGenerator.cs whenever the the score of this room variant might have changed.
    /// </summary>
    /// <param name="amountOfMoves">Amount of moves player has made.</param>
    public void UpdateScore(int amountOfMoves)
    {
        Score = amountOfMoves;
    }

    /// <value>Public bool that states wether or not this room variant fits all variants of the next room.</value>
    [Tooltip("Whether or not this room variant fits all variants from the next room.")]
    public bool doesFitAllVariants = true;

    /// <value>List of all room variants that cannot fit with this room variant.</value>
    [Tooltip("List of all room variants that cannot connect with the current one.")]
    public List<RoomVariant> variantsThatDoNotFit;

    /// <value>Reference to the point at which the player should spawn.</value>
    [Tooltip("Reference to the point at which the player should spawn.")]
    public Transform spawnPoint;

    [Tooltip("Reference to the point at which the player should spawn.")]
    public Transform spawnPointMP;
    /// <value>The average amount of moves the player needs to make in order to pass the room.</value>
    [Tooltip("The average amount of moves the player needs to make in order to pass the room.")]
    public int averageAmountOfMoves;
}
