/*
 * Plain holder for one answer: its text, index, sprite and length, each read and written through
 * its own accessor.
 */
using UnityEngine;
using System;

public class Answer 
{
	public Answer() {
	}
	private string answer;
	public  string getAnswer() {
		return answer;
	}
	
	
	public  void setAnswer(String answer) {
		this.answer = answer;
	}
	private int answerIndex;
	private Sprite answerSprite;
	public Sprite AnswerSprite
	{
		get { return answerSprite; }
		set { answerSprite = value; }
	}
	
	/// <summary>
	/// Set only through setLength; nothing here derives it from the answer text.
	/// </summary>
	private int answerLength;
	
	public  void setLength(int answerLength) {
		this.answerLength = answerLength;
	}
	
	public  int getLength() {
		return answerLength;
	}
	
	public  int getAnswerIndex() {
		return answerIndex;
	}
	
	public  void setAnswerIndex(int answerIndex) {
		this.answerIndex = answerIndex;
	}
	
}
