/// <summary>
/// Returns the fixed goods id s1003 whatever mission id is passed.
/// </summary>
public class TestBuildShopData
{
	//购买建造队列需要添加固定的商品id
	public static string GetBuildGoodId(string missionId)
	{
		return "s1003";
	}
}
