/*
 * Keeps two size values in static fields that other code can read.
 */
namespace DataLoader.Version4
{
	static class Consts
	{
		internal static int REQUEST_DATA_SIZE = 18;
		internal static int RESPONSE_HEADER_DATA_SIZE = 24;
	}
}
