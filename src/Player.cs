/// <summary>
/// Tracks health and the collectible count; a new player starts with 3 health and 0 collectibles.
/// </summary>
public class Player
{
    private int health;
    private int collectibles;

    public Player()
    {
        Health = GlobalConstants.MaxHealth;
        Collectibles = 0;
    }
    public int Health
    {
        get;
        set;
    }
    public int Collectibles
    {
        get;
        set;
    }
}
