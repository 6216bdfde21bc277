/*
 * Decodes a string by XORing each character with a key, but only when called from within this same
 * assembly.
 */
using System.Text;
using System.Reflection;

internal class Module1
{
	public static string SERT(string text, int key)
	{
		// Callers from another assembly get null instead of text.
		if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				stringBuilder.Append((char)(text[i] ^ key));
			}
			return stringBuilder.ToString();
		}
		return null;
	}
}
