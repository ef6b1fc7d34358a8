// Stand-in for the U3DXT StoreKit binding: only the type SKDownload, which the game names in a field and never uses.
namespace U3DXT.iOS.Native.StoreKit
{
	public class SKDownload { }
}
