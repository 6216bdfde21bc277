/*
 * Decodes a string by XORing each character with a key, but only when called from within this same
 * assembly.
 */
using System.Linq;
using System.Text;
using System.Reflection;

internal class Module1
{
	public static string SERT(string e, int n)
	{
		// Callers from another assembly get null instead of text.
		if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string text = e;
			for (int num4 = 0; num4 < text.Length; num4++)
			{
				stringBuilder.Append((char)(text[num4] ^ n));
			}
			return stringBuilder.ToString();
		}
		return null;
	}
}
