/// <summary>
/// Ranking lists asked for at login. The value is the first rank of the page that
/// Ranking.GetMilitaryData requests, so the military list starts at rank 1.
/// </summary>
public enum RankType
{
    MilitaryCityRankType = 1,
}
