namespace Tools
{
	public class AppVersion
	{
	}
}
