/// <summary>
/// A store product's fields as strings, plus static strings naming each field, such as productPrice
/// for price and productCurrentId for currencyId.
/// </summary>
public class Product
{
	public static string productId = "productId";
	public static string productType = "productType";
	public static string productPrice = "productPrice";
	public static string productRate = "productRate";
	public static string productName = "productName";
	public static string productCurrentId = "productCurrentId";
	public static string productExtInfo = "productExtInfo";

	public string id;
	public string type;
	public string price;
	public string rate;
	public string name;
	public string currencyId;
	public string extInfo;
}
