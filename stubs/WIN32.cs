// Stand-in for the maker's framework's WIN32 wrapper: the window-message broadcast is not
// rebuilt, PostMessage prints the message it was asked to post.
namespace Alririo.Empowering
{
	using System;

	public class WIN32
	{
		public static void PostMessage(int hWnd, int Msg, int wParam, int lParam)
		{
			Console.WriteLine("WIN32: PostMessage hWnd={0} Msg={1} wParam={2} lParam={3}", hWnd, Msg, wParam, lParam);
		}
	}
}
