namespace Extensions
{
	public static class StringExtensions
	{
		/// <summary>
		/// Writes every 'آ' as a plain 'ا', as the ring letters have no 'آ'.
		/// </summary>
		public static string ReplaceAeKolahdarWithA(this string value)
		{
			return value.Replace('آ', 'ا');
		}
	}
}
