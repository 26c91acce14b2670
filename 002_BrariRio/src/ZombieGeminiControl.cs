/*
 * Two static lists shared across the game hold GeminiComponent objects, kept in separate A and B
 * groups.
 */
using System.Collections.Generic;

public class ZombieGeminiControl
{
	public static List<GeminiComponent> GeminiAList = new List<GeminiComponent>();
	public static List<GeminiComponent> GeminiBList = new List<GeminiComponent>();
}
