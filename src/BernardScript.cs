/*
 * Fills a text label with the localized advice line chosen by the inspector enum value, then sizes
 * the label to fit that line.
 */
using UnityEngine;
using UnityEngine.UI;

public class BernardScript : MonoBehaviour
{
    public enum advice
    {
        hello,
        tutoplane,
        tutotnt,
        tutonitro,
        twice, 
		monster,
		wall,
		done
    }

	public Text valueText;
	public advice myAdvice;
	
	void Awake ()
	{
		string advice = string.Empty;
		              
		// Each advice value maps to a fixed LanguageScript string index; the indices do not follow
		// enum order.
		if (myAdvice == BernardScript.advice.twice)
		{
			advice = LanguageScript.get_string(102);
		}
		else if (myAdvice == BernardScript.advice.monster)
		{
			advice = LanguageScript.get_string(103);
		}
		else if (myAdvice == BernardScript.advice.tutoplane)
		{
			advice = LanguageScript.get_string(109);
		}
		else if (myAdvice == BernardScript.advice.tutotnt)
		{
			advice = LanguageScript.get_string(110);
		}
		else if (myAdvice == BernardScript.advice.tutonitro)
		{
			advice = LanguageScript.get_string(111);
		}
		else if (myAdvice == BernardScript.advice.wall)
		{
			advice = LanguageScript.get_string(104);
		}
		else if (myAdvice == BernardScript.advice.done)
		{
			advice = LanguageScript.get_string(105);
		}
		else if (myAdvice == BernardScript.advice.hello)
		{
			advice = LanguageScript.get_string(106);
		}

		valueText.text = advice;
		// Width grows linearly with character count, so a 10-character line gets 340 units; height
		// stays fixed at 123.
		valueText.rectTransform.sizeDelta = new Vector2(advice.Length*34, 123);

	}
	
	void Start ()
	{

	}

	void Update()
	{

	}
}
