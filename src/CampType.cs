/// <summary>
/// The two camps of a fight by the names the EVP fight uses; each is the matching Side.
/// </summary>
public static class CampType
{
    public const Side attack = Side.attackSide;
    public const Side defense = Side.defenseSide;
}
