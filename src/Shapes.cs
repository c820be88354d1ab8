using System.Collections.Generic;

/// <summary>
/// The item layouts that ParallaxManager names, row by row from the top on ItemsController's grid of
/// the Game scene (4 rows of 8 columns). Codes: 0 star, 1 empty, 2 power-up, 3 battery.
/// "one" to "four" go with obstacles, which stand in the two middle rows.
/// </summary>
public class Shapes
{
	private static readonly Dictionary<string, string> patterns = new Dictionary<string, string>
	{
		{"lansaren",	"11111100" + "11110011" + "11001111" + "00111111"},
		{"ship",		"11100111" + "11000011" + "10200001" + "11011011"},
		{"quad",		"00000000" + "01111110" + "01111110" + "00000000"},
		{"wave",		"00111100" + "01000010" + "10111101" + "11111111"},
		{"star",		"11101111" + "11000111" + "10003011" + "11101111"},
		{"line",		"11111111" + "00000002" + "11111111" + "11111111"},
		{"cat",			"01111101" + "00000001" + "10000011" + "10111011"},
		{"hola",		"10101010" + "01010101" + "10101010" + "01310101"},
		{"one",			"00000000" + "11111111" + "11111111" + "11111111"},
		{"two",			"11111111" + "11111111" + "11111111" + "00000000"},
		{"three",		"00031000" + "11111111" + "11111111" + "00011000"},
		{"four",		"01010101" + "11111111" + "11111111" + "10101012"},
	};

	public int[] GetShapes(string shape)
	{
		string pattern 		= patterns[shape];
		int[] codes 		= new int[pattern.Length];
		for (int i = 0; i < pattern.Length; i++)
		{
			codes[i] 		= pattern[i] - '0';
		}
		return codes;
	}
}
