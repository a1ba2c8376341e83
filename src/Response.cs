/// <summary>
/// Static key names and listener type codes: 1 init, 2 pay.
/// </summary>
public class Response
{
	public static string TYPE = "type";
	public static string DATA = "data";
	public static long LISTENER_TYPE_INIT = 1;
	public static long LISTENER_TYPE_PAY = 2;
}
