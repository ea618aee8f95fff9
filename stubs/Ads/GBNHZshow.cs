// Stand-in for the ad SDK: no ad network; ShowNow writes one line saying an ad would show.
public class GBNHZshow
{
	public static GBNHZshow instance = new GBNHZshow();

	public void ShowNow()
	{
		System.Console.WriteLine("[ad] an ad would show now");
	}
}
