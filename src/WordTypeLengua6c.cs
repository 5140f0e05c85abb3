/*
 * Tags a word object with its line index, which is -99 by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordTypeLengua6c : MonoBehaviour
{
    public int wordLine = -99;
}
