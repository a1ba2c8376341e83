/// <summary>
/// Static strings naming a paid product's name and id fields.
/// </summary>
public class PayResponse
{
	public static string PRO_NAME = "productName";
	public static string PRO_ID = "productId";
}
