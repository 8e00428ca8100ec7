using System;
//source http://stackoverflow.com/questions/4134651/how-to-generate-a-random-letter-in-c-sharp

static class randomLetter
{
    /// <summary>
    /// A single shared generator, so quick successive calls don't repeat seeds.
    /// </summary>
    private static Random _random = new System.Random();

    public static char GetLetter()		 // This method returns a random lowercase letter.
	{
		// This next statement is a little obscure. Random.Next(26) returns
		// a random int between 0 and 25. By adding this number to the
		// character code for 'a', we get a character
		// code for a lower-case letter. Then we cast it to
		// a char, and return it. Obscure but more efficient.
        int num = _random.Next(0, 26);
        return (char)('a' + num);
    }
    /// <summary>
    /// Picks a random element; an empty array throws.
    /// </summary>
    public static char GetLetter(char[] aFromList)
    {
        int num = _random.Next(0, aFromList.Length);
        return aFromList[num];
    }
}
