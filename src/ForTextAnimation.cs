using UnityEngine;
using UnityEngine.UI;

public class ForTextAnimation : MonoBehaviour {

	private string text;

	public Text _t;

	public string[] str; 
	private int index = 0;
	
	private int shownIndex = -1;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		// Writes the text only when the index changes, not every frame.
		if (shownIndex != index)
		{
			_t.text = str[index];
			shownIndex = index;
		}
	}

	/// <summary>
	/// No bounds check: Next past the last string makes Update index outside str.
	/// </summary>
	public void Next()
	 {
		index++;
	}
}
