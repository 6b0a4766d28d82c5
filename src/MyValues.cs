/// <summary>
/// A shared base address, ending in a slash so a path can follow directly.
/// </summary>
public class MyValues {
	
	public static string domain = "http://203.0.113.10/";
}
