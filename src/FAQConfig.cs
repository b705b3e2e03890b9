/*
 * One FAQ row of four ints: FAQID keys it in FAQConfigs, and FAQType groups it for
 * GetConfigyByType.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FAQConfig
{
	[SerializeField] private int _fAQID;
	[SerializeField] private int _fAQType;
	/// <summary>
	/// The question and answer are stored as ints, not text.
	/// </summary>
	[SerializeField] private int _fAQQuestion;
	[SerializeField] private int _fAQAnswer;

	public int FAQID
	{
		get { return _fAQID; }
		set { _fAQID = value; }
	}

	public int FAQType
	{
		get { return _fAQType; }
		set { _fAQType = value; }
	}

	public int FAQQuestion
	{
		get { return _fAQQuestion; }
		set { _fAQQuestion = value; }
	}

	public int FAQAnswer
	{
		get { return _fAQAnswer; }
		set { _fAQAnswer = value; }
	}
}
