using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// For the accent rounds of Lengua4a: a word of the text that is one of the answers is shown
/// without its accents, so the player has to find the words that need one. The converted words
/// are recorded until CleanWordsUsed.
/// </summary>
public class NoAccentsLengua4a : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public List<string> wordsUsed = new List<string>();

	public string ConvertWord(string word, JugadaRespuestasLengua4a jugada)
	{
		string plain = RemoveAccents(word);
		// A word already converted is converted again, so a rebuilt text shows the same changes.
		if (wordsUsed.Contains(plain))
			return plain;
		string plainWord = plain.ToLower().Trim(',', '.', ':', ';', '(', ')', '!', '¡', '?', '¿');
		foreach (string respuesta in jugada.respuestas)
		{
			if (RemoveAccents(respuesta).ToLower().Trim() == plainWord)
			{
				wordsUsed.Add(plain);
				return plain;
			}
		}
		return word;
	}

	public void CleanWordsUsed()
	{
		wordsUsed.Clear();
	}

	string RemoveAccents(string word)
	{
		const string accented = "áéíóúüÁÉÍÓÚÜ", plain = "aeiouuAEIOUU";
		for (int i = 0; i < accented.Length; i++)
			word = word.Replace(accented[i], plain[i]);
		return word;
	}
}
